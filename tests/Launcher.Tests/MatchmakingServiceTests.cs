/*
 * Checks that MatchmakingService asks again when its first lookup of a server finds nothing. The
 * fixture starts a LauncherSteamFacade over SteamAPIWrap rooted at SteamStandInFolder's folder and
 * shuts it down before deleting that folder. The test holds the facade's SyncRoot, so its own
 * callback pass runs before servers.json exists. It then writes the file and awaits the later
 * answer.
 */
namespace Launcher.Tests
{
    using System;
    using System.IO;
    using System.Net;
    using System.Threading.Tasks;
    using Launcher.Steam;
    using Launcher.Steam.Servers;
    using SteamLayerWrap;
    using Utils.Messaging;
    using Utils.Threading;
    using Xunit;

    /// <summary>
    /// One server's lookup through the facade over the Steam stand-in.
    /// </summary>
    [Collection("Process-wide state")]
    public class MatchmakingServiceTests : IDisposable
    {
        private readonly SteamStandInFolder _folder = new SteamStandInFolder();
        private readonly SteamAPIWrap _api = new SteamAPIWrap();
        private readonly LauncherSteamFacade _facade;

        public MatchmakingServiceTests()
        {
            _facade = new LauncherSteamFacade(_api, new Mediator(), new ImmediateContext());
            _facade.InitSteam(new ManagerConfigWrap(), _folder.Root, null);
        }

        public void Dispose()
        {
            // Shutdown is given the folder's path, so it runs before the folder is deleted.
            _facade.Shutdown(_folder.Root);
            _folder.Dispose();
        }

        [Fact]
        public async Task AServerThatFailsToAnswerOnceIsAskedAgain()
        {
            using (var service = new MatchmakingService(_facade, new IPEndPoint(IPAddress.Parse("10.0.0.1"), 2302)))
            {
                Task<ServerInfo> info;
                // Under the facade's lock the runner does not tick: this tick finds no server yet.
                lock (_facade.SyncRoot)
                {
                    info = service.GetInfoAsync();
                    _api.RunCallbacks();
                    // The file appears only after the empty pass, so a result named First shows
                    // the service queried a second time.
                    File.WriteAllText(Path.Combine(_folder.Root, "servers.json"),
                        @"[{ ""address"": ""10.0.0.1"", ""gamePort"": 2302, ""name"": ""First"" }]");
                }

                ServerInfo server = await info;
                Assert.NotNull(server);
                Assert.Equal("First", server.Name);
            }
        }
    }
}
