/*
 * Runs each check in a new application domain through FreshAppDomain, so Settings and
 * PresetSettings load as on a first start. TempDataHome redirects their store for the test's
 * lifetime. The static methods run in that other domain, so data goes in only through
 * FreshAppDomain.Argument and comes out only through Result.
 */
using System;
using Launcher.Properties;
using Xunit;

namespace Launcher.Tests
{
    /// <summary>
    /// The settings classes with the framework's per-user store, which Mono keeps under
    /// XDG_DATA_HOME (pointed at a temp folder here), each test in a fresh application domain.
    /// </summary>
    [Collection("Process-wide state")]
    public class SettingsTests : IDisposable
    {
        private readonly TempDataHome _dataHome = new TempDataHome();

        public void Dispose()
        {
            _dataHome.Dispose();
        }

        private static void SaveAndReadBackThroughFreshInstances()
        {
            var settings = new Settings();
            settings.NameValue = (string)FreshAppDomain.Argument;
            settings.Save();

            var presetSettings = new PresetSettings();
            presetSettings.LastActivePreset = (string)FreshAppDomain.Argument;
            presetSettings.Save();

            // New instances read from the saved store, so the joined string shows both classes
            // kept the argument.
            FreshAppDomain.Result = new Settings().NameValue + "|" + new PresetSettings().LastActivePreset;
        }

        private static void ReadFirstStartValues()
        {
            var settings = new Settings();
            // Booleans joined with '|' print as True or False, giving True|True|English|True on a
            // first start.
            FreshAppDomain.Result = string.Join("|", settings.IsUpgradeNeeded, settings.ShowBeEULA,
                settings.CurrentLanguage, new PresetSettings().IsUpgradeNeeded);
        }

        [Fact]
        public void SavedSettingsAreReadBackThroughAFreshInstance()
        {
            Assert.Equal("Miller|Miller", FreshAppDomain.Run(SaveAndReadBackThroughFreshInstances, "Miller"));
        }

        [Fact]
        public void FirstStartAsksForAnUpgradeShowsTheBattlEyeEulaAndUsesEnglish()
        {
            Assert.Equal("True|True|English|True", FreshAppDomain.Run(ReadFirstStartValues));
        }
    }
}
