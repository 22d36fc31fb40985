using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Text.RegularExpressions;
using Launcher.Logging;
using Launcher.Standalone;
using Launcher.Statistics;
using System.ComponentModel;
using Launcher.Extensions.ViewModels;
using Launcher.Steam;
using Launcher.Units;
using Launcher.ViewModels;
using Launcher.ViewModels.Servers;
using Launcher.ViewModels.Shell.Banners;
using Launcher.ViewModels.Units;
using Newtonsoft.Json.Linq;
using SharedResources.Mvvm;
using Utils;
using Utils.DataStore;
using Utils.Instrumentation;
using Utils.JsonStorage;
using Utils.Messaging;
using Utils.Messaging.Messages;
using Utils.Threading;
using ViewModels.LauncherEvents;
using Launcher;
using Launcher.Extensions;
using Launcher.ViewModels.News;
using Launcher.ViewModels.Steam;
using Launcher.Wpf;

namespace Launcher.ViewModels
{
    internal partial class LauncherViewModel : ViewModel, ILauncherViewModel, IRequestCloseViewModel, IDialogService, IGameLauncher
    {
        private readonly Launcher.Units.IUnitsService _unitsService = UnitsServiceFactory.Create();
        private bool _addonSubscriptionAvailable = true;
        private bool _batshSubscriberReady = true;
        private bool _firstTimeInitInProgress = true;
        private string _launcherVersion = "";
        private MainViewMode _mainViewMode = MainViewMode.News;
        private readonly StatsSummary _statsSummary = new StatsSummary();

        protected internal LauncherViewModel()
        {
            Profiles = new ObservableCollection<string>();
            Languages = new ObservableCollection<LanguageViewModel>();
        }

        public LauncherViewModel([NotNull] InitArgs initArgs, bool isSafeModeEnabled, [NotNull] IContext uiContext,
            [NotNull] IGameExecutor gameExecutor,
            [NotNull] IApplicationLocator appLocator,
            [NotNull] IProfileLoader profileLoader,
            [NotNull] INewsViewModel newsViewModel,
            [NotNull] IKnownPathsService knownPathsService,
            [NotNull] IWpfRenderFacade wpfRenderFacade,
            [NotNull] ILauncherHardConfigProvider launcherHardConfigProvider,
            [NotNull] IGameLocator gameLocator, [NotNull] IAppSettings appSettings, [NotNull] IMediator mediator,
            [NotNull] IStatisticsFacade statisticsFacade) : this()
        {
            if (initArgs == null) throw new ArgumentNullException("initArgs");
            if (uiContext == null) throw new ArgumentNullException("uiContext");
            if (gameExecutor == null) throw new ArgumentNullException("gameExecutor");
            if (appLocator == null) throw new ArgumentNullException("appLocator");
            if (profileLoader == null) throw new ArgumentNullException("profileLoader");
            if (newsViewModel == null) throw new ArgumentNullException("newsViewModel");
            if (wpfRenderFacade == null) throw new ArgumentNullException("wpfRenderFacade");
            if (launcherHardConfigProvider == null) throw new ArgumentNullException("launcherHardConfigProvider");
            if (gameLocator == null) throw new ArgumentNullException("gameLocator");
            if (appSettings == null) throw new ArgumentNullException("appSettings");
            if (mediator == null) throw new ArgumentNullException("mediator");
            if (statisticsFacade == null) throw new ArgumentNullException("statisticsFacade");

            _appLocator = appLocator;
            _uiContext = uiContext;
            _profileLoader = profileLoader;
            _knownPathsService = knownPathsService;
            _launcherHardConfigProvider = launcherHardConfigProvider;
            _gameLocator = gameLocator;
            _appSettings = appSettings;
            _mediator = mediator;
            _statisticsFacade = statisticsFacade;

            HookGameExecutor(gameExecutor);

            LauncherWebBrowserHelper.Default.StatisticsFacade = _statisticsFacade;
            if (!isSafeModeEnabled)
            {
                _appSettings.LoadSettings();
            }
            _appSettings.ApplicationSettings.PropertyChanged += Settings_PropertyChanged;
            if (_appSettings.ApplicationSettings.DisableHardwareAcceleration ||
                initArgs.DisableHwAcceleration)
            {
                wpfRenderFacade.SetSotwareRenderMode();
            }
            Parameters = new ParametersViewModel(_appSettings, _appLocator, _knownPathsService);
            ParametersProvider = (ILegacyGameParametersProvider)Parameters;
            NotificationsViewModel = new NotificationsViewModel(_uiContext);
            ExtraCmdPresent = !string.IsNullOrEmpty(initArgs.ExtraCommandLineArgs);
            _appSettings.ApplicationSettings.Cmd = ExtraCmdPresent;
            _appSettings.ApplicationSettings.CmdValue = initArgs.ExtraCommandLineArgs;
            NewsViewModel = newsViewModel;
            LauncherVersion = _appLocator.Current.GetVersion();
            IsDevModeEnabled = initArgs.DevModeEnabled;
            IsSafeModeEnabled = isSafeModeEnabled;
            IsWpfHardwareAccelerationDisabled = wpfRenderFacade.IsSoftwareRenderMode;
            BattlEyeViewModel = new BattlEyeViewModel();

            FirstTimeInitInProgress = true;
            ActiveTheme = new VisualThemeViewModel();
            ActiveThemeIndex = _appSettings.ApplicationSettings.ThemeIndex;
            MainViewMode = DefaultMainViewMode = TranslateIndexToMainViewMode(_appSettings.ApplicationSettings.DefaultPageIndex);

            UnitsViewModel = new UnitsViewModel(_unitsService, _uiContext, appSettings);
            UnitsViewModel.InitializationCompleted += UnitsViewModelOnInitializationCompleted;
        }


        public event EventHandler ViewModelReady;
        public event EventHandler RequestMinimize;
        public event EventHandler RequestUnminimize;

        public BannersViewModel BannersViewModel
        {
            get { return _bannersViewModel; }
        }

        public ObservableCollection<NavigationItem> NavigationItems { get; private set; }

        private void UnitsViewModelOnInitializationCompleted(object sender, EventArgs e)
        {
            lock (_statsSummary)
            {
                _statsSummary.ConnectedToUnits = UnitsViewModel.ViewStatus == UnitsViewStatus.Ready ||
                                                 UnitsViewModel.ViewStatus == UnitsViewStatus.NotConnected;
                _statsSummary.SelrovelAccountLinked = UnitsViewModel.ViewStatus == UnitsViewStatus.Ready;
                _statsSummary.BaDataSet = true;
            }
            EnqueueStatsSummary(false);

            UnitsViewModel.InitializationCompleted -= UnitsViewModelOnInitializationCompleted;
        }

        public bool IsAnalyticsResetNotificationBarEnabled
        {
            get { return _isAnalyticsResetNotificationBarEnabled; }
            private set { SetValue(ref _isAnalyticsResetNotificationBarEnabled, value); }
        }

        public IStatisticsFacade Statistics
        {
            get { return _statisticsFacade; }
        }

        public VisualThemeViewModel ActiveTheme
        {
            get
            {
                return _activeTheme;
            }
            private set
            {
                SetValue(ref _activeTheme, value);
            }
        }

        private void HookGameExecutor(IGameExecutor gameExecutor)
        {
            if (GameExecutor != null)
            {
                GameExecutor.GameProcessStarted -= GameExecutorOnGameProcessStarted;
            }
            GameExecutor = gameExecutor;
            if (GameExecutor != null)
            {
                GameExecutor.GameProcessStarted += GameExecutorOnGameProcessStarted;
            }
        }

        private void GameExecutorOnGameProcessStarted(object sender, GameProcessStartedEventArgs e)
        {
        }

        public bool IsModalOverlayEnabled
        {
            get { return _isModalOverlayEnabled; }
            private set { SetValue(ref _isModalOverlayEnabled, value); }
        }

        public ServersViewModel ServersViewModel
        {
            get { return _serversViewModel; }
            private set { SetValue(ref _serversViewModel, value); }
        }

        public Units.IUnitsViewModel UnitsViewModel
        {
            get { return _unitsViewModel; }
            set { SetValue(ref _unitsViewModel, value); }
        }

        public BattlEyeViewModel BattlEyeViewModel
        {
            get { return _battlEyeViewModel; }
            private set { SetValue(ref _battlEyeViewModel, value); }
        }

        public bool IsSafeModeEnabled
        {
            get { return _isSafeModeEnabled; }
            private set { SetValue(ref _isSafeModeEnabled, value); }
        }

        public bool IsWpfHardwareAccelerationDisabled
        {
            get { return _isWpfHardwareAccelerationDisabled; }
            private set { SetValue(ref _isWpfHardwareAccelerationDisabled, value); }
        }

        public string GameVersion
        {
            get { return _gameVersion; }
            private set { SetValue(ref _gameVersion, value); }
        }

        public string SteamBranchName
        {
            get { return _steamBranchName; }
            private set { SetValue(ref _steamBranchName, value); }
        }

        public BattlEyeProgressBarViewModel BattlEyeProgressBarViewModel
        {
            get { return _battlEyeProgressBarViewModel; }
            private set { SetValue(ref _battlEyeProgressBarViewModel, value); }
        }

        public UniversalProgressBarViewModel UniversalProgressBarViewModel
        {
            get { return _universalProgressBarViewModel; }
            private set { SetValue(ref _universalProgressBarViewModel, value); }
        }
        public OptionsViewModel OptionsViewModel
        {
            get { return _optionsViewModel; }
            private set { SetValue(ref _optionsViewModel, value); }
        }

        public ParametersTabs ParametersActiveTab
        {
            get { return _parametersActiveTab; }
            private set { SetValue(ref _parametersActiveTab, value); }
        }

        public OptionsTabs OptionsActiveTab
        {
            get { return _optionsActiveTab; }
            private set { SetValue(ref _optionsActiveTab, value); }
        }

        [UsedInXaml]
        public string LauncherVersion
        {
            get { return _launcherVersion; }
            private set { SetValue(ref _launcherVersion, value); }
        }

        [UsedInXaml]
        public string ArmaVersion
        {
            get { return GetGameVersion(); }
        }

        public bool IsDevModeEnabled
        {
            get { return _isDevModeEnabled; }
            private set { SetValue(ref _isDevModeEnabled, value); }
        }

        public bool ExtraCmdPresent { get; private set; }

        public bool AddonSubscriptionAvailable
        {
            get { return _addonSubscriptionAvailable; }
            set { SetValue(ref _addonSubscriptionAvailable, value); }
        }

        public bool BatshSubscriberReady
        {
            get { return _batshSubscriberReady; }
            set { SetValue(ref _batshSubscriberReady, value); }
        }

        private bool UseBattlEye
        {
            get
            {
                return (_appSettings.ApplicationSettings.UseBattleEye);
            }
        }

        public bool IsExtensionManagementInitialized
        {
            get { return _isExtensionManagementInitialized; }
            private set { SetValue(ref _isExtensionManagementInitialized, value); }
        }

        public ILegacyGameParametersProvider ParametersProvider { get; set; }

        public bool IsAppActive
        {
            get
            {
                return _isAppActive;
            }
            set
            {
                if (SetValue(ref _isAppActive, value))
                {
                    UpdateSpeed();
                }
            }
        }

        public IParametersViewModel Parameters
        {
            get { return _parameters; }
            private set { SetValue(ref _parameters, value); }
        }

        private void InitializeOptions(SteamExtensionStorageSettings sesSettings)
        {
            OptionsViewModel = new OptionsViewModel(LocalExtensionStorage, _ses, _knownPathsService, _gameLocator, sesSettings, _statisticsFacade);
            LoadAvailableLocalization();
        }

        public bool FirstTimeInitInProgress
        {
            get { return _firstTimeInitInProgress; }
            set { SetValue(ref _firstTimeInitInProgress, value); }
        }

        public MainProgressBarViewModel MainProgressBarViewModel
        {
            get { return _mainProgressBarViewModel; }
            set { SetValue(ref _mainProgressBarViewModel, value); }
        }

        public MainViewMode DefaultMainViewMode { get; private set; }

        public MainViewMode MainViewMode
        {
            get { return _mainViewMode; }
            set
            {
                if (OptionsViewModel == null)
                {
                    if (value == MainViewMode.Options || value == MainViewMode.OptionsMods)
                        return;
                }

                MainViewMode newMainViewMode = value;
                if (value == MainViewMode.OptionsMods)
                {
                    newMainViewMode = MainViewMode.Options;
                    OptionsActiveTab = OptionsTabs.Mods;
                }
                else if (value == MainViewMode.OptionsGeneral)
                {
                    newMainViewMode = MainViewMode.Options;
                    OptionsActiveTab = OptionsTabs.General;
                }

                UpdateNavigatioItems(newMainViewMode);

                SetValue(ref _mainViewMode, newMainViewMode);
                MemoryUtils.MinimizeMemoryWorkingSet();

                switch (MainViewMode)
                {
                    case MainViewMode.None:
                        break;
                    case MainViewMode.News:
                        break;
                    case MainViewMode.Options:
                    case MainViewMode.OptionsMods:
                        if (OptionsViewModel != null)
                            OptionsViewModel.Displayed();
                        break;
                    case MainViewMode.Parameters:
                        break;
                    case MainViewMode.Addons:
                        break;
                }

                UpdateSpeed();
            }
        }

        public int ActiveThemeIndex
        {
            get { return _activeThemeIndex; }
            set
            {
                SetValue(ref _activeThemeIndex, value);
                GetThemeByIndex(value);
            }
        }

        public ILocalExtensionStorage LocalExtensionStorage
        {
            get { return _localExtensionStorage; }
            private set { SetValue(ref _localExtensionStorage, value); }
        }

        public ISteamDownloadManager SteamDownloadManager
        {
            get { return _steamDownloadManager; }
            private set { SetValue(ref _steamDownloadManager, value); }
        }

        public IExtensionManager ExtensionManager
        {
            get { return _extensionManager; }
            private set { SetValue(ref _extensionManager, value); }
        }

        public ExtensionManagementViewModel ExtensionManagementViewModel
        {
            get { return _extensionManagementViewModel; }
            private set { SetValue(ref _extensionManagementViewModel, value); }
        }

        public IPresetsViewModel PresetsViewModel
        {
            get { return _presetsViewModel; }
            private set { SetValue(ref _presetsViewModel, value); }
        }

        public IGameExecutor GameExecutor
        {
            get { return _gameExecutor; }
            private set { SetValue(ref _gameExecutor, value); }
        }

        public ObservableCollection<string> Profiles { get; private set; }

        public ObservableCollection<LanguageViewModel> Languages { get; private set; }

        public bool IsGameRunning
        {
            get
            {
                return _isGameRunning;
            }
            set
            {
                SetValue(ref _isGameRunning, value);
                UpdateSpeed();
            }
        }

        public bool IsSteamRunning
        {
            get { return _isSteamRunning; }
            private set { SetValue(ref _isSteamRunning, value); }
        }

        public bool IsSteamOnline
        {
            get { return _isSteamOnline; }
            private set { SetValue(ref _isSteamOnline, value); }
        }

        public bool IsSteamInitialized
        {
            get { return _isSteamInitialized; }
            private set { SetValue(ref _isSteamInitialized, value); }
        }

        [UsedImplicitly(ImplicitUseTargetFlags.Itself)]
        public string GameFolder { get; private set; }

        public INewsViewModel NewsViewModel
        {
            get { return _newsViewModel; }
            private set { SetValue(ref _newsViewModel, value); }
        }

        public virtual SteamUgcDownloadManager SteamUgcManager
        {
            get { return _steamUgcManager; }
            private set { SetValue(ref _steamUgcManager, value); }
        }

        public INotificationsViewModel NotificationsViewModel
        {
            get { return _notificationsViewModel; }
            private set { SetValue(ref _notificationsViewModel, value); }
        }

        private void InitializeBisignRegistry()
        {
            var file = Path.Combine(_knownPathsService.AppDataFolderPath, "bisignCache.nson");
            if (File.Exists(file))
            {
                using (var fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    _bisignRegistry.Load(fs);
                }
            }
        }

        private void InitializePboRegistry()
        {
            var file = Path.Combine(_knownPathsService.AppDataFolderPath, "pboCache.nson");
            if (File.Exists(file))
            {
                using (var fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    _pboRegistry.Load(fs);
                }
            }
        }

        private void InitializeUserGameProfiles()
        {
            _profileLoader.Initialize();
            _profileLoader.ProfileListChanged += (sender, args) => _uiContext.Invoke(UpdateProfilesList);
            _uiContext.Invoke(UpdateProfilesList);
        }

        public void PreInit()
        {
            _launcherHardConfig = _launcherHardConfigProvider.GetHardConfig();
            InitializeCommands();
            _comServer = new LauncherComServer();
            _comServer.InviteReceived += ServerInviteReceived;
            _comServer.FocusMessageReceieved += ComServerOnFocusMessageReceieved;
            _comServer.Listen();
        }

        public void Init()
        {
            try
            {
                var locatorResult = _gameLocator.GetGameExecutablePath();
                ResolveGamePath(locatorResult.RunError);
                GameFolder = locatorResult.GameFolder;
                Logger.InfoFormat("Arma 3 game locator result: {0}", locatorResult);
                if (string.IsNullOrWhiteSpace(GameFolder))
                {
                    try
                    {
                        Logger.InfoFormat(Directory.GetCurrentDirectory());
                        var dirName = Path.GetFileName(Directory.GetCurrentDirectory());
                        if (string.Equals(dirName, "Arma 3", StringComparison.InvariantCultureIgnoreCase))

                        {
                            GameFolder = Directory.GetCurrentDirectory();
                            Logger.InfoFormat("Arma 3 path not found. Fallback to current dir: {0}", GameFolder);
                        }
                        else
                        {
                            GameFolder = Directory.GetCurrentDirectory();
                            Logger.InfoFormat("Arma 3 path not found. Fallback to current dir: {0}", GameFolder);
                        }
                    }
                    catch (Exception exc)
                    {
                        Logger.InfoFormat("Arma 3 path not found. Fallback error.");
                        Logger.Warn(exc);
                    }
                }
                Logger.InfoFormat("Arma 3 path: {0}", locatorResult.GameFolder);
                GameVersion = GetGameVersion();
                Parameters.Initialize(GameFolder, Profiles);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }
        }

        public void Shutdown()
        {
            Logger.Info("Shutdown initiliazed.");

            // Save session properties
            Task.Run(async () =>
            {
                Logger.Info("Saving session properties.");
                AppSettings.Default.OpenedWindowName = (ActiveDialogPresenter == null)
                    ? WindowNameSessionProperty.Main
                    : ((ActiveDialogPresenter.PresentedWindow as IIdentificableWindow)
                          .Maybe(_ => _.WindowName)
                       ?? "Unknown:" + ActiveDialogPresenter.PresentedWindow.GetType().Name);

                await _sessionPropertyRepository.SaveSessionPropertyAsync(AppSettings.Default)
                    .ConfigureAwait(false);

                Logger.Info("Session properties has been saved.");
            });

            if (_statisticsFacade != null)
            {
                try
                {
                    Task.Run(async () =>
                    {
                        await _statisticsFacade.EnqueueAsync(new { evt = "launcher", action = "main", value = "stop" })
                            .ConfigureAwait(false);
                        Logger.Info("Shutdown from main statistics done.");
                    });
                }
                catch (Exception exc)
                {
                    Logger.Error(exc);
                }
            }

            if (_pboRegistry != null)
            {
                try
                {
                    var file = Path.Combine(_knownPathsService.AppDataFolderPath, "pboCache.nson");
                    AtomicFileSave(file, _pboRegistry.Save);
                }
                catch (Exception exc)
                {
                    Logger.Error(exc);
                }
            }

            if (_bisignRegistry != null)
            {
                try
                {
                    var file = Path.Combine(_knownPathsService.AppDataFolderPath, "bisignCache.nson");
                    AtomicFileSave(file, _bisignRegistry.Save);
                }
                catch (Exception exc)
                {
                    Logger.Error(exc);
                }
            }

            if (NewsViewModel != null)
            {
                try
                {
                    NewsViewModel.SaveCache();
                }
                catch (Exception exc)
                {
                    Logger.Error(exc);
                }
            }

            if (Parameters != null)
            {
                try
                {
                    Parameters.Shutdown();
                }
                catch (Exception exc)
                {
                    Logger.Error(exc);
                }
            }

            if (UnitsViewModel != null)
            {
                try
                {
                    UnitsViewModel.Shutdown();
                    _appSettings.ApplicationSettings.Save();
                }
                catch (Exception exc)
                {
                    Logger.Error(exc);
                }
            }

            if (SteamUgcManager != null)
            {
                try
                {
                    var data = SteamUgcManager.SaveData();
                    File.WriteAllText(GetUgcConfigPath(), data);
                }
                catch (Exception exc)
                {
                    Logger.Error(exc);
                }
            }

            if (ServersViewModel != null)
            {
                try
                {
                    ServersViewModel.Save();
                }
                catch (Exception exc)
                {
                    Logger.Error(exc);
                }
            }

            if (ExtensionManager != null)
            {
                ExtensionManager.Shutdown();
            }

            if (ServersViewModel != null)
            {
                ServersViewModel.Shutdown();
            }

            if (_appLocator != null && _appLocator.Current != null)
            {
                _appLocator.Current.DisableSingleInstance();
            }
            if (_steamFacade != null)
            {
                _steamFacade.Shutdown(_knownPathsService.AppDataFolderPath);
            }

            Logger.Info("Shutdown finished.");
        }

        private ModuleInitializationResult Initialize(string moduleName, Action initAction)
        {
            var result = new ModuleInitializationResult(moduleName, false);
            Logger.Info("Initializing module " + moduleName);
            try
            {
                initAction();
                result.IsSuccessful = true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            Logger.Info("Initialized " + moduleName);
            return result;
        }

        public async Task ViewLoadedAsync()
        {
            await Task.Run(() =>
            {
                MemoryUtils.MinimizeMemoryWorkingSet();
                Logger.Info("Minimize memory call from ViewLoaded");
            });

            bool isInitializationSuccessful;
            string gameSettingsFolder;

            Logger.Info("Starting main window initialization.");
            Logger.StatisticsConsole<StatisticsEventLogViewModel>(new {}, "startup");

            try
            {
                var launcherData = await Task.Run(() => Utils.ProfileHelper.GetData(_knownPathsService, Logger));
                var launcherDataObj = JObject.Parse(launcherData);
                gameSettingsFolder = GameFolderLocator.GetResult(_knownPathsService, _gameLocator).GameEnvironmentSettingsFolder;

                await _appSettings.LoadSettingsAsync();

                _appSettings.LastUsedVersion = LauncherVersion;

                
                _appSettings.ApplicationSettings.PropertyChanged += (sender, args) => _appSettings.Save();

                var sw = new Stopwatch();
                sw.Start();

                StatisticsSink.Enqueue(new { evt = "launcher", action = "start" });
                StatisticsSink.Enqueue(new { evt = "launcher", action = "config", settings = ""} );

                var initResults = new List<ModuleInitializationResult>();

                var stepsCount = 0;
                Action progressIncreaseAction = () => MainProgressBarViewModel.CurrentStep = ++stepsCount;

                // sort of a eventual consistency don't fire each
                // stage 2 times because of the initial selection
                IDisposable disp = null;
                Action settingsSubscribe =
                    () =>
                    {
                        disp = null;
                        disp = _appSettings.SubscribeChanges(pi =>
                        {
                            if (pi == "Value")
                                return;
                            Task.Run(async () => await _appSettings.SaveSettingsAsync());
                        });
                    };
                Action settingsUnsubscribe = () => { if (disp != null) disp.Dispose(); };

                progressIncreaseAction();
                settingsUnsubscribe();
                settingsSubscribe();
                progressIncreaseAction();

                StatisticsSink.Enqueue(new { evt = "launcher", action = "language", name = _appSettings.Language });

                await Task.Run(() => LoadAvailableLanguages());
                StatisticsSink.Enqueue(new { evt = "launcher", action = "language-load" });
                progressIncreaseAction();
                settingsUnsubscribe();
                settingsSubscribe();
                progressIncreaseAction();

                var sesKey = _launcherHardConfig.SteamExtensionStorage.IsActive ? _launcherHardConfig.SteamExtensionStorage.Key : _launcherHardConfig.SteamExtensionStorage.TestKey;
                var sesSettings = new SteamExtensionStorageSettings
                {
                    Key = sesKey,
                    AppId = _launcherHardConfig.SteamExtensionStorage.SteamAppId,
                    CallbackEndpoint = _launcherHardConfig.SteamExtensionStorage.CallbackEndpoint
                };

                var extensionServicesInitTask = Task.Run(() =>
                {
                    _ses = new SteamExtensionStorageService(Environment.CurrentDirectory, sesSettings, _statisticsFacade);

                    LocalExtensionStorage = new LocalExtensionStorage(_statisticsFacade);

                    SteamDownloadManager = new SteamDownloadManagerWrapper(_mediator, _steamUgcManager);

                    ExtensionManager = new ExtensionManager(_mediator, LocalExtensionStorage, _ses, SteamDownloadManager, _knownPathsService, _statisticsFacade);

                    ExtensionManager.Initialize();
                });
                StatisticsSink.Enqueue(new {evt = "launcher", action = "ext-service-init"});
                progressIncreaseAction();
                settingsUnsubscribe();
                settingsSubscribe();

                var steamManagerTask = Task.Run(InitializeSteam);
                StatisticsSink.Enqueue(new { evt = "launcher", action = "steam-init"});

                await Task.Factory.ContinueWhenAll(new[] {extensionServicesInitTask, steamManagerTask}, async tasks =>
                {
                    progressIncreaseAction();
                    settingsUnsubscribe();
                    settingsSubscribe();

                    _ses.OnlineStatusChanged += SesOnOnlineStatusChanged;

                    // change default steam branch after connection
                    var gameFolder = GameFolderLocator.GetResult(_knownPathsService, _gameLocator).GameFolder;
                    var appInfo = _steamFacade.GetAppInfo(gameFolder);
                    _steamBranchesConfiguration = _appLocator.Current.LoadSteamBranchesConfiguration();
                    var steamBranch = SteamUtils.DetectSteamBranch(gameFolder, _steamBranchesConfiguration, appInfo, _appSettings.ApplicationSettings.SteamBranch);
                    _appSettings.ApplicationSettings.SteamBranch = steamBranch.Name;

                    InitializeOptions(sesSettings);
                    StatisticsSink.Enqueue(new { evt = "launcher", action = "options-init" });
                    progressIncreaseAction();
                });

                var versionCheckInitTask = InitializeAsync(ModuleNames.VersionCheckModuleName, () =>
                {
                    // version check
                    try
                    {
                        _gameVersionChecker = new GameVersionChecker();
                        var armaUpdateData = _gameVersionChecker.CheckArmaVersion()
                            .Subscribe(newVersion => GameVersion = newVersion);
                        var armaUpdateTimer = _gameVersionChecker.GetArmaUpdatesPollingTimer()
                            .ObserveOn(_uiContext.RxContext)
                            .Subscribe(newVersion => { if (_isGameRunning) GameVersion = newVersion; });

                        // first time attempt to recognize branch name for ganames
                        var appinfo = _steamFacade.GetAppInfo(_gameLocator.GetGameExecutablePath().GameFolder);
                        if (appinfo != null)
                        {
                            var branch =
                                SteamUtils.GetBranches(_appLocator.Current.LoadSteamBranchesConfiguration(), appinfo)
                                    .FirstOrDefault(b => b.BuildId == appinfo.BuildId);
                            if (branch != null)
                                SteamBranchName = branch.ShortAlias;
                        }
                        _gameVersionChecker.Check(GetGameVersion());

                        StatisticsSink.Enqueue(new {evt = "launcher", action = "version-check"});
                        progressIncreaseAction();
                        settingsUnsubscribe();
                        settingsSubscribe();
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                    }
                });
                initResults.Add(await versionCheckInitTask);

                var pboInitTask = InitializeAsync(ModuleNames.PboRegistryModuleName, InitializePboRegistry);
                initResults.Add(await pboInitTask);

                var bisignInitTask = InitializeAsync(ModuleNames.BisignRegistryModuleName, InitializeBisignRegistry);
                initResults.Add(await bisignInitTask);

                var ugcInitTask = InitializeAsync(ModuleNames.UgcModuleName, () =>
                {
                    SteamUgcManager = new SteamUgcDownloadManager(_knownPathsService, _gameLocator, _appLocator, _mediator);
                    SteamUgcManager.LoadData(File.ReadAllText(GetUgcConfigPath()) ?? "");
                    SteamUgcManager.CheckInstalledItems();
                    SteamUgcManager.PropertyChanged += SteamUgcManagerOnPropertyChanged;
                    SteamUgcManagerOnPropertyChanged(this, new PropertyChangedEventArgs("SubscribedItemsCount"));
                    StatisticsSink.Enqueue(new {evt = "launcher", action = "ugc"});
                    progressIncreaseAction();
                    settingsUnsubscribe();
                    settingsSubscribe();
                });
                initResults.Add(await ugcInitTask);

                var userGameProfilesInitTask = InitializeAsync(ModuleNames.GameUserProfilesModuleName, InitializeUserGameProfiles);
                initResults.Add(await userGameProfilesInitTask);
                progressIncreaseAction();
                settingsUnsubscribe();
                settingsSubscribe();

                var serversInitTask = InitializeAsync(ModuleNames.ServersModuleName, () =>
                {
                    ServersViewModel = new ServersViewModel(_appLocator, _knownPathsService, Parameters, _launcherHardConfigProvider, Profiles, IsSteamOnline, _statisticsFacade, _appSettings);
                    UpdateProfilesList();
                    StatisticsSink.Enqueue(new {evt = "launcher", action = "servers-init"});
                });
                initResults.Add(await serversInitTask);
                progressIncreaseAction();
                settingsUnsubscribe();
                settingsSubscribe();

                var bannerVmInitTask = BannersViewModel.InitInNewUiThreadContextAsync(_statisticsFacade);
                StatisticsSink.Enqueue(new { evt = "launcher", action = "banners-init" });
                initResults.Add(await InitializeAsync(ModuleNames.BannersModuleName, bannerVmInitTask));
                progressIncreaseAction();
                settingsUnsubscribe();
                settingsSubscribe();

                var liveBrowserInstance = CefBrowserDispatcher.AppDomainDefaultInstance;
                var globalSessionToken = await _gameDataService.GetGlobalSessionId();

                liveBrowserInstance
                    .SetContextValue("launcherDataTemp", launcherData)
                    .SetContextValue("gameSettingsFolderTemp", gameSettingsFolder)
                    .SetContextValue("startupExtendedSessionPropertiesTemp", Utils.ProfileHelper.GetWebData(Logger))
                    .SetContextValue("batshId", _gameDataService.SelrovelId)
                    .SetContextValue("batshSessionToken", _gameDataService.SessionToken)
                    .SetContextValue("globalSessionToken", globalSessionToken)
                    .Eval(@"
if (!window.laGameContext)
{
    laGameContext =
    {
        launcherData: JSON.parse(unescape(launcherDataTemp)),
        gameSettingsFolder: gameSettingsFolderTemp,
        startupExtendedSessionProperties: JSON.parse(unescape(startupExtendedSessionPropertiesTemp)),
        batsh: {},
        globalSession: {}
    };
}

if (batshId)
{
    laGameContext.batsh.id = batshId;
    laGameContext.batsh.sessionToken = batshSessionToken;
    laGameContext.globalSession.sessionToken = globalSessionToken;
}")
                    .Logger(s => Logger.Info("[CEF] [AD]\t" + s));
                
                var newsInitTask = Task.Factory.ContinueWhenAll(new Task[] { versionCheckInitTask, userGameProfilesInitTask }, times => NewsViewModel.InitializeAsync());
                StatisticsSink.Enqueue(new {evt = "launcher", action = "news-init"});

                PresetsViewModel = new PresetsViewModel(_appLocator, _knownPathsService, GetGamePath, Parameters, _launcherHardConfigProvider, _mediator, _statisticsFacade);

                // Define default banner option
                if (_appSettings.ApplicationSettings.DoNotShowNewsPageOnStartup)
                {
                    _mainViewMode = DefaultMainViewMode = MainViewMode.Options;
                }

                var initializeNavigationItemsTask = Task.Run(() =>
                {
                    _uiContext.Invoke(() =>
                    {
                        NavigationItems = new ObservableCollection<NavigationItem>(NavigationItem.CreateAll(this));
                        UpdateNavigatioItems(MainViewMode);
                    });
                });

                progressIncreaseAction();
                settingsUnsubscribe();
                settingsSubscribe();

                await Task.Factory.ContinueWhenAll(new Task[] { newsInitTask, initializeNavigationItemsTask }, tasks =>
                {
                    isInitializationSuccessful = !initResults.Any(r => r.IsSuccessful == false);

                    if (!isInitializationSuccessful || IsDevModeEnabled)
                    {
                        IsAnalyticsResetNotificationBarEnabled = true;
                    }

                    progressIncreaseAction();
                    settingsUnsubscribe();
                    settingsSubscribe();
                    MemoryUtils.MinimizeMemoryWorkingSet();
                    Logger.Info("Minimize memory call from ViewLoaded");

                    IsExtensionManagementInitialized = true;
                    // start of initialisation will skipped until now
                    _appSettings.EnableConfigurationChangeImmediateSaving = true;

                    TryStartFirstBanner();
                });
                await newsInitTask;
                progressIncreaseAction();
                settingsUnsubscribe();
                settingsSubscribe();

                await PresetsViewModel.InitializeAsync();
                progressIncreaseAction();
                settingsUnsubscribe();
                settingsSubscribe();

                await Task.Run(() =>
                {
                    _uiContext.Invoke(() =>
                    {
                        ExtensionManagementViewModel =
                            new ExtensionManagementViewModel(ExtensionManager,
                                _knownPathsService.AppDataFolderPath,
                                _appSettings,
                                _statisticsFacade);
                        ExtensionManagementViewModel.UpdateInstalledExtensions();
                        ExtensionManagementViewModel.RefreshAddonCountInPresetsCommand.Execute(null);
                    });
                });
                progressIncreaseAction();
                settingsUnsubscribe();
                settingsSubscribe();

                if (!Directory.Exists(sesSettings.RulesFolderPath))
                {
                    Directory.CreateDirectory(sesSettings.RulesFolderPath);
                }

                ExtensionsCheckResult checkRes = ExtensionManager.InitialSyncExtensions();
                StatisticsSink.Enqueue(new { evt = "launcher", action = "sync-extensions" });
                progressIncreaseAction();
                settingsUnsubscribe();
                settingsSubscribe();

                // wait for steam initialisation to start watch for changes
                if (!_isSteamInitialized) await Task.Delay(500);
#if !AddonSubscriptionDisabled
                var watchComplete = new Action(() => { progressIncreaseAction(); settingsUnsubscribe(); settingsSubscribe(); });
                await LocalExtensionStorage.WatchExtensionChanges(sesSettings.RulesFolderPath, checkRes)
                    .ContinueWith(task => watchComplete())
                    .ContinueWith( task => StatisticsSink.Enqueue(new { evt = "launcher", action = "watch" } ));
#endif

                // start listen for remote changes
                await ExtensionManager.InitConsistencyMonitorLoop();
                progressIncreaseAction();
                settingsUnsubscribe();
                settingsSubscribe();

                Parameters.InitSummary();
                Parameters.SummaryUnits.UpdateItemsSource(_unitsService, UnitsViewModel);
                Parameters.PropertyChanged += ParametersOnPropertyChanged;
                UnitsViewModel.PropertyChanged += UnitsViewModelOnPropertyChanged;
                UnitsViewModel.OnChangedCooldownFinished += SummaryUnitsViewModelOnOnChangedCooldownFinished;
                progressIncreaseAction();
                settingsUnsubscribe();
                settingsSubscribe();

                StatisticsSink.Enqueue(new { evt = "launcher", action = "completed" });

                sw.Stop();

                // check for update after everything is done
                var singleInstanceSub = new CompositeDisposable();

                Action singleInstancesInit = () =>
                {
                    if (_appLocator != null && !IsDevModeEnabled && _appLocator.Current.IsSingleInstanceSupported())
                    {
                        if (!_appLocator.Current.IsSingleInstance)
                        {
                            new SingleInstanceEnforcer(_appLocator.Current, _uiContext, _statisticsFacade,
                                _knownPathsService).Enforce();
                            singleInstanceSub.Dispose();
                        }
                    }
                };

                bool skip = true;
                singleInstanceSub.Add(_mediator.Subscribe(RequestMinimizeMessage.Name, msg => RequestMinimize.Invoke(this, EventArgs.Empty)));
                singleInstanceSub.Add(_mediator.Subscribe(RequestUnminimizeMessage.Name, msg => RequestUnminimize.Invoke(this, EventArgs.Empty)));
                singleInstanceSub.Add(_mediator.Subscribe(ApplicationWindowDisplayedMessage.Name, msg => singleInstancesInit())); 
                singleInstanceSub.Add(_mediator.Subscribe(UpdateCheckCompletedMessage.Name, msg =>
                {
                    singleInstancesInit();
                    singleInstanceSub.Dispose();
                    _mediator.Publish(new DismissNotificationMessage { Id = 2});
                    if (((UpdateCheckCompletedMessage)msg).UpdateInfo != null && !skip)
                        _mediator.Publish(new ShowNotificationMessage
                        {
                            Id = 2,
                            Type = NotificationTypes.NewVersionAvailable,
                            Importance = 100,
                            Content = new JObject { { "version", ((UpdateCheckCompletedMessage)msg).UpdateInfo.NewVersion } },
                            MessageClass = ApplicationBuildInfoHelper.GetMessageClass(_appSettings)
                        });
                     
                }));
                var checkUpWindow = _uiContext.Invoke(
                    () =>
                        (singleInstanceSub != null) &&
                            singleInstanceSub.Subscribe(ms => ms.Id == MessageBoxViewModel.IdMessageBox,
                                ms =>
                                {
                                    singleInstanceSub.Dispose();
                                    if (skip)
                                        return;
                                    _mediator.Publish(new DismissNotificationMessage { Id = 2 });
                                    _mediator.Publish(new ShowNotificationMessage
                                    {
                                        Id = 2,
                                        Type = NotificationTypes.NewVersionAvailable,
                                        Importance = 100,
                                        MessageClass = ApplicationBuildInfoHelper.GetMessageClass(_appSettings)
                                    });
                                }
                            )
                ); // listen to check update message (key 1001)
                
                // initialize model for wpf notifications
                NotificationsViewModel.Init();

                StatisticsSink.Enqueue(new { evt = "launcher", action = "main", value = "start" });

                // make banner visit for not external banners

                BannersViewModel.SaveLastVisit(DefaultMainViewMode);
                MainViewMode = DefaultMainViewMode;

                skip = false;

                await _mediator.RequestAsync<GarContentServerClientSettings, object>(null, "GarContentServerClient.Restart");

                MainProgressBarViewModel.IsSeen = false;

                await Task.Factory.ContinueWhenAll(tasksToWaitForWindowDisplayed.Select(ensurePrerequestsCompleted => ensurePrerequestsCompleted.WaitAll(TimeSpan.FromSeconds(2))).ToArray(),
                    printWarningsMessages =>
                    {
                        try
                        {
                            if (printWarningsMessages.Any(_ => _.Exception != null))
                                Logger.Warn("Exceptions thrown while closing extra windows (see following log records).");

                            foreach (var printExc in printWarningsMessages
                                .Where(_ => _.Exception != null))
                            {
                                Action<string> printToLog = Console.WriteLine;
                                if (IsDevModeEnabled)
                                    printToLog = Logger.Warn;

                                printToLog("Error occured during closing of warning extra windows: " + printExc.Exception.DumpToString());
                            }
                        }
                        catch (Exception exc)
                        {
                            if (IsDevModeEnabled)
                                Logger.Warn("Failed to print errors about warning extra windows", exc);
                        }
                    })
                    .ConfigureAwait(false);

                Logger.StatisticsConsole<StatisticsEventLogViewModel>(new { }, "done");

                ViewModelReady(this, EventArgs.Empty);

                ConnectedToSteam(() => EnqueueStatsSummary());
            }
            catch (Exception exc)
            {
                Logger.Error("Main window initialization has been failed.", exc);
            }

            Logger.Info("Main window initialization has finished.");
        }
    }
}
