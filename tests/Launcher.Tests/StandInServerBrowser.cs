namespace Launcher.Tests
{
    using System;
    using System.IO;
    using Launcher.Steam.Servers;
    using SteamLayerWrap;
    using Utils;
    using Xunit;

    /// <summary>
    /// The server browser over the Steam stand-in: a temporary state folder whose servers.json a
    /// test gives, with the client ticked by its runner until disposal.
    /// Tests using it belong to the "Process-wide state" collection.
    /// </summary>
    internal sealed class StandInServerBrowser : IDisposable
    {
        private readonly SteamStandInFolder _folder = new SteamStandInFolder();
        private SteamAPIRunner _runner;

        /// <summary>The client the runner ticks; under its SyncRoot no tick runs. Null before Start.</summary>
        public LockedWrapper<ISteamAPIWrap> LockedApi { get; private set; }

        /// <summary>Writes servers.json, starts the client and its runner and gives the service over it.</summary>
        public ServerBrowserService Start(string serversJson)
        {
            File.WriteAllText(Path.Combine(_folder.Root, "servers.json"), serversJson);
            var api = new SteamAPIWrap();
            Assert.Equal(InitResult.Success, api.Init(new ManagerConfigWrap()));
            LockedApi = new LockedWrapper<ISteamAPIWrap>(api);
            _runner = new SteamAPIRunner(LockedApi);
            _runner.Run();
            return new ServerBrowserService(api.MatchmakingService, api.ServerRulesService, new Version(2, 0),
                api.ServerFavoritesService);
        }

        public void Dispose()
        {
            if (_runner != null)
            {
                _runner.Stop();
            }
            _folder.Dispose();
        }
    }
}
