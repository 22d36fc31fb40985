namespace Launcher.Tests
{
    using Launcher.ViewModels.Servers;
    using Xunit;

    /// <summary>
    /// The built-in catalogue of known mods that the server-mods dialog suggests for a server mod
    /// found nowhere else. BiServersListTests replaces the catalogue only in its own application
    /// domain.
    /// </summary>
    [Collection("Process-wide state")]
    public class SuggestedModsRegistryTests
    {
        [Fact]
        public void ServerModUnderAnotherNameResolvesToItsWorkshopItem()
        {
            var registry = new SuggestedModsRegistry();

            ModMatchMask mask = registry.ResolveMod(null, new ModViewModel { ModName = "@Ryans Zombies & Demons" });

            Assert.NotNull(mask);
            Assert.Equal("Zombies & Deamons", mask.DisplayName);
            Assert.Equal(501966277ul, mask.Data.SteamId);
        }

        [Fact]
        public void UnknownModHasNoSuggestion()
        {
            var registry = new SuggestedModsRegistry();

            Assert.Null(registry.ResolveMod(null, new ModViewModel { ModName = "Nothing Anyone Made" }));
        }
    }
}
