/*
 * Backs a dialog shown after the game process exits abnormally. The constructor does all the work.
 * It copies the exit code, the run time and a symbolic exit code name from the ProcessExitData,
 * and sets up commands for help pages, closing, copying and opening a full error report. It then
 * reads the newest .rpt log in the local Arma 3 folder to build a system-information report.
 * Closing is signalled through RequestClose rather than done directly, and any failure while
 * reading the log or building the report is swallowed, which leaves the report fields empty.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Xml.Serialization;
using Launcher.Configuration;
using Launcher.Reporting;
using Launcher.Views;
using SharedResources;
using SharedResources.Mvvm;
using Utils;

namespace Launcher.ViewModels
{
    public class UnusualProcessExitViewModel : ViewModel, IRequestCloseViewModel
    {
        private readonly ProcessExitData _processExitData;

        private int _exitCode;
        private string _exitCodeConstName;
        private bool _isExitPanelVisible;
        private bool _isProgressBarVisible;
        private string _lastReport;
        private string _logPackageFile;
        private TimeSpan _runTime;
        private string _systemInformation;
        /// <summary>
        /// Although readonly, it is assigned again in the constructor. If building the report fails
        /// it stays empty, and the clipboard command then copies an empty string.
        /// </summary>
        private readonly string _report = "";

        public event EventHandler RequestClose;

        public bool IsExitPanelVisible
        {
            get { return _isExitPanelVisible; }
            private set { SetValue(ref _isExitPanelVisible, value); }
        }

        public bool IsProgressBarVisible
        {
            get { return _isProgressBarVisible; }
            private set { SetValue(ref _isProgressBarVisible, value); }
        }

        public int ExitCode
        {
            get { return _exitCode; }
            private set { SetValue(ref _exitCode, value); }
        }

        public TimeSpan RunTime
        {
            get { return _runTime; }
            private set { SetValue(ref _runTime, value); }
        }

        public string ExitCodeConstName
        {
            get { return _exitCodeConstName; }
            private set { SetValue(ref _exitCodeConstName, value); }
        }

        public string SystemInformation
        {
            get { return _systemInformation; }
            private set { SetValue(ref _systemInformation, value); }
        }

        public string LastReport
        {
            get { return _lastReport; }
            private set { SetValue(ref _lastReport, value); }
        }

        public string LogPackageFile
        {
            get { return _logPackageFile; }
            private set { SetValue(ref _logPackageFile, value); }
        }

        public ObservableCollection<SystemInfoItem> SystemInformation2
        {
            get;
            private set;
        }

        public ICollectionView SystemInformation2View
        {
            get;
            private set;
        }

        public ICommand MoreInformationCommand { get; set; }

        public ICommand CloseCommand { get; set; }

        public ICommand GenerateReportCommand { get; set; }

        public ICommand CopyToClipboardCommand { get; set; }

        public ICommand OpenWebPageCommand { get; set; }

        /// <summary>
        /// One group, name and value row of system information.
        /// </summary>
        public class SystemInfoItem
        {
            public string Group { get; set; }

            public string Name { get; set; }

            public string Value { get; set; }

            public SystemInfoItem(string group, string name, string value)
            {
                Group = group;
                Name = name;
                Value = value;
            }
        }

        public UnusualProcessExitViewModel(string arma3DirectoryPath, ProcessExitData processExitData)
        {
            _processExitData = processExitData;

            IsExitPanelVisible = true;
            IsProgressBarVisible = false;

            ExitCode = processExitData.ExitCode;
            RunTime = processExitData.RunningTime;
            // The signed exit code is reinterpreted as unsigned before the lookup; e.g. -1 becomes
            // 0xFFFFFFFF.
            ExitCodeConstName = ExitCodesToNameConverter.GetErrorCodeName((uint)processExitData.ExitCode);


            MoreInformationCommand = new RelayCommand(() => BrowserUtils.TryOpenUrl(Config.UnusualProcessExitWebpage));
            
            CloseCommand = new RelayCommand(() => RequestClose.Raise(this, EventArgs.Empty));

            // The command parameter is a configuration key, not a URL; it goes through
            // Config.GetValue and the value returned is opened.
            OpenWebPageCommand = new RelayCommand<string>(p => BrowserUtils.TryOpenUrl(Config.GetValue(p)));

            GenerateReportCommand = new RelayCommand(() =>
            {
                // Closes this dialog first, then opens the report window modally; ShowDialog
                // blocks until that window closes.
                RequestClose.Raise(this, EventArgs.Empty);
                
                var view = new ArmaErrorReport(new GameErrorReportViewModel(arma3DirectoryPath, processExitData));
                try
                {
                    // Any exception here, e.g. when Application.Current is null, is ignored and
                    // the report window opens without an owner.
                    view.Owner = Application.Current.MainWindow;
                }
                catch (Exception)
                {
                    
                }
                view.ShowDialog();

            });

            CopyToClipboardCommand = new RelayCommand(() => ClipboardUtils.SetTextToClipboardSafe(_report));

            string eventInfo;

            try
            {
                // Only the top level of the "Arma 3" folder under the user's local application
                // data is searched.
                var rptDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Arma 3");

                FileInfo rptFile = null;
                if (Directory.Exists(rptDir))
                {
                    var dirInfo = new DirectoryInfo(rptDir);
                    // Picks the newest .rpt by creation time and skips files stamped in the
                    // future; e.g. of files created at 10:00 and 10:05, the 10:05 one wins.
                    rptFile =
                        dirInfo.EnumerateFiles("*.rpt", SearchOption.TopDirectoryOnly)
                            .Where(t => t.CreationTimeUtc < DateTime.UtcNow)
                            .OrderByDescending(t => t.CreationTimeUtc)
                            .FirstOrDefault();
                }

                eventInfo = "";
                // With no folder or no matching file, eventInfo stays empty and the report is
                // still built.
                if (rptFile != null && rptFile.Exists)
                {
                    using (var reader = rptFile.OpenText())
                    {
                        eventInfo = reader.ReadToEnd();
                    }
                }
                // SystemInformation shows the formatted report and _report keeps the same text for
                // the clipboard, while LastReport holds the raw log text.
                var report = new BasicSystemInformationReport(eventInfo, _processExitData);
                SystemInformation = report.ToString();
                _report = report.ToString();
                LastReport = eventInfo;
            }
            catch (Exception)
            {
            }
        }
    }
}
