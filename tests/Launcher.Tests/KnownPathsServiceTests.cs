/*
 * Checks the folders KnownPathsService derives, and that the shipped logger.xml writes its log
 * into one of them. TempDataHome points the data home at a fresh folder. The class belongs to the
 * Process-wide state collection, so xUnit runs it apart from the other tests that change shared
 * environment.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using log4net;
using log4net.Config;
using Xunit;

namespace Launcher.Tests
{
    /// <summary>
    /// The local application data folder is taken from XDG_DATA_HOME under Mono; the tests point it
    /// at a temp folder.
    /// </summary>
    [Collection("Process-wide state")]
    public class KnownPathsServiceTests : IDisposable
    {
        /// <summary>
        /// Each test gets its own instance, which Dispose removes.
        /// </summary>
        private readonly TempDataHome _dataHome = new TempDataHome();

        public void Dispose()
        {
            _dataHome.Dispose();
        }

        [Fact]
        public void FoldersLieUnderLocalAppDataAndTheAppDirectory()
        {
            var appDirectory = Path.Combine(_dataHome.Root, "game");
            // The app directory is never created, because only the path strings are compared.
            var paths = new KnownPathsService(appDirectory);

            Assert.Equal(Path.Combine(_dataHome.Root, "Arma 3 Launcher"), paths.AppDataFolderPath);
            Assert.Equal(Path.Combine(_dataHome.Root, "Arma 3 Launcher", "Logs"), paths.LauncherLogsFolderPath);
            Assert.Equal(Path.Combine(appDirectory, "Launcher"), paths.ProgramDataDirectory);
        }

        [Fact]
        public void ShippedLoggerConfigurationWritesDatedLogsToTheLogsFolder()
        {
            var loggerXml = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Launcher", "logger.xml");
            // A repository with a unique name keeps this configuration apart from any other
            // log4net setup in the process.
            var repository = LogManager.CreateRepository("logger-xml-" + Guid.NewGuid().ToString("N"));
            XmlConfigurator.Configure(repository, new FileInfo(loggerXml));
            try
            {
                LogManager.GetLogger(repository.Name, "test").Info("started");
            }
            finally
            {
                // Shutting the repository down closes its appenders, so the log file is complete
                // before it is read.
                repository.Shutdown();
            }

            var logsFolder = new KnownPathsService(_dataHome.Root).LauncherLogsFolderPath;
            // Single requires the logs folder under the fresh data home to hold exactly the one
            // file this logger wrote.
            var log = Directory.GetFiles(logsFolder).Single();
            Assert.Contains("started", File.ReadAllText(log));

            // The rule Program clears old logs by at start: the extension is a yyyy-MM-dd date.
            DateTime date;
            Assert.True(DateTime.TryParseExact(Path.GetExtension(log).TrimStart('.'), "yyyy-MM-dd",
                new CultureInfo("en-US"), DateTimeStyles.None, out date));
        }
    }
}
