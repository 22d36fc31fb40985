/*
 * Starts a ServerBrowserService through StandInServerBrowser with a two-server servers.json and
 * checks what each list type reports. Each test subscribes to FutureServerAdded once GetList
 * returns and collects servers into a ConcurrentBag, since the event may fire on another thread.
 * It then waits up to five seconds for CompletionTask. The last test holds the client's SyncRoot
 * so that several lists queue before any tick, one of them with a cancelled token.
 */
namespace Launcher.Tests
{
    using System;
    using System.Collections.Concurrent;
    using System.Linq;
    using System.Net;
    using System.Threading;
    using System.Threading.Tasks;
    using Launcher.Steam.Servers;
    using Xunit;

    /// <summary>
    /// Server list queries through the stand-in's servers.json, with the client ticked by its runner.
    /// </summary>
    [Collection("Process-wide state")]
    public class ServerBrowserServiceTests : IDisposable
    {
        private readonly StandInServerBrowser _browser = new StandInServerBrowser();

        public void Dispose()
        {
            _browser.Dispose();
        }

        private ServerBrowserService CreateService()
        {
            return _browser.Start(@"[
  { ""address"": ""10.0.0.1"", ""gamePort"": 2302, ""name"": ""First"", ""players"": 3, ""maxPlayers"": 10,
    ""gameTags"": ""battleye=1,type=Coop,platform=w"", ""lists"": [""friends""],
    ""rules"": { ""mods"": ""Mod A|123|456;Mod B|7|0|optional"", ""dlcs"": ""Karts, Jets"", ""difficulty"": ""2"" } },
  { ""address"": ""10.0.0.2"", ""gamePort"": 2402, ""queryPort"": 2410, ""name"": ""Second"" }
]");
        }

        [Fact]
        public async Task InternetListReportsEveryServerWithItsRules()
        {
            ServerBrowserService service = CreateService();
            var added = new ConcurrentBag<IServerInfo>();

            IServerBrowserListFuture future = service.GetList(ListType.Internet, CancellationToken.None);
            future.FutureServerAdded += (s, e) => added.Add(e.Server);

            // WhenAny returns the completion task itself only if it finished first, so Assert.Same
            // fails on a five-second timeout.
            Assert.Same(future.CompletionTask, await Task.WhenAny(future.CompletionTask, Task.Delay(5000)));
            Assert.Equal(new[] { "First", "Second" }, added.Select(t => t.Name).OrderBy(t => t));
            IServerInfo first = added.Single(t => t.Name == "First");
            Assert.Equal(new IPEndPoint(IPAddress.Parse("10.0.0.1"), 2302), first.ConnectionEndPoint);
            // First gives no queryPort, so its key port is 2303, one above the game port 2302;
            // Second's explicit queryPort 2410 is used as given.
            Assert.Equal(2303, first.Key.Port);
            Assert.True(first.GameTags.BattlEye);
            Assert.Equal(new[] { "Mod A", "Mod B" }, first.ModList.Select(t => t.Name));
            // In 'Mod A|123|456' the third field, 456, is the published id; the fourth field
            // 'optional' on Mod B sets IsOptionalOnServer.
            Assert.Equal(456ul, first.ModList[0].PublishedId);
            Assert.True(first.ModList[1].IsOptionalOnServer);
            Assert.Equal(Dlcs.Karts | Dlcs.Jets, first.DownloadableContent);
            // The rule value "2" maps to Veteran.
            Assert.Equal((int) Difficulty.Veteran, first.Difficulty);
            Assert.Equal(2410, added.Single(t => t.Name == "Second").QueryEndPoint.Port);
        }

        [Fact]
        public async Task ListLimitedToEndpointsSkipsOtherServers()
        {
            ServerBrowserService service = CreateService();
            var added = new ConcurrentBag<IServerInfo>();

            IServerBrowserListFuture future = service.GetList(ListType.Internet, CancellationToken.None,
                new[] { new IPEndPoint(IPAddress.Parse("10.0.0.2"), 2402) });
            future.FutureServerAdded += (s, e) => added.Add(e.Server);

            Assert.Same(future.CompletionTask, await Task.WhenAny(future.CompletionTask, Task.Delay(5000)));
            Assert.Equal(new[] { "Second" }, added.Select(t => t.Name));
        }

        [Fact]
        public async Task FavoritesListFollowsAddedFavorites()
        {
            ServerBrowserService service = CreateService();
            var key = new ServerKey(0x0A000002, 2410);
            service.AddFavorite(key);
            var added = new ConcurrentBag<IServerInfo>();

            IServerBrowserListFuture future = service.GetList(ListType.Favorite, CancellationToken.None);
            future.FutureServerAdded += (s, e) => added.Add(e.Server);

            Assert.Same(future.CompletionTask, await Task.WhenAny(future.CompletionTask, Task.Delay(5000)));
            Assert.True(service.IsFavorite(key));
            Assert.Equal(new[] { "Second" }, added.Select(t => t.Name));
        }

        [Fact]
        public async Task AListAskedWithACancelledTokenLeavesTheNextListItsOwnServers()
        {
            ServerBrowserService service = CreateService();
            IServerBrowserListFuture recent;
            var added = new ConcurrentBag<IServerInfo>();
            // Under the client's lock no tick runs, so the later lists wait behind the first one.
            lock (_browser.LockedApi.SyncRoot)
            {
                service.GetList(ListType.Internet, CancellationToken.None);
                // This token is already cancelled; the lists queued after it must still receive
                // only their own results.
                service.GetList(ListType.Internet, new CancellationToken(true));
                service.GetList(ListType.Friends, CancellationToken.None);
                recent = service.GetList(ListType.Recent, CancellationToken.None);
                recent.FutureServerAdded += (s, e) => added.Add(e.Server);
            }

            Assert.Same(recent.CompletionTask, await Task.WhenAny(recent.CompletionTask, Task.Delay(5000)));
            // The recent list finds nothing in servers.json, so any server seen here would have
            // leaked from an earlier list.
            Assert.Empty(added);
        }
    }
}
