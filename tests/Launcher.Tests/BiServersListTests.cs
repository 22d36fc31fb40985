namespace Launcher.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using Launcher.Steam.Servers;
    using Launcher.ViewModels.Servers;
    using Xunit;

    /// <summary>
    /// The official, monetised and banned server lists and the known mods, read from caches not
    /// older than a day (so nothing is downloaded). The local application data folder is
    /// XDG_DATA_HOME under Mono, pointed at a temporary folder; each run is in a fresh application
    /// domain because the known mods replace the suggested-mods catalogue of the process.
    /// </summary>
    [Collection("Process-wide state")]
    public class BiServersListTests : IDisposable
    {
        private readonly string _dataHome = Path.Combine(Path.GetTempPath(), "launcher-bisl-" + Guid.NewGuid().ToString("N"));

        public BiServersListTests()
        {
            string root = Path.Combine(_dataHome, "Arma 3 Launcher");
            Directory.CreateDirectory(root);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", _dataHome);
            string now = DateTime.UtcNow.ToString("o");
            File.WriteAllText(Path.Combine(root, "Servers.json"),
                "{ \"official_last_update\": \"" + now + "\", \"monetized_last_update\": \"" + now
                + "\", \"banned_last_update\": \"" + now + "\", \"knownmods_last_update\": \"" + now + "\" }");
            File.WriteAllText(Path.Combine(root, "Servers.Official.json"),
                "[ { \"ip_address\": \"10.0.0.1\", \"port\": \"2303\" }, { \"ip_address\": \"bad\", \"port\": \"1\" } ]");
            File.WriteAllText(Path.Combine(root, "Servers.Monetized.json"), "[ { \"ip_address\": \"10.0.0.2\", \"port\": \"2403\" } ]");
            File.WriteAllText(Path.Combine(root, "Servers.Banned.json"), "[]");
            File.WriteAllText(Path.Combine(root, "Servers.KnownMods.json"),
                "[ { \"name\": \"Test Rails\", \"alternativeNames\": [ \"testrails\", \"TRails\" ], \"workshopId\": 4242 } ]");
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", null);
            try
            {
                Directory.Delete(_dataHome, true);
            }
            catch (IOException)
            {
            }
        }

        [Fact]
        public void FreshCachesFillTheListsAndTheSuggestedMods()
        {
            var result = (string[]) FreshAppDomain.Run(InitializeFromCaches);

            Assert.Equal(new[]
            {
                "official 10.0.0.1:2303",
                "monetized 10.0.0.2:2403",
                "banned 0",
                "suggested Test Rails 4242",
                "unknown"
            }, result);
        }

        private static void InitializeFromCaches()
        {
            var list = new BiServersList();
            list.InitializeAsync().GetAwaiter().GetResult();
            var registry = new SuggestedModsRegistry();
            ModMatchMask suggested = registry.ResolveMod(null, new ModViewModel { ModName = "@Test Rails" });
            ModMatchMask unknown = registry.ResolveMod(null, new ModViewModel { ModName = "Zombies Demons" });
            FreshAppDomain.Result = new[]
            {
                "official " + string.Join(",", list.OfficialServers),
                "monetized " + string.Join(",", list.MonetizedServers),
                "banned " + list.BannedServers.Count,
                "suggested " + suggested.DisplayName + " " + suggested.Data.SteamId,
                unknown == null ? "unknown" : "found " + unknown.DisplayName
            };
        }
    }
}
