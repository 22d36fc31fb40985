/*
 * Builds parameter definitions over a fresh Settings instance through value adapters and checks
 * the command-line part each ToString gives. The adapters read and write the setting named by
 * their lambda. So a change made on Settings shows at once in the definition, and a change made
 * through the definition lands in Settings. xUnit makes a new class instance for each test, so
 * settings values do not carry from one test to the next.
 */
using System.Collections.Generic;
using Launcher.Properties;
using Launcher.ViewModels;
using Launcher.ViewModels.Parameters;
using Xunit;

namespace Launcher.Tests
{
    /// <summary>
    /// The command-line parts that the parameters page's definitions give from the application
    /// settings, bound the way ParametersViewModel binds them. Nothing is saved.
    /// </summary>
    public class ParameterDefinitionTests
    {
        private readonly Settings _settings = new Settings();
        private readonly ParameterGroup _group = new ParameterGroup("Basic", "basic");

        [Fact]
        public void SwitchFollowsItsSetting()
        {
            var skipIntro = new BasicParameterDefinition(_group, new AppSettingsValueAdapter<bool>(_settings, a => a.SkipIntro)) { CommandLineParameter = "skipIntro" };
            var changed = new List<string>();
            // Property names are recorded so the test can show the change made on the setting was
            // announced, not only readable.
            skipIntro.PropertyChanged += (sender, args) => changed.Add(args.PropertyName);

            _settings.SkipIntro = true;
            Assert.True(skipIntro.IsEnabled);
            Assert.Equal("-skipIntro", skipIntro.ToString());
            Assert.Contains("IsEnabled", changed);

            // Switching off through the definition writes false back into the setting.
            skipIntro.IsEnabled = false;
            Assert.False(_settings.SkipIntro);
        }

        [Fact]
        public void ValueFollowsTheSwitchAndAValueWithASpaceIsQuoted()
        {
            var name = new DropDownParameterDefinition(_group, new AppSettingsValueAdapter<bool>(_settings, a => a.Name), new AppSettingsValueAdapter<string>(_settings, a => a.NameValue), () => new Dictionary<string, string>()) { CommandLineParameter = "name" };
            var cpuCount = new IntegerValueParameterDefinition(_group, new AppSettingsValueAdapter<bool>(_settings, a => a.CPUCount), new AppSettingsValueAdapter<int>(_settings, a => a.CPUCountValue)) { CommandLineParameter = "cpuCount" };

            _settings.NameValue = "John Doe";
            _settings.CPUCountValue = 4;

            // The value holds a space, so the whole -name=value token is quoted; the integer has
            // no space and stays bare.
            Assert.Equal("\"-name=John Doe\"", name.ToString());
            Assert.Equal("-cpuCount=4", cpuCount.ToString());
        }

        [Fact]
        public void FolderListDropsTrailingBackslashesAndEmptyItems()
        {
            var mod = new FolderListParameterDefinition(_group, new AppSettingsValueAdapter<bool>(_settings, a => a.Mod), new AppSettingsValueAdapter<string>(_settings, a => a.ModValue)) { CommandLineParameter = "mod", FolderListSeparator = ";" };

            // Trace: splitting on ';' gives '@a\', ' ' and '@b'. The trailing backslash is dropped
            // and the blank item removed, leaving -mod=@a;@b.
            _settings.ModValue = @"@a\; ;@b";

            Assert.Equal("-mod=@a;@b", mod.ToString());
        }

        [Fact]
        public void EntriesWithoutASwitchGiveTheirValueAlone()
        {
            // With an empty CommandLineParameter only the value is written, and SurrogateName
            // serves as the Id.
            var mission = new FileParameterDefinition(_group, new AppSettingsValueAdapter<bool>(_settings, a => a.MissionFile), new AppSettingsValueAdapter<string>(_settings, a => a.MissionFileValue)) { CommandLineParameter = "", SurrogateName = "[missionFile]" };
            var commandLine = new TextValueParameterDefinition(_group, new AppSettingsValueAdapter<bool>(_settings, a => a.Cmd), new AppSettingsValueAdapter<string>(_settings, a => a.CmdValue)) { CommandLineParameter = "", IsRaw = true, SurrogateName = "[commandLine]" };

            _settings.MissionFileValue = @"C:\Missions\My Mission.sqm";
            _settings.CmdValue = "-noPause -world=empty";

            // The path holds a space and is quoted; IsRaw passes the command line text through
            // unquoted despite its spaces.
            Assert.Equal("\"C:\\Missions\\My Mission.sqm\"", mission.ToString());
            Assert.Equal("-noPause -world=empty", commandLine.ToString());
            Assert.Equal("[missionFile]", mission.Id);
        }

        [Fact]
        public void PlatformChoiceOfNothingKeepsTheStoredPlatform()
        {
            // ConstantValueAdapter keeps the entry switched on, and the ignore-null adapter drops
            // a null write, so the stored platform survives.
            var platform = new DropDownParameterDefinition(_group, new ConstantValueAdapter<bool>(true), new AppSettingsIgnoreNullValueAdapter<string>(_settings, a => a.Platform), () => new Dictionary<string, string>());
            _settings.Platform = "win32";

            platform.Value = null;

            Assert.Equal("win32", _settings.Platform);
        }
    }
}
