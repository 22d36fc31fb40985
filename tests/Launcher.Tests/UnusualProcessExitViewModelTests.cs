/*
 * Tests the handling of an unusual game exit. UnusualProcessExitViewModel names the exit code and
 * gives the run time and system information. GameErrorReportViewModel writes a zip holding a text
 * report and the newest game log. Each test instance works in its own temp folder, created in the
 * constructor and deleted in Dispose.
 */
namespace Launcher.Tests
{
    using System;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using Launcher.Reporting;
    using Launcher.ViewModels;
    using Xunit;

    public class UnusualProcessExitViewModelTests : IDisposable
    {
        /// <summary>
        /// The unchecked cast is needed because 0xC0000005 is larger than int.MaxValue, so it
        /// becomes the negative Int32 that an exit code holds.
        /// </summary>
        private const int AccessViolation = unchecked((int)0xC0000005);
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "launcher-report-" + Guid.NewGuid().ToString("N"));

        public UnusualProcessExitViewModelTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Start and end are five minutes apart, so RunTime is exactly five minutes. The
        /// "-noSplash" argument is later looked for in SystemInformation.
        /// </summary>
        private static ProcessExitData Exit(int exitCode)
        {
            var start = new DateTime(2024, 5, 1, 10, 0, 0);
            return new ProcessExitData(42, exitCode, start, start.AddMinutes(5), "C:\\Game\\game.exe", "-noSplash");
        }

        [Fact]
        public void TheExitReportNamesAKnownNtStatus()
        {
            var viewModel = new UnusualProcessExitViewModel(_folder, Exit(AccessViolation));

            Assert.Equal("STATUS_ACCESS_VIOLATION", viewModel.ExitCodeConstName);
            Assert.Equal(TimeSpan.FromMinutes(5), viewModel.RunTime);
            // SystemInformation shows the exit code in hexadecimal with a 0x prefix and uppercase
            // digits.
            Assert.Contains("0xC0000005", viewModel.SystemInformation);
            Assert.Contains("STATUS_ACCESS_VIOLATION", viewModel.SystemInformation);
            Assert.Contains("-noSplash", viewModel.SystemInformation);
        }

        [Fact]
        public void TheGeneratedReportHoldsTheExitReportAndTheLatestGameLog()
        {
            var logs = Path.Combine(_folder, "logs");
            Directory.CreateDirectory(logs);
            File.WriteAllText(Path.Combine(logs, "old.rpt"), "old run");
            // Moving old.rpt an hour back makes latest.rpt the newest by write time, even though
            // both files are written almost at once.
            File.SetLastWriteTimeUtc(Path.Combine(logs, "old.rpt"), DateTime.UtcNow.AddHours(-1));
            File.WriteAllText(Path.Combine(logs, "latest.rpt"), "line 1\nError in expression");
            var zip = Path.Combine(_folder, "report.zip");

            var viewModel = new GameErrorReportViewModel(_folder, Exit(AccessViolation)) { GameLogFolder = logs };
            viewModel.WriteReport(zip);

            using (var archive = ZipFile.OpenRead(zip))
            {
                // Only latest.rpt is packed from the logs, next to report.txt. The names are
                // sorted so that archive order does not matter.
                Assert.Equal(new[] { "latest.rpt", "report.txt" }, archive.Entries.Select(t => t.Name).OrderBy(t => t));
                using (var reader = new StreamReader(archive.GetEntry("report.txt").Open()))
                {
                    var report = reader.ReadToEnd();
                    Assert.Contains("STATUS_ACCESS_VIOLATION", report);
                    // report.txt contains the log's text as well as the name of the exit constant.
                    Assert.Contains("Error in expression", report);
                }
            }
        }
    }
}
