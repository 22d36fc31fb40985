#define FEATURE_STATISTICS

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
using Utils.Messaging;
using Utils.Threading;
using Launcher;
using Launcher.Extensions;

namespace Launcher.ViewModels
{
    internal partial class LauncherViewModel : ViewModel, ILauncherViewModel, IRequestCloseViewModel, IDialogService, IGameLauncher
    {
        /// <summary>
        /// Field initialisers run before either constructor body, so _unitsService exists even when
        /// only the parameterless constructor is used.
        /// </summary>
        private readonly Launcher.Units.IUnitsService _unitsService = UnitsServiceFactory.Create();
        private bool _addonSubscriptionAvailable = true;
        private bool _batshSubscriberReady = true;
        private bool _firstTimeInitInProgress = true;
        private string _launcherVersion = "";
        private MainViewMode _mainViewMode = MainViewMode.News;
        private readonly StatsSummary _statsSummary = new StatsSummary();

        /// <summary>
        /// Sets up only the two collections. The main constructor chains here through this() before
        /// checking its arguments.
        /// </summary>
        protected internal LauncherViewModel()
        {
            Profiles = new ObservableCollection<string>();
            Languages = new ObservableCollection<LanguageViewModel>();
        }

        /// <summary>
        /// Order matters below. The game executor is hooked and settings are loaded before anything
        /// reads ApplicationSettings. The software render mode is set before
        /// IsWpfHardwareAccelerationDisabled reads it back.
        /// </summary>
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
            // In safe mode the stored settings are not loaded, and everything below reads
            // ApplicationSettings as it stands.
            if (!isSafeModeEnabled)
            {
                _appSettings.LoadSettings();
            }
            // Attached only after LoadSettings has run, so the handler is not registered while
            // loading.
            _appSettings.ApplicationSettings.PropertyChanged += Settings_PropertyChanged;
            if (_appSettings.ApplicationSettings.DisableHardwareAcceleration ||
                initArgs.DisableHwAcceleration)
            {
                wpfRenderFacade.SetSotwareRenderMode();
            }
            Parameters = new ParametersViewModel(_appSettings, _appLocator, _knownPathsService);
            // The cast throws InvalidCastException if Parameters is ever built from a type that
            // does not implement ILegacyGameParametersProvider.
            ParametersProvider = (ILegacyGameParametersProvider)Parameters;
            NotificationsViewModel = new NotificationsViewModel(_uiContext);
            ExtraCmdPresent = !string.IsNullOrEmpty(initArgs.ExtraCommandLineArgs);
            // Cmd follows the start-up arguments on every run, replacing any stored value.
            // CmdValue takes the raw value, which is null or empty when no extra arguments were
            // given.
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
            // Setting the index also runs GetThemeByIndex, and ActiveTheme is already assigned at
            // that point.
            ActiveThemeIndex = _appSettings.ApplicationSettings.ThemeIndex;
            // OptionsViewModel is still null here. A stored default of Options or OptionsMods is
            // therefore ignored by the setter, and the page stays News. DefaultMainViewMode keeps
            // the value, and ViewLoadedAsync applies it again after InitializeAsync.
            MainViewMode = DefaultMainViewMode = TranslateIndexToMainViewMode(_appSettings.ApplicationSettings.DefaultPageIndex);

            UnitsViewModel = new UnitsViewModel(_unitsService, _uiContext, appSettings);
            // The handler removes itself after its first run, so the summary is enqueued once.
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

        /// <summary>
        /// Fills the units part of the statistics summary. NotConnected still counts as connected
        /// to units, while only Ready counts as a linked account.
        /// </summary>
        private void UnitsViewModelOnInitializationCompleted(object sender, EventArgs e)
        {
            // The summary is written under its own lock. Other code touching _statsSummary must
            // take the same lock to see the three values as one set.
            lock (_statsSummary)
            {
                _statsSummary.ConnectedToUnits = UnitsViewModel.ViewStatus == UnitsViewStatus.Ready ||
                                                 UnitsViewModel.ViewStatus == UnitsViewStatus.NotConnected;
                _statsSummary.SelrovelAccountLinked = UnitsViewModel.ViewStatus == UnitsViewStatus.Ready;
                _statsSummary.BaDataSet = true;
            }
            EnqueueStatsSummary(false);

            // If EnqueueStatsSummary throws, this line is not reached and the handler stays
            // attached.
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

        /// <summary>
        /// Detaches from the previous executor before switching, so replacing it never leaves two
        /// subscriptions. A null executor is accepted and leaves nothing hooked.
        /// </summary>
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
                // UpdateSpeed runs only when SetValue reports a change, unlike IsGameRunning,
                // which calls it on every set.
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

        /// <summary>
        /// Once OptionsViewModel is set, the MainViewMode setter accepts Options and OptionsMods.
        /// </summary>
        private void InitializeOptions(SteamExtensionStorageSettings sesSettings)
        {
            OptionsViewModel = new OptionsViewModel(LocalExtensionStorage, _ses, _knownPathsService, _gameLocator, sesSettings, _statisticsFacade);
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

        /// <summary>
        /// Options and OptionsMods are ignored until OptionsViewModel exists. OptionsMods and
        /// OptionsGeneral are stored as Options with the matching tab selected. Navigation items
        /// are updated before the value is stored.
        /// </summary>
        public MainViewMode MainViewMode
        {
            get { return _mainViewMode; }
            set
            {
                // OptionsGeneral is not blocked here, so it can store Options while
                // OptionsViewModel is still null. The null check in the switch covers that case.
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
                // The working set is trimmed on every set, including when the value does not
                // change.
                MemoryUtils.MinimizeMemoryWorkingSet();

                switch (MainViewMode)
                {
                    case MainViewMode.None:
                        break;
                    case MainViewMode.News:
                        break;
                    case MainViewMode.Options:
                    case MainViewMode.OptionsMods:
                        // Displayed runs on each set to an Options page, also when Options was
                        // already shown.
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
                // GetThemeByIndex runs even when the index is unchanged.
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

        /// <summary>
        /// The file name must match the one Shutdown saves to. A missing file leaves the registry
        /// as it is. FileShare.ReadWrite lets other handles read or write the file while it is open
        /// here.
        /// </summary>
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

        /// <summary>
        /// Same rules as InitializeBisignRegistry, applied to the pbo cache file.
        /// </summary>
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

        /// <summary>
        /// Initialize runs before the handler is attached, so the direct UpdateProfilesList call
        /// below covers any change made during it. Both list updates run through the UI context.
        /// </summary>
        private void InitializeUserGameProfiles()
        {
            _profileLoader.Initialize();
            _profileLoader.ProfileListChanged += (sender, args) => _uiContext.Invoke(UpdateProfilesList);
            _uiContext.Invoke(UpdateProfilesList);
        }

        /// <summary>
        /// The COM server starts listening only after its handlers are attached and the hard config
        /// and commands exist. An invite arriving at once therefore finds them set up.
        /// </summary>
        public void PreInit()
        {
            _launcherHardConfig = _launcherHardConfigProvider.GetHardConfig();
            InitializeCommands();
            _comServer = new LauncherComServer();
            _comServer.InviteReceived += OnInviteReceived;
            _comServer.FocusMessageReceieved += ComServerOnFocusMessageReceieved;
            _comServer.Listen();
        }

        /// <summary>
        /// Fills GameFolder and GameVersion and initialises Parameters with them. Any exception is
        /// logged and rethrown to the caller.
        /// </summary>
        public void Init()
        {
            try
            {
                var locatorResult = _gameLocator.GetGameExecutablePath();
                ResolveGamePath(locatorResult.RunError);
                GameFolder = locatorResult.GameFolder;
                Logger.InfoFormat("Arma 3 game locator result: {0}", locatorResult);
                // With no located folder, the current directory is used whatever its name.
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

        /// <summary>
        /// Each save step has its own try, so one failure does not stop the others. The last four
        /// steps have none, so an exception there leaves this method and skips every step after it.
        /// Steam is shut down last.
        /// </summary>
        public void Shutdown()
        {
            Logger.Info("Shutdown initiliazed.");

            if (_statisticsFacade != null)
            {
                try
                {
                    // This task is not awaited, so Shutdown goes on and can return before the
                    // statistics service has stopped. The catch only sees failures to start the
                    // task; errors inside it are not observed here.
                    Task.Run(async () =>
                    {
                        await ShutDownStatisticsServicePolitelyAsync().ConfigureAwait(false);
                        Logger.Info("Shutdown from main statistics done.");
                    });
                }
                catch (Exception exc)
                {
                    Logger.Error(exc);
                }
            }

            // Caches are written through AtomicFileSave to the same file names the
            // Initialize*Registry methods read.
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
                    // Settings are saved only when UnitsViewModel exists and its Shutdown returned
                    // without an exception.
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
                    // Server data is saved before ServersViewModel.Shutdown runs further down.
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

        /// <summary>
        /// Runs one start-up module and never throws. IsSuccessful is true only when initAction
        /// completed, yet "Initialized" is logged in both cases.
        /// </summary>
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

        /// <summary>
        /// Runs the start-up flow once the main window has loaded: the modules are built and
        /// initialised by InitializeAsync, then the default page is shown.
        /// </summary>
        public async Task ViewLoadedAsync()
        {
            // The working set is trimmed off the UI thread before initialisation begins.
            await Task.Run(() =>
            {
                MemoryUtils.MinimizeMemoryWorkingSet();
                Logger.Info("Minimize memory call from ViewLoaded");
            });

            Logger.Info("Starting main window initialization.");

            try
            {
                // ConfigureAwait(true) keeps the continuation on the captured context, so
                // MainViewMode is set there. If InitializeAsync throws, the default page is not
                // applied and the error is only logged.
                await InitializeAsync().ConfigureAwait(true);
                MainViewMode = DefaultMainViewMode;
            }
            catch (Exception exc)
            {
                Logger.Error("Main window initialization has been failed.", exc);
            }

            Logger.Info("Main window initialization has finished.");
        }
    }
}
