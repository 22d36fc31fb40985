/*
 * Runs the built Launcher.exe under mono in a folder filled by GameStandInFolder and checks which
 * arguments reach Arma3_x64.exe. With -nolauncher given, the launcher drops -nolauncher and -nohwa
 * and passes the remaining arguments on in order. The folder records each executable's arguments,
 * so the test reads them after the launcher exits.
 */
namespace Launcher.Tests
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using Xunit;

    /// <summary>
    /// Starts the launcher as the user would, from a folder holding the game stand-ins.
    /// </summary>
    [Collection("Process-wide state")]
    public class ProgramTests : IDisposable
    {
        private readonly GameStandInFolder _gameFolder = new GameStandInFolder();

        public ProgramTests()
        {
            _gameFolder.CopyStandIns();
        }

        public void Dispose()
        {
            _gameFolder.Dispose();
        }

        [Fact]
        public void NoLauncherModeStartsTheGameWithTheParametersNotMeantForTheLauncher()
        {
            var launcher = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Launcher.exe");
            var start = new ProcessStartInfo("mono", "\"" + launcher + "\" -nolauncher -nohwa -world=empty \"-name=Some One\" -win64")
                {
                    WorkingDirectory = _gameFolder.Root,
                    UseShellExecute = false
                };
            // MONO_IOMAP=all lets mono match file paths regardless of letter case and separator
            // style.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";

            using (var process = Process.Start(start))
            {
                // The limit is sixty seconds, so a hang fails the assertion instead of blocking
                // the test run.
                Assert.True(process.WaitForExit(60000));
            }

            Assert.Equal(new[] { "-world=empty", "-name=Some One", "-win64" }, _gameFolder.RecordedArguments("Arma3_x64.exe"));
        }
    }
}
