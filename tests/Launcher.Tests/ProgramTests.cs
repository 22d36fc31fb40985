namespace Launcher.Tests
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Threading;
    using Xunit;

    /// <summary>
    /// Starts the launcher as the user would, from a folder holding the game stand-ins.
    /// </summary>
    [Collection("Process-wide state")]
    public class ProgramTests : IDisposable
    {
        private readonly string _gameFolder = Path.Combine(Path.GetTempPath(), "launcher-nolauncher-" + Guid.NewGuid().ToString("N"));

        public ProgramTests()
        {
            Directory.CreateDirectory(_gameFolder);
            foreach (var file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "standins"), "*.exe"))
            {
                File.Copy(file, Path.Combine(_gameFolder, Path.GetFileName(file)));
            }
        }

        public void Dispose()
        {
            try
            {
                Directory.Delete(_gameFolder, true);
            }
            catch (IOException)
            {
            }
        }

        [Fact]
        public void NoLauncherModeStartsTheGameWithTheParametersNotMeantForTheLauncher()
        {
            var launcher = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Launcher.exe");
            var start = new ProcessStartInfo("mono", "\"" + launcher + "\" -nolauncher -nohwa -world=empty \"-name=Some One\" -win64")
                {
                    WorkingDirectory = _gameFolder,
                    UseShellExecute = false
                };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";

            using (var process = Process.Start(start))
            {
                Assert.True(process.WaitForExit(60000));
            }

            var recorded = Path.Combine(_gameFolder, "Arma3_x64.exe.args.txt");
            for (int i = 0; i < 200 && (!File.Exists(recorded) || new FileInfo(recorded).Length == 0); i++)
            {
                Thread.Sleep(50);
            }

            Thread.Sleep(100);
            Assert.Equal(new[] { "-world=empty", "-name=Some One", "-win64" }, File.ReadAllLines(recorded));
        }
    }
}
