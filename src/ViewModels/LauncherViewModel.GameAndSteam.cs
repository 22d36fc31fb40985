/*
 * Connects the launcher's main view model to the game process executor, Steam, statistics,
 * navigation, themes, profiles and localization. Executor and Steam callbacks are passed to the UI
 * thread through _uiContext before they touch bound properties. GameProcessExited and the
 * running-state handler share _unusualProcessExitDetected, so the crash dialog path can hold back
 * the usual close-or-restore reaction. Steam start-up is event driven: InitSteam subscribes
 * SteamFacadeOnSteamInitialized, which sets the Steam flags and then starts units, statistics,
 * mediator registrations and banners. It also fills the Steam part of the shared _statsSummary
 * before trying to queue it. The FEATURE_STATISTICS symbol defined here keeps calls to the
 * Conditional statistics methods in the build.
 */
#define FEATURE_STATISTICS

namespace Launcher.ViewModels {
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Threading;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using Extensions;
    using Extensions.Models;
    using Reporting;
    using SharedResources;
    using SharedResources.Mvvm;
    using Statistics;
    using Statistics.Events;
    using Steam;
    using Steam.Messages;
    using Utils;
    using Utils.Messaging;
    using Utils.Threading;
    using Views;

    internal partial class LauncherViewModel : ViewModel, ILauncherViewModel, IRequestCloseViewModel, IDialogService, IGameLauncher {
        //游戏执行器初始化
        private void InitializeExecutorAndMonitor() {
            // The running flag is set before the UI-thread work, so the check inside the Invoke
            // sees the new state.
            GameExecutor.IsGameRunningChanged += (sender, args) => {
                IsGameRunning = args.State;

                _uiContext.Invoke(() => {
                    // When GameProcessExited has flagged an abnormal exit, its crash dialog
                    // handles the exit and the launcher neither closes nor restores here.
                    if (_unusualProcessExitDetected) {
                        return;
                    }

                    // Only the change to not running triggers the shutdown-mode action; a game
                    // start does nothing here.
                    if (IsGameRunning) {
                        return;
                    }

                    // ReSharper disable once SwitchStatementMissingSomeCases
                    switch (_appSettings.ApplicationSettings.LauncherShutdownMode) {
                        // CloseAfter closes the launcher once the game ends and Minimize brings
                        // the window back; any other mode matches no case and does nothing.
                        case LauncherShutdownMode.CloseAfter:
                            RequestClose.Raise(this, EventArgs.Empty);
                            break;
                        case LauncherShutdownMode.Minimize:
                            RequestUnminimize.Raise(this, EventArgs.Empty);
                            break;
                    }
                });

                // The flag is reset after the Invoke, so the next state change is handled
                // normally.
                _unusualProcessExitDetected = false;
            };
            // The handlers are attached before Init, so any event that Init raises reaches them.
            GameExecutor.BattlEyeProcessChanged += GameExecutorOnBattlEyeProcessChanged;
            GameExecutor.BattlEyeStatusChanged += GameExecutorBattlEyeStatusChanged;
            GameExecutor.GameProcessExited += GameProcessExited;
            GameExecutor.Init();

            // Seeds IsGameRunning from the executor's current state, which covers a game that was
            // already running before the handler existed.
            _uiContext.Invoke(() => IsGameRunning = GameExecutor.IsGameRunning);
        }

        public void SetupNavigation() {
            // The news item is kept in a local so the unread-count subscription below can update
            // its badge.
            var news = new NavigationItem {
                DisplayName = Strings.MainMenu_News,
                MainViewMode = MainViewMode.News
            };

            NavigationItems = new ObservableCollection<NavigationItem>
            {
                new NavigationItem
                {
                    DisplayName = Strings.MainMenu_Dashboard,
                    MainViewMode = MainViewMode.Dashboard
                },
                news,
                new NavigationItem
                {
                    DisplayName = Strings.MainMenu_Parameters,
                    MainViewMode = MainViewMode.Parameters
                },
                new NavigationItem
                {
                    DisplayName = Strings.MainMenu_Mods,
                    MainViewMode = MainViewMode.Addons
                },
                new NavigationItem
                {
                    DisplayName = Strings.MainMenu_BattlEye,
                    MainViewMode = MainViewMode.BattlEyeStatus
                },
                new NavigationItem
                {
                    DisplayName = Strings.MainMenu_Servers,
                    MainViewMode = MainViewMode.Servers
                }
            };
            
            // Only a NewsViewModel that raises PropertyChanged can drive the badge; every property
            // change, whatever its name, re-reads UnreadNewsPostsCount on the UI thread.
            if (NewsViewModel is INotifyPropertyChanged) {
                ((INotifyPropertyChanged) NewsViewModel).PropertyChanged +=
                    (sender, args) =>
                        _uiContext.Invoke(
                            () => news.BadgeValue = NewsViewModel.UnreadNewsPostsCount);
            }

            NotifyPropertyChanged("NavigationItems");
            
            // Marks the item for the current MainViewMode as active straight away, because the
            // list has just been rebuilt.
            UpdateNavigatioItems(MainViewMode);
        }

        private void UpdateNavigatioItems(MainViewMode currentValue) {
            // Called before SetupNavigation, this does nothing. Otherwise every item whose mode
            // differs from currentValue is cleared and each matching item is set.
            if (this.NavigationItems != null) {
                foreach (var item in NavigationItems) {
                    item.IsActive = item.MainViewMode == currentValue;
                }
            }
        }

        private void UpdateSpeed() {
            // Feeds the current activity, view and game state into the speed rule below.
            UpdateSpeed(_isAppActive, MainViewMode, IsGameRunning);
        }

        //更新速度
        private void UpdateSpeed(bool isAppActive, MainViewMode currentViewMode,
            bool isGameRunning) {
            // The speed is Normal while the launcher is active, or while the Servers view is open
            // and no game runs; otherwise it is Slow. For example, an inactive window on Servers
            // with the game running gives false || (true && false), which is Slow. Nothing happens
            // without a Steam facade.
            if (_steamFacade != null) {
                _steamFacade.SetSpeed((isAppActive ||
                                       (currentViewMode == MainViewMode.Servers &&
                                        !isGameRunning))
                    ? SteamFacadeUpdateSpeed.Normal
                    : SteamFacadeUpdateSpeed.Slow);
            }
        }

        /// <summary>
        ///     转换新索引到<see cref="MainViewMode" />.
        /// </summary>
        /// <param name="defaultPageIndex">转换索引值</param>
        /// <returns>具体页面的<see cref="MainViewMode" />"/>值</returns>
        private MainViewMode TranslateIndexToMainViewMode(int defaultPageIndex) {
            // The indices are not contiguous. Only 0, 1, 2, 8 and 9 have their own case, and any
            // other value, for example 5, falls back to Dashboard.
            switch (defaultPageIndex) {
                case 1:
                    return MainViewMode.Parameters;
                case 2:
                    return MainViewMode.Addons;
                case 8:
                    return MainViewMode.Servers;
                case 9:
                    return MainViewMode.Dashboard;
                case 0:
                    return MainViewMode.News;
                default:
                    return MainViewMode.Dashboard;
            }
        }
         
        private void GetThemeByIndex(int p) {
            // The index is stored even when the switch has no case for it. In that case, for
            // example 7, ActiveTheme keeps the previous image and name.
            _appSettings.ApplicationSettings.ThemeIndex = p;
            switch (p) {
                case 0:
                case 2:
                    // Indices 0 and 2 both give the black image. Each path has a {0} placeholder
                    // that LoadBitmapImage fills with the assembly name.
                    ActiveTheme.BackgroundImage =
                        LoadBitmapImage("pack://application:,,,/{0};component/Themes/DefaultStyle/Images/bg_black.jpg");
                    ActiveTheme.BackgroundBrush = Brushes.Black;
                    ActiveTheme.ThemeEnglishName = "Black";
                    break;
                case 1:
                    ActiveTheme.BackgroundImage =
                        LoadBitmapImage("pack://application:,,,/{0};component/Themes/DefaultStyle/Images/bg_blue.jpg");
                    ActiveTheme.BackgroundBrush = Brushes.Black;
                    ActiveTheme.ThemeEnglishName = "Blue";
                    break;
                case 3:
                    ActiveTheme.BackgroundImage =
                        LoadBitmapImage("pack://application:,,,/{0};component/Themes/DefaultStyle/Images/bg_army.jpg");
                    ActiveTheme.BackgroundBrush = Brushes.Black;
                    ActiveTheme.ThemeEnglishName = "Army";
                    break;
                case 5:
                    ActiveTheme.BackgroundImage =
                        LoadBitmapImage("pack://application:,,,/{0};component/Themes/DefaultStyle/Images/bg_apex.jpg");
                    ActiveTheme.BackgroundBrush = Brushes.Black;
                    ActiveTheme.ThemeEnglishName = "Apex";
                    break;
                case 6:
                    ActiveTheme.BackgroundImage =
                        LoadBitmapImage("pack://application:,,,/{0};component/Themes/DefaultStyle/Images/bg_low.jpg");
                    ActiveTheme.BackgroundBrush = Brushes.Black;
                    ActiveTheme.ThemeEnglishName = "Laws of War";
                    break;
                case 4:
                    // Index 4 shows no picture, only the black background brush.
                    ActiveTheme.BackgroundImage = null;
                    ActiveTheme.BackgroundBrush = Brushes.Black;
                    ActiveTheme.ThemeEnglishName = "None";
                    break;
            }
        }

        private static ImageSource LoadBitmapImage(string imageUri) {
            var bitmap = new BitmapImage();
            bitmap.BeginInit();
            // OnLoad reads the whole image during EndInit, so the bitmap does not keep the
            // resource stream open afterwards.
            bitmap.CacheOption = BitmapCacheOption.OnLoad;
            // The embedded colour profile is ignored while decoding.
            bitmap.CreateOptions = BitmapCreateOptions.IgnoreColorProfile;
            bitmap.UriSource = new Uri(
                string.Format(imageUri,
                    Assembly.GetExecutingAssembly().GetName().Name),
                UriKind.Absolute);
            bitmap.EndInit();
            return bitmap;
        }

        private void ComServerOnFocusMessageReceieved(object sender,
            FocusMessageReceievedEventArgs e) {
            // A focus message only restores the launcher window; it starts nothing.
            RequestUnminimize.Raise(this, EventArgs.Empty);
        }

        #region Game executor

        [CanBeNull]
        private System.Version GetGameVersionNumber() {
            try {
                var vinfo =
                    FileVersionInfo.GetVersionInfo(Path.Combine(GameFolder, "Arma3.exe"));
                return new System.Version(vinfo.ProductMajorPart, vinfo.ProductMinorPart,
                    vinfo.ProductBuildPart*1000 + vinfo.ProductPrivatePart);
            }
            catch (Exception) {
                return null;
            }
        }

        //获取游戏版本
        private string GetGameVersion() {
            string v;

            try {
                var vinfo =
                    FileVersionInfo.GetVersionInfo(Path.Combine(GameFolder, "Arma3.exe"));
                // FileVersion is followed by the build and private parts, each left-padded to
                // three digits. Build 5 and private 42 add .005042 after the file version text.
                // Any exception gives "unknown" instead.
                v = vinfo.FileVersion + "." +
                    vinfo.ProductBuildPart.ToString().PadLeft(3, '0') +
                    vinfo.ProductPrivatePart.ToString().PadLeft(3, '0');
            }
            catch (Exception) {
                v = "unknown";
            }

            return v;
        }

        #endregion
        
        private void OnPlaySlowDownTimerTick(object sender, EventArgs e) {
            // The timer is stopped first, so it acts as a one-shot delay before the play button is
            // updated.
            _playButtonSlowdownTimer.Stop();
            UpdatePlayButton(true);
        }

        private void ResolveGamePath(RunError ret) {
            // Turns the RunError of a launch attempt into a message box; Ok and OkElevated show
            // nothing.
            switch (ret) {
                case RunError.Ok:
                case RunError.OkElevated:
                    break;
                case RunError.RegistryCorrupted:
                    ModernMessageBox.Show(MessageBoxTemplates.RunErrorRegistryCorrupted);
                    break;
                case RunError.InstallDirNotFound:
                    ModernMessageBox.Show(MessageBoxTemplates.RunErrorRegistryKeyNotFound);
                    break;
                case RunError.GameExecutableNotFound:
                    ModernMessageBox.Show(MessageBoxTemplates.ArmaExeNotFound);
                    break;
                case RunError.BEExeNotFound:
                    var result =
                        ModernMessageBox.Show(MessageBoxTemplates.BEError, Strings.BEExeNotFound);
                    if (result == MessageBoxResult.Yes) {
                        // Yes reruns with the last parameters through
                        // ReRunGameWithLastParametersWithoutBattlEye and feeds the new result back
                        // into this method, so a second failure is reported the same way.
                        ResolveGamePath(GameExecutor.ReRunGameWithLastParametersWithoutBattlEye());
                    }

                    break;
                case RunError.Cancelled:
                    ModernMessageBox.Show(MessageBoxTemplates.AppStartCancelled);
                    break;
                case RunError.Failed:
                    ModernMessageBox.Show(MessageBoxTemplates.AppStartFailed);
                    break;
                default:
                    // Results without a case are only logged.
                    Logger.Info("Not handled: " + ret);
                    break;
            }
        }

        // Profile

        private void Settings_PropertyChanged(object sender,
            PropertyChangedEventArgs e) {
            // A change of the profiles folder reloads the profile list, and a CurrentLanguage
            // change offers a restart. CheckCurrentLanguage detaches this handler while it sets
            // the language itself, so no prompt appears then.
            switch (e.PropertyName) {
                case "ProfilesValue":
                case "Profiles":
                    _profileLoader.CustomProfileFolder =
                        _appSettings.ApplicationSettings.ProfilesValue;
                    UpdateProfilesList();
                    break;
                case "CurrentLanguage":
                    Restart();
                    break;
                default:
                    break;
            }
        }

        private void UpdateProfilesList() {
            // The selected name is read before SetRange replaces the list. It is written back only
            // when a profile with that name is still among the loaded ones.
            var savedName = _appSettings.ApplicationSettings.NameValue;

            // The folder is set here too, so the list also matches the settings when this is
            // called outside Settings_PropertyChanged.
            _profileLoader.CustomProfileFolder =
                _appSettings.ApplicationSettings.ProfilesValue;

            Profiles.SetRange(_profileLoader.LoadAllProfiles());

            if (Profiles.Contains(savedName)) {
                _appSettings.ApplicationSettings.NameValue = savedName;
            }
        }

        // 初始化Steam
        private void InitSteam() {
            Logger.Debug("Initializing Steam");
            SteamLayerWrap.LoggingService.Init();

            var config = new SteamLayerWrap.ManagerConfigWrap();
            // The config file is looked for under Launcher next to the entry assembly; the
            // relative path is used when that directory is null.
            var rootDir =
                Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            config.Load(rootDir != null ? Path.Combine(rootDir, "Launcher", "config.bin") : "Launcher\\config.bin");

            // The completion handler is subscribed before InitSteam starts, so the
            // SteamInitialized event cannot come before it is attached.
            _steamFacade.SteamInitialized += SteamFacadeOnSteamInitialized;
            _steamFacade.InitSteam(config, _knownPathsService.AppDataFolderPath,
                GetGameVersionNumber());
        }

        //SteamInitialized事件回调函数
        private void SteamFacadeOnSteamInitialized(object sender,
            SteamInitializedEventArgs e) {
            Logger.DebugFormat(
                "Steam initialization done: IsInitialized={0}, IsOnline={1}, IsSteamClientRunning={2}",
                e.IsInitialized, e.IsOnline, e.IsSteamClientRunning);

            // The flags are copied from the facade, not from e, and the checks below read these
            // copies.
            _uiContext.Invoke(() => {
                IsSteamInitialized = _steamFacade.IsSteamInitialized;
                IsSteamOnline = _steamFacade.IsOnline;
                IsSteamRunning = _steamFacade.IsSteamClientRunning;
            });

            // The language and branch lookups run only while Steam is online. The language check
            // is queued asynchronously because it may change settings and show a restart prompt.
            if (IsSteamOnline) {
                var lang = _steamFacade.GetCurrentGameLanguage();
                _uiContext.InvokeAsync(() => CheckCurrentLanguage(lang));

                var steamBranchName = GetBranchName();
                _uiContext.Invoke(() => SteamBranchName = steamBranchName);

                Logger.InfoFormat("Current AppBuildId: {0}",
                    _steamFacade.GetCurrentAppBuildId());
            }

            // Setup always runs. Initialize runs only when Steam is initialized and the client is
            // running; otherwise the view model is told that initialization failed.
            UnitsViewModel.Setup(_steamFacade);

            if (IsSteamInitialized && IsSteamRunning) {
                UnitsViewModel.Initialize();

                _parameters.UpdateUnits(UnitsViewModel);
            }
            else {
                UnitsViewModel.InitializationFailed();
            }

            // Batch-subscription tracking is wired only in developer mode. BatshSubscriberReady is
            // the inverse of the busy flag.
            if (IsDevModeEnabled) {
                _steamFacade.BatchSubscriber.NoMoreItems +=
                    (s, arg) => AddonSubscriptionAvailable = false;
                _steamFacade.BatchSubscriber.BusyChanged += (o, args) =>
                    BatshSubscriberReady = !args.Parameter;
            }

            InitializeStatistics(e.IsInitialized);

            // The mediator registrations happen only once initialization has finished.
            _mediator.Register<SteamClientStatusChangedMessage>(
                this, SteamFacadeOnClientStatusChanged);
            _mediator.Register<GameJoinRequestedMessage>(
                this, HandleSteamJoinRequested);

            _uiContext.Invoke(() => FirstTimeInitInProgress = false);

            // The Steam fields are written under the same lock that EnqueueStatsSummary takes, and
            // SteamDataSet then marks this part as filled.
            lock (_statsSummary) {
                _statsSummary.SteamInitialized = _steamFacade.IsSteamInitialized;
                _statsSummary.SteamClientIsRunning = _steamFacade.IsSteamClientRunning;
                _statsSummary.SteamIsOnline = _steamFacade.IsOnline;
                _statsSummary.SteamDataSet = true;
            }

            EnqueueStatsSummary();

            _uiContext.Invoke(() => {
                try {
                    // A banner failure is logged as a warning and does not stop the rest of
                    // initialization.
                    _bannersViewModel.Initialize();
                }
                catch (Exception ex) {
                    Logger.Warn(ex);
                }
            });
        }

        /// <summary>
        /// Queues the services-initialized event at most once. The unlocked checks are a quick
        /// exit, and they are repeated under the lock so that two callers cannot both queue it.
        /// Without force, it waits until AllIsSet. With force, it sends whichever parts are marked
        /// as set and leaves the others out.
        /// </summary>
        [Conditional("FEATURE_STATISTICS")]
        private void EnqueueStatsSummary(bool force = false) {
            if (_statsSummary.Processed) {
                return;
            }

            if (!_statsSummary.AllIsSet && !force) {
                return;
            }

            lock (_statsSummary) {
                if (_statsSummary.Processed) {
                    return;
                }

                if (!_statsSummary.AllIsSet && !force) {
                    return;
                }

                var ev = new LauncherServicesInitialized();
                // The units value is null when not connected, otherwise the linked flag, so the
                // event can tell "not connected" apart from linked or unlinked.
                if (_statsSummary.BaDataSet) {
                    ev.SetUnitsData(
                        !_statsSummary.ConnectedToUnits
                            ? null
                            : (bool?) _statsSummary.SelrovelAccountLinked);
                }

                if (_statsSummary.EmDataSet) {
                    ev.SetExtensionData(_statsSummary.TotalWorkshopMods,
                        _statsSummary.TotalLocalMods, _statsSummary.WatchedLocalPathsCount,
                        _statsSummary.TotalPresets);
                }

                if (_statsSummary.SteamDataSet) {
                    ev.SetSteamData(_statsSummary.SteamInitialized,
                        _statsSummary.SteamClientIsRunning, _statsSummary.SteamIsOnline);
                }

                _statisticsFacade.QueueEvent(ev);
                // Processed is set inside the lock after queuing, so every later call returns
                // early, forced or not.
                _statsSummary.Processed = true;
            }
        }
        #region Statistics

        /// <summary>
        /// Starts the statistics facade. Then, on the UI thread, it creates the dismiss command and
        /// shows the notification bar only when the initialized facade reports that its sending
        /// flag was reset.
        /// </summary>
        [Conditional("FEATURE_STATISTICS")]
        private void InitializeStatistics(bool isSteamInitialized) {
            _statisticsFacade.Init(isSteamInitialized);

            _uiContext.Invoke(() => {
                DismissAnalyticsEventNotificationCommand =
                    new RelayCommand(() => IsAnalyticsResetNotificationBarEnabled = false);

                if (_statisticsFacade.IsInitialized) {
                    IsAnalyticsResetNotificationBarEnabled =
                        _statisticsFacade.IsSendingEnabledFlagReset;
                }
            });
        }

        #endregion

        private string GetBranchName() {
            // If branch_override.txt exists in the game folder, its first line is used. A missing
            // file, an empty file or a logged read error falls back to the facade's branch name.
            // An empty first line is returned as an empty string.
            string result = null;

            try {
                var overrideFile = Path.Combine(GameFolder, "branch_override.txt");
                if (File.Exists(overrideFile)) {
                    result = File.ReadLines(overrideFile).FirstOrDefault();
                }
            }
            catch (Exception ex) {
                Logger.Error(ex);
            }

            result = result ?? _steamFacade.GetCurrentBranchName();

            return result;
        }

        private void SteamFacadeOnClientStatusChanged(SteamClientStatusChangedMessage m) {
            var args = m.Args;
            // With no UI context, nothing happens. The two flags are set on the calling thread,
            // and only the command refresh is sent to the UI thread.
            if (_uiContext != null) {
                IsSteamOnline = args.IsClientOnline;
                IsSteamRunning = args.IsClientRunning;

                // After a client status change, the workshop-add command is refreshed if it
                // implements IUpdateableCommand. WPF is then asked to requery every command.
                var commandsToUpdate = new ICommand[] {
                    ExtensionManagementViewModel.AddSteamWorkshopMod
                };

                _uiContext.Invoke(() => {
                    commandsToUpdate.OfType<IUpdateableCommand>()
                        .Apply(cmd => cmd.Update());
                    CommandManager.InvalidateRequerySuggested();
                });
            }
        }

        private void CheckCurrentLanguage(string currentSteamLang) {
            // Brings the launcher language in line with Steam's game language, but only when a
            // localization for it is loaded.
            if (currentSteamLang == null) {
                throw new ArgumentNullException("currentSteamLang");
            }

            Logger.DebugFormat("[CurrentSteamLang]={0}", currentSteamLang);

            if (!IsLanguageAvailable(currentSteamLang)) {
                return;
            }

            // On first run there is no saved Steam language. If the lowercased UI culture display
            // name starts with the Steam language, such as "english (united states)" with
            // "english", both settings are written while Settings_PropertyChanged is detached, so
            // no restart is offered.
            if (string.IsNullOrEmpty(_appSettings.ApplicationSettings.CurrentSteamLanguage)) {
                var threadLang = Thread.CurrentThread.CurrentUICulture.DisplayName.ToLowerInvariant();
                Logger.DebugFormat(
                    "settings.CurrentSteamLanguage is empty. [ThreadLang]={0}", threadLang);

                if (threadLang.StartsWith(currentSteamLang.ToLowerInvariant())) {
                    Logger.Debug("ThreadLang matches current Steam lang");
                    _appSettings.ApplicationSettings.PropertyChanged -=
                        Settings_PropertyChanged;
                    _appSettings.ApplicationSettings.CurrentSteamLanguage = currentSteamLang;
                    _appSettings.ApplicationSettings.CurrentLanguage =
                        currentSteamLang.UppercaseFirst();
                    _appSettings.ApplicationSettings.PropertyChanged +=
                        Settings_PropertyChanged;

                    return;
                }
                Logger.Debug("ThreadLang is different to current Steam lang. Restart will be required");
            }

            // Otherwise a different Steam language overwrites both settings while the handler is
            // attached. When the settings raise CurrentLanguage, Settings_PropertyChanged then
            // offers a restart.
            if (_appSettings.ApplicationSettings.CurrentSteamLanguage != currentSteamLang) {
                _appSettings.ApplicationSettings.CurrentSteamLanguage = currentSteamLang;
                _appSettings.ApplicationSettings.CurrentLanguage =
                    currentSteamLang.UppercaseFirst();
            }
        }

        private bool IsLanguageAvailable(string lang) {
            if (lang == null) {
                throw new ArgumentNullException("lang");
            }

            // The comparison ignores case, so "English" from Steam matches a LegacyName of
            // "english".
            return
                Languages.Any(
                    t =>
                        string.Equals(t.LegacyName, lang,
                            StringComparison.InvariantCultureIgnoreCase));
        }

        private void LoadAvailableLocalization() {
            // Every subdirectory at any depth whose name contains a hyphen, such as "de-DE", is
            // tried as a culture name.
            var directories =
                Directory.GetDirectories(_knownPathsService.ProgramDataDirectory, "*-*",
                    SearchOption.AllDirectories);

            foreach (var directory in directories) {
                try {
                    var info = new DirectoryInfo(directory);
                    var culture = CultureInfo.CreateSpecificCulture(info.Name);
                    var languageViewModel = new LanguageViewModel(culture);
                    // Names that CreateSpecificCulture rejects fall into the empty catch and are
                    // skipped. A culture already listed, by LanguageViewModel equality, is not
                    // added twice.
                    if (!Languages.Contains(languageViewModel)) {
                        Languages.Add(languageViewModel);
                    }
                }
                catch {
                }
            }
        }

        private void Restart() {
            var restart =
                ModernMessageBox.Show(MessageBoxTemplates.RestartNow);


            // Nothing happens unless the user answers Yes. Single-instance handling is turned off
            // first only when the application implements IApp.
            if (restart == MessageBoxResult.Yes) {
                if (Application.Current is IApp) {
                    ((IApp) Application.Current).DisableSingleInstance();
                }

                Application.Current.RestartWithOriginalCommandLine();
            }
        }

        private void AtomicFileSave(string targetPath, Action<FileStream> saveAction) {
            // File operation in this function are made without any
            // exception handling.

            // The caller is responsible for handling possible exceptions.

            // Mixed replacement scheme:
            // Current + temp => Old + Current + Current
            // Current + Old + Current => Current + Current + Current
            // Current + Current + Current => Current + Current - final state

            var tempFilePath = targetPath + ".temp";
            // Saving settings.xml writes settings.xml.temp, moves settings.xml to
            // settings.xml.old, moves the temp file to settings.xml, then deletes
            // settings.xml.old.
            var oldFilePath = targetPath + ".old";

            // Save content into temporary file
            using (
                var stream = new FileStream(tempFilePath, FileMode.Create,
                    FileAccess.Write, FileShare.ReadWrite)) {
                // The using block disposes the temp stream before any of the renames below.
                saveAction(stream);
            }

            // If previous swap has not been completed - delete outdated file as it
            // will be overwritten
            if (File.Exists(oldFilePath)) {
                File.Delete(oldFilePath);
            }

            // If current file exists move in to old file
            // (This is skipped if there is no current file)
            if (File.Exists(targetPath)) {
                // File.Move fails when the destination exists, so .old is removed first and the
                // target is moved away before the temp file takes its name.
                File.Move(targetPath, oldFilePath);
            }

            // Move temp file to current
            File.Move(tempFilePath, targetPath);

            // Swap completed, delete oldfile
            if (File.Exists(oldFilePath)) {
                File.Delete(oldFilePath);
            }
        }

        #region 游戏执行器

        private void GameProcessExited(
            object sender,
            GameProcessExitEventArgs e) {
            if (_uiContext == null) {
                return;
            }

            // The flag is set before the UI work, so the running-state handler skips its close or
            // restore action for this exit.
            _unusualProcessExitDetected = true;

            _uiContext.Invoke(() => {
                // Handle unusual exit codes, ignoring 0 and -1
                if (e.ExitCode != 0 && e.ExitCode != -1) {
                    var process = e.Process;

                    // Statistics
                    try {
                        // A statistics failure, for example on reading process times, is logged
                        // and does not stop the dialog. ProcessTimeInSeconds is truncated, so 95.8
                        // seconds is sent as 95.
                        _statisticsFacade.QueueEvent(new LauncherGameCrashed {
                            ProcessExecutable = process.StartInfo.FileName,
                            ProcessTimeInSeconds = (int) (process.ExitTime - process.StartTime).TotalSeconds,
                            ExitCode = e.ExitCode
                        });
                    }
                    catch (Exception ex) {
                        Logger.Error(ex);
                    }

                    var exitData = new ProcessExitData(process.Id, e.ExitCode, process.StartTime,
                        process.ExitTime, process.StartInfo.FileName, process.StartInfo.Arguments);

                    var viewModel = new UnusualProcessExitViewModel(GameFolder, exitData);
                    var dialog = new UnusualProcessExit(viewModel);

                    // The main window becomes the dialog's owner when one is available. A failure
                    // to set the owner is ignored, and the dialog still opens.
                    if (_appLocator != null && _appLocator.Current != null) {
                        try {
                            dialog.Owner = _appLocator.Current.MainWindow;
                        }
                        catch (Exception) {
                        }
                    }

                    dialog.ShowDialog();
                }

                // The flag is cleared for every exit code, after any dialog has been closed.
                _unusualProcessExitDetected = false;
            });
        }
        #endregion

        #region Steam

        private void SesOnSteamLegacyItemsUpgradeFailed(object sender,
            SteamFailedUpgradeEventArgs e) {
            _uiContext.Invoke(() => {
                // Each failed item is listed as " - name" on its own line. On OK, a modal
                // SimpleWorkingWindow runs Resubscribe for those items.
                var message = ModernMessageBox.Show(
                    MessageBoxTemplates
                        .SteamFailedToConvertLegacyItems_ResubscribeNeeded,
                    string.Join(Environment.NewLine,
                        e.Extensions.Select(t => " - " + t.DisplayName)));

                if (message == MessageBoxResult.OK) {
                    var action = new Action(() => Resubscribe(e));
                    var window = new SimpleWorkingWindow(action);
                    window.ShowDialog();
                }
            });
        }

        #endregion
    }
}
