namespace Launcher.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using Launcher.ViewModels;
    using Xunit;

    /// <summary>
    /// Runs the game stand-ins from a temporary folder made the working folder, where GameLocator
    /// looks first.
    /// </summary>
    [Collection("Process-wide state")]
    public class GameExecutorTests : IDisposable
    {
        /// <summary>
        /// Captured when the field initialises, before the constructor changes directory, so
        /// Dispose can restore it.
        /// </summary>
        private readonly string _previousDirectory = Directory.GetCurrentDirectory();
        private readonly GameStandInFolder _gameFolder = new GameStandInFolder();

        public GameExecutorTests()
        {
            Directory.SetCurrentDirectory(_gameFolder.Root);
        }

        public void Dispose()
        {
            // Cleared so a value set by one test does not carry into later tests in the same
            // process.
            Environment.SetEnvironmentVariable("GAME_STANDIN_EXIT_CODE", null);
            Directory.SetCurrentDirectory(_previousDirectory);
            _gameFolder.Dispose();
        }

        /// <summary>
        /// Overrides only the mod list, so the test controls which mods ProcessParameters turns
        /// into the -mod argument.
        /// </summary>
        private class LoadedModsProcessor : GameParameterProcessorBase
        {
            protected override List<string> GetLoadedMods()
            {
                return new List<string> { "@a", "C:\\My Mods\\@b" };
            }
        }

        [Fact]
        public void PlayStartsTheGameWithModsAndConnectAndReportsItsExit()
        {
            _gameFolder.CopyStandIns();
            Environment.SetEnvironmentVariable("GAME_STANDIN_EXIT_CODE", "3");
            var context = new GameParameterProcessorContext
                {
                    DirectConnectIpAddress = "127.0.0.1",
                    DirectConnectPort = 2302,
                    DirectConnectPassword = "pw",
                    ExtraParameters = "-nosplash"
                };
            // Traced: the two mods become "-mod=@a;C:\My Mods\@b", then connect, port and password
            // follow, then the extra parameters, matching the assertion below.
            var arguments = new LoadedModsProcessor { CanProcessMods = true }.ProcessParameters(context);

            var executor = new GameExecutor(new GameLocator(new GameLocatorSettingsFactory()));
            // The exit is reported from another thread; the event lets the test wait up to 20
            // seconds rather than poll.
            var exited = new ManualResetEventSlim();
            int exitCode = -1;
            executor.GameProcessExited += (sender, args) =>
                {
                    exitCode = args.ExitCode;
                    exited.Set();
                };

            Assert.Equal(RunError.Ok, executor.RunGame(arguments, false, BattlEyeLogMode.DisplayConsoleWindow, GamePlatform.Windows64));
            Assert.True(executor.IsGameRunning);
            Assert.True(exited.Wait(TimeSpan.FromSeconds(20)));
            Assert.Equal(3, exitCode);
            Assert.Equal(
                new[] { "-mod=@a;C:\\My Mods\\@b", "-connect=127.0.0.1", "-port=2302", "-password=pw", "-nosplash" },
                _gameFolder.RecordedArguments("Arma3_x64.exe"));
        }

        [Fact]
        public void BattlEyeLauncherStartsTheGameAndItsStatusIsRead()
        {
            _gameFolder.CopyStandIns();
            var executor = new GameExecutor(new GameLocator(new GameLocatorSettingsFactory()));
            var statuses = new List<BattlEyeStatusCode>();
            var launching = new ManualResetEventSlim();
            executor.BattlEyeStatusChanged += (sender, args) =>
                {
                    // Locked because status events may arrive on another thread while the test
                    // reads the list.
                    lock (statuses)
                    {
                        statuses.Add(args.Code);
                    }

                    if (args.Code == BattlEyeStatusCode.LaunchingGame)
                    {
                        launching.Set();
                    }
                };

            Assert.Equal(RunError.Ok, executor.RunGame("-world=empty", true, BattlEyeLogMode.ReportStatusToOutput, GamePlatform.Windows32));
            Assert.True(launching.Wait(TimeSpan.FromSeconds(20)));
            lock (statuses)
            {
                Assert.Equal(new[] { BattlEyeStatusCode.Starting, BattlEyeStatusCode.LaunchingGame }, statuses.ToArray());
            }

            // The BattlEye launcher gets three leading values, then -exe with the 32-bit game
            // name, then the game arguments; the game itself receives only the game arguments.
            Assert.Equal(new[] { "2", "1", "1", "-exe", "Arma3.exe", "-world=empty" }, _gameFolder.RecordedArguments("Arma3BattlEye.exe"));
            Assert.Equal(new[] { "-world=empty" }, _gameFolder.RecordedArguments("Arma3.exe"));
        }

        /// <summary>
        /// Each read of Settings is counted and then throws, so the test can tell how many monitor
        /// passes ran.
        /// </summary>
        private class UnreadableSettingsLocator : IGameLocator
        {
            public int SettingsReads;

            public GameLocatorSettings Settings
            {
                get
                {
                    Interlocked.Increment(ref SettingsReads);
                    throw new InvalidOperationException("settings can't be read");
                }
            }

            public GameLocatorResult GetGameExecutablePath()
            {
                throw new NotSupportedException();
            }
        }

        [Fact]
        public void AMonitorPassThatFailsWaitsBeforeTheNextOne()
        {
            var locator = new UnreadableSettingsLocator();

            Assert.Throws<InvalidOperationException>(() => new GameExecutor(locator).Init());
            // The range 1 to 2 checks that a failed pass is not retried at once: a tight retry
            // loop would read the settings far more often within this second.
            Thread.Sleep(1000);

            Assert.InRange(locator.SettingsReads, 1, 2);
        }

        [Fact]
        public void MissingGameIsReportedAndNothingStarts()
        {
            var executor = new GameExecutor(new GameLocator(new GameLocatorSettingsFactory()));

            Assert.Equal(RunError.InstallDirNotFound, executor.RunGame("", false, BattlEyeLogMode.DisplayConsoleWindow, GamePlatform.Windows64));
            Assert.False(executor.IsGameRunning);
        }
    }
}
