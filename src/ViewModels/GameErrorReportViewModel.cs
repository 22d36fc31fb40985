/*
 * Builds and saves a zip report about a game run. The report text is a game-folder line plus a
 * BasicSystemInformationReport over the newest .rpt log and the exit data; it is created on first
 * access and then cached. WriteReport writes that text to a temporary folder and zips it, together
 * with either the newest log or, when ExportMoreInformation is set, every log and dump of the
 * game's log folder. Saving runs WriteReport on a worker task while IsPreparing disables the save
 * commands. Success shows a message and raises RequestClose; failure sets HasError and leaves
 * TryAgainCommand ready to retry the same path.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Launcher.Configuration;
using Launcher.Reporting;
using log4net;
using SharedResources;
using SharedResources.Mvvm;
using Utils;

namespace Launcher.ViewModels
{
    /// <summary>
    /// The game error report: a zip with the exit report and the game's latest log (with "more
    /// information", every log and crash dump of the game's log folder), saved where the user
    /// chooses.
    /// </summary>
    public class GameErrorReportViewModel : ViewModel, IRequestCloseViewModel
    {
        /// <summary>
        /// Name of the report text inside the zip.
        /// </summary>
        private const string ReportFileName = "report.txt";
        private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();
        /// <summary>
        /// Used only when more information is exported; otherwise just "*.rpt" is searched.
        /// </summary>
        private static readonly string[] MoreInformationPatterns = { "*.rpt", "*.log", "*.mdmp", "*.bidmp" };

        private readonly string _arma3DirectoryPath;
        private readonly ProcessExitData _processExitData;
        private string _basicInformation;
        private bool _exportMoreInformation;
        private bool _isPreparing;
        private bool _hasError;
        /// <summary>
        /// Path of the latest save attempt; TryAgainCommand stays disabled until it is set.
        /// </summary>
        private string _lastReportFile;

        public event EventHandler RequestClose;

        /// <param name="arma3DirectoryPath">The game folder, named in the report.</param>
        /// <param name="processExitData">The run the report is about; null for a report made on request.</param>
        public GameErrorReportViewModel(string arma3DirectoryPath, ProcessExitData processExitData)
        {
            _arma3DirectoryPath = arma3DirectoryPath;
            _processExitData = processExitData;

            // The game writes its logs under the user's local application data.
            GameLogFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Arma 3");

            // Both save commands are disabled while preparing. Their enabled state is only re-read
            // when UpdateCommands calls Update.
            SaveReportCommand = new RelayCommand(SaveReportWithDialog, () => !IsPreparing);
            TryAgainCommand = new RelayCommand(() => SaveReportAsync(_lastReportFile), () => !IsPreparing && _lastReportFile != null);
            CloseCommand = new RelayCommand(() => RequestClose.Raise(this, EventArgs.Empty));
            MoreInformationCommand = new RelayCommand(() => BrowserUtils.TryOpenUrl(Config.UnusualProcessExitWebpage));
        }

        /// <summary>
        /// Folder whose logs go into the report.
        /// </summary>
        public string GameLogFolder { get; set; }

        /// <summary>
        /// The text of the report, read when first asked for.
        /// </summary>
        public string BasicInformation
        {
            // Cached after the first read, so later saves reuse the same text even if the log
            // changes meanwhile.
            get { return _basicInformation ?? (_basicInformation = CreateBasicInformation()); }
        }

        public bool ExportMoreInformation
        {
            get { return _exportMoreInformation; }
            set { SetValue(ref _exportMoreInformation, value); }
        }

        public bool IsPreparing
        {
            get { return _isPreparing; }
            private set { SetValue(ref _isPreparing, value); }
        }

        public bool HasError
        {
            get { return _hasError; }
            private set { SetValue(ref _hasError, value); }
        }

        public ICommand SaveReportCommand { get; private set; }

        public ICommand TryAgainCommand { get; private set; }

        public ICommand CloseCommand { get; private set; }

        public ICommand MoreInformationCommand { get; private set; }

        /// <summary>
        /// Writes the report zip; an existing file of that name is replaced.
        /// </summary>
        public void WriteReport(string zipFilePath)
        {
            // A new GUID-named folder for each call keeps repeated or overlapping writes from
            // sharing one report.txt.
            var tempFolder = Path.Combine(Path.GetTempPath(), "GameErrorReport_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(tempFolder);
            try
            {
                var reportFile = Path.Combine(tempFolder, ReportFileName);
                File.WriteAllText(reportFile, BasicInformation);

                var files = new List<string> { reportFile };
                files.AddRange(GetGameLogFiles(ExportMoreInformation).Select(t => t.FullName));

                if (File.Exists(zipFilePath))
                {
                    File.Delete(zipFilePath);
                }
                CompressionUtils.CreateZip(zipFilePath, files, 9, true);
            }
            finally
            {
                // Runs even when writing or zipping throws, so the temporary folder is removed in
                // every case.
                Directory.Delete(tempFolder, true);
            }
        }

        private string CreateBasicInformation()
        {
            // Only the newest .rpt log is embedded in the report text.
            var latestLog = GetGameLogFiles(false).FirstOrDefault();
            var gameLog = "";
            try
            {
                if (latestLog != null)
                {
                    // FileShare.ReadWrite | FileShare.Delete lets the log be read even while
                    // another process still has it open for writing or deletion.
                    using (var stream = new FileStream(latestLog.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                    using (var reader = new StreamReader(stream))
                    {
                        gameLog = reader.ReadToEnd();
                    }
                }
            }
            catch (IOException ex)
            {
                // An unreadable log leaves the log text empty; the report is still built.
                Logger.Warn(ex);
            }

            return string.Format(CultureInfo.InvariantCulture, "Game folder: {0}", _arma3DirectoryPath) + Environment.NewLine
                + new BasicSystemInformationReport(gameLog, _processExitData);
        }

        /// <summary>
        /// The newest game log first; with all, every log and dump of the folder, newest first.
        /// </summary>
        private IEnumerable<FileInfo> GetGameLogFiles(bool all)
        {
            // A missing or unset folder yields no files, so the zip then holds only report.txt.
            if (string.IsNullOrEmpty(GameLogFolder) || !Directory.Exists(GameLogFolder))
            {
                return Enumerable.Empty<FileInfo>();
            }

            var folder = new DirectoryInfo(GameLogFolder);
            // Matches of all patterns are merged and sorted newest first. For example, with all
            // false and a.rpt written at 10:00 and b.rpt at 11:00, only b.rpt is returned.
            var files = (all ? MoreInformationPatterns : new[] { "*.rpt" })
                .SelectMany(t => folder.EnumerateFiles(t, SearchOption.TopDirectoryOnly))
                .OrderByDescending(t => t.LastWriteTimeUtc)
                .ToList();
            return all ? files : files.Take(1);
        }

        private void SaveReportWithDialog()
        {
            var dialog = new Microsoft.Win32.SaveFileDialog
            {
                Title = Strings.CrashReport_SaveReportDialog_Title,
                Filter = Strings.CrashReport_SaveReportDialog_Filter,
                FileName = string.Format(CultureInfo.InvariantCulture, "GameReport_{0:yyyy-MM-dd_HH-mm-ss}.zip", DateTime.Now)
            };
            // ShowDialog returns a nullable bool; only true (the user confirmed a file name)
            // starts saving.
            if (dialog.ShowDialog() == true)
            {
                SaveReportAsync(dialog.FileName);
            }
        }

        /// <summary>
        /// async void, so no caller can observe its exceptions; everything thrown is caught and
        /// logged below.
        /// </summary>
        private async void SaveReportAsync(string zipFilePath)
        {
            // Stored before the attempt so TryAgainCommand retries this same path after a failure.
            _lastReportFile = zipFilePath;
            IsPreparing = true;
            HasError = false;
            UpdateCommands();
            try
            {
                // The zip is built on a thread-pool thread. The code after await resumes on the
                // captured context, so the message box and property changes run there.
                await Task.Run(() => WriteReport(zipFilePath));
                ModernMessageBox.Show(Strings.CrashReport_SaveReportDialog_SavedMessage, Strings.CrashReport_WindowTitle);
                // Closes only after success; on failure the window stays open with HasError set.
                RequestClose.Raise(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                HasError = true;
            }
            finally
            {
                // In finally, so the commands become usable again after both success and failure.
                IsPreparing = false;
                UpdateCommands();
            }
        }

        /// <summary>
        /// Re-evaluates whether both save commands can run, after IsPreparing or _lastReportFile
        /// has changed.
        /// </summary>
        private void UpdateCommands()
        {
            ((RelayCommand)SaveReportCommand).Update();
            ((RelayCommand)TryAgainCommand).Update();
        }
    }
}
