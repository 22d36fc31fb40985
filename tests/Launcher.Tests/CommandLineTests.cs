namespace Launcher.Tests
{
    using Xunit;

    public class CommandLineTests
    {
        [Fact]
        public void ContainerKeepsQuotedValuesTogetherAndWritesThemBack()
        {
            var container = new CommandLineContainer(" -mod=\"C:\\My Mods\\@a;@b\" \"-name=Some One\" -window ");

            Assert.Equal(new[] { "C:\\My Mods\\@a;@b" }, container.GetValue("mod"));
            Assert.Equal(new[] { "Some One" }, container.GetValue("-", "name"));
            Assert.Equal(new string[] { null }, container.GetValue("window"));

            container.ReduceAndReplace("-", "connect", "127.0.0.1");
            Assert.Equal("\"-mod=C:\\My Mods\\@a;@b\" \"-name=Some One\" -window -connect=127.0.0.1", container.ToString());
        }

        [Fact]
        public void ServerParameterIsFoundOnlyAsItsOwnSwitch()
        {
            Assert.True(CmdLineParametersHelper.ParametersContainsServerParameter("-port=2302 -SERVER \"-config=a b.cfg\""));
            Assert.False(CmdLineParametersHelper.ParametersContainsServerParameter("-server=x \"-name=-server\""));
        }

        [Fact]
        public void ParseSortsLauncherSwitchesFromGameParameters()
        {
            var parameters = new LauncherCommandParametersProcessor().Parse(new[]
                {
                    "-nohwa", "-SafeMode", "-devmode", "-win32", "-nolauncher", "-useBE", "-inGame=1",
                    "-skipserverbrowser", "-name=Some%20One", "+connect", "-mod=@a;@b"
                });

            Assert.True(parameters.IsPresentDisableHwAcceleration);
            Assert.True(parameters.IsPresentLaunchWithSafeMode);
            Assert.True(parameters.IsPresentDevMode);
            Assert.True(parameters.IsPresentWin32);
            Assert.True(parameters.IsPresentNoLauncher);
            Assert.True(parameters.IsUseBattleEyeParameterPresent);
            Assert.False(parameters.HasNoParameter);
            Assert.False(parameters.HasOnlyRestartCommand);
            Assert.Equal("-win32 -name=Some One +connect -mod=@a;@b", parameters.NonLauncherParameters);
        }

        [Fact]
        public void RestartAloneAndNoParametersAreTold()
        {
            var processor = new LauncherCommandParametersProcessor();

            Assert.True(processor.Parse(new[] { "restart" }).HasOnlyRestartCommand);
            Assert.Equal("", processor.Parse(new[] { "restart" }).NonLauncherParameters);
            Assert.True(processor.Parse(new string[0]).HasNoParameter);
        }
    }
}
