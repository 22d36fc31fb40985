using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Launcher.Configuration;
using Launcher.Extensions;
using Launcher.Extensions.Models;
using Launcher.Extensions.ViewModels;
using Launcher.Steam;
using Launcher.Statistics;
using Launcher.ViewModels.Servers;
using Launcher.ViewModels.Shell.Banners;
using Launcher.ViewModels.Units;
using Launcher.Views;
using Launcher.Views.MessageBoxes;
using log4net;
using SharedResources;
using SharedResources.Mvvm;
using SteamLayerWrap;
using Utils;
using Utils.GameData;
using Utils.IO;
using Utils.IO.PortableExecutable;
using Utils.Messaging;
using Utils.Threading;
using IContext = Utils.Threading.IContext;

namespace Launcher.ViewModels
{
    internal partial class LauncherViewModel : ViewModel, ILauncherViewModel, IRequestCloseViewModel, IDialogService, IGameLauncher
    {
        private readonly IApplicationLocator _appLocator;
        private readonly IAppSettings _appSettings;
        private readonly IGameLocator _gameLocator;
        private readonly IKnownPathsService _knownPathsService;
        private readonly ILauncherHardConfigProvider _launcherHardConfigProvider;
        private readonly IMediator _mediator;
        private readonly IProfileLoader _profileLoader;
        private readonly IStatisticsFacade _statisticsFacade;
        private readonly IContext _uiContext;
        private VisualThemeViewModel _activeTheme;
        private int _activeThemeIndex;
        private BannersViewModel _bannersViewModel;
        private BattlEyeProgressBarViewModel _battlEyeProgressBarViewModel;
        private BattlEyeViewModel _battlEyeViewModel;
        private BisignRegistry _bisignRegistry;
        private LauncherComServer _comServer;
        private IDependencyManager _dependencyManager;
        private bool _enablePlayButton;
        private ExtensionManagementViewModel _extensionManagementViewModel;
        private IExtensionManager _extensionManager;
        private FileSystemUtils2 _fileSystem;
        private IGameExecutor _gameExecutor;
        private IGameParameterProcessor _gameParameterProcessor;
        private string _gameVersion;
        private bool _isAnalyticsResetNotificationBarEnabled;
        private bool _isAppActive;
        private bool _isDevModeEnabled;
        private bool _isExtensionManagementInitialized;
        private bool _isGameRunning;
        private bool _isModalOverlayEnabled;
        private bool _isSafeModeEnabled;
        private bool _isWpfHardwareAccelerationDisabled;
        private BattlEyeStatusCode _lastBattlEyeStatusCode;
        private LauncherHardConfig _launcherHardConfig;
        private MainProgressBarViewModel _mainProgressBarViewModel;
        private INewsViewModel _newsViewModel;
        private INotificationsViewModel _notificationsViewModel;
        private IParametersViewModel _parameters;
        private IPresetsViewModel _presetsViewModel;
        private IUnitsViewModel _unitsViewModel;
        private UniversalProgressBarViewModel _universalProgressBarViewModel;
        private OptionsViewModel _optionsViewModel;
        private ServersViewModel _serversViewModel;
        private ILoadedExtensionsManager _loadManager;
        private ILocalExtensionStorage _localExtensionStorage;
        private ISteamExtensionStorage _ses;
        private OptionsTabs _optionsActiveTab;
        private ParametersTabs _parametersActiveTab;
        private PboRegistry _pboRegistry;
        private DispatcherTimer _playButtonSlowdownTimer;
        private ILauncherSteamFacade _steamFacade;
        private SteamUgcDownloadManager _steamUgcManager;
        private string _steamBranchName;
        private ISteamDownloadManager _steamDownloadManager;
        private bool _isSteamInitialized;
        private bool _isSteamOnline;
        private bool _isSteamRunning;
        private bool _unusualProcessExitDetected;

        public event EventHandler RequestClose;

        public ICommand SetViewModeCommand { get; set; }
        public ICommand ShowUnitsServers { get; set; }
        public ICommand PlayGame { get; private set; }

        public ICommand PlayArmaVanilla { get; private set; }

        public ICommand PlayArmaWithPreset { get; private set; }

        public ICommand OpenWebPage { get; private set; }
        public ICommand OpenWebPageByUrl { get; private set; }

        public ICommand OpenWebPageTracked { get; private set; }

        public ICommand LoadOrderCommand { get; set; }

        public ICommand GenerateLogArchive { get; private set; }

        public ICommand CopyVersionInfoToClipboard { get; private set; }

        public ICommand ShowSteamHint { get; private set; }

        public ICommand ForceDownload { get; private set; }

        public ICommand CreateArmaReport { get; private set; }

        public ICommand OpenNewsPost { get; set; }
        
        public ICommand CloseArmaInstancies { get; set; }

        public ICommand UnsubscribeAll { get; private set; }
        public ICommand UnsubscribeAllMods { get; private set; }
        public ICommand UnsubscribeAllScenarios { get; private set; }
        public ICommand SubscribeNext { get; private set; }

        private ICommand _dismissAnalyticsEventNotificationCommand;
        public ICommand DismissAnalyticsEventNotificationCommand
        {
            get { return _dismissAnalyticsEventNotificationCommand; }
            private set { SetValue(ref _dismissAnalyticsEventNotificationCommand, value, () => DismissAnalyticsEventNotificationCommand); }
        }

        private void InitializeCommands()
        {
            _playButtonSlowdownTimer = new DispatcherTimer(PlayButtonCoolDownDelay, DispatcherPriority.Input, OnPlaySlowDownTimerTick, Dispatcher.CurrentDispatcher);
            _playButtonSlowdownTimer.Stop();
           
            CloseArmaInstancies = new RelayCommand(CloseGameExecute);

            ShowUnitsServers = new RelayCommand(()=> {
                MainViewMode = MainViewMode.Servers;
                ServersViewModel.CurrentTab = ServerBrowserTab.Units;
            });

            CreateArmaReport = new RelayCommand(() =>
            {
                var vm = new GameErrorReportViewModel(GameFolder, null);
                var view = new ArmaErrorReport(vm);

                try
                {
                    view.Owner = Application.Current.MainWindow;
                }
                catch (Exception)
                {
                }

                view.ShowDialog();
            });

            ShowSteamHint = new RelayCommand(() =>
            {
                var view = new FixWaitingForSteamGuideWindow { Owner = _appLocator.Current.MainWindow };
                view.ShowDialog();
            });
            
            PlayGame = new RelayCommand<object>(PlayArmaCommandExecute, PlayArmaCommandCanExecute);
            PlayArmaVanilla = new RelayCommand<object>(PlayArmaVanillaExecute, PlayArmaCommandCanExecute);
            PlayArmaWithPreset = new RelayCommand<PlayArmaWithPresetParameter>(async tuple => { await PlayArmaWithPresetExecuteAsync(tuple); }, PlayArmaCommandCanExecute);
            OpenWebPage = new RelayCommand<object>(OpenWebPageExecute);
            OpenWebPageByUrl = new RelayCommand<string>(url => { BrowserUtils.TryOpenUrl(url); });
            OpenWebPageTracked = new RelayCommand<object>(OpenWebPageTrackedExecute);
            ForceDownload = new RelayCommand<string>(publishedId =>
            {
                var publishedId0 = ulong.Parse(publishedId);
                if (SteamUgcManager.ForceDownload(publishedId0, DownloadPriority.High))
                {
                    ModernMessageBox.Show("Wait", "");
                    ModernMessageBox.Show(UgcItemStatus.From(_steamFacade.UgcMonitor.GetItemStateDirect(publishedId0)).ToString(), "");
                    var progress = _steamFacade.UgcMonitor.GetDownloadProgress(publishedId0);
                    ModernMessageBox.Show(progress.Total + " / " + progress.Done + " + " + progress.Percentage, "");
                }
                else
                {
                    ModernMessageBox.Show("Installed", "");
                }
            }, p => { return true; });
            SetViewModeCommand = new RelayCommand<MainViewMode>(p => { MainViewMode = p; });
            
            GenerateLogArchive = new RelayCommand(async () =>
            {
                var reportsFolder = _knownPathsService.LauncherLogsFolderPath;
                var now = DateTime.Now;
                var zipFilepath = Path.Combine(reportsFolder, $"log_{now.Year:D4}-{now.Month:D2}-{now.Day:D2}-{now.Hour:D2}-{now.Minute:D2}-{now.Second:D2}.zip");
                var b = false;
                try
                {
                    await Task.Run(() =>
                    {
                        if (File.Exists(zipFilepath))
                        {
                            File.Delete(zipFilepath);
                        }

                        var logsFolder = _knownPathsService.LauncherLogsFolderPath;
                        var files = Directory.EnumerateFiles(logsFolder, "*.*");

                        CompressionUtils.CreateZip(zipFilepath, files, 9, true);
                        b = true;
                    });

                    var msgBoxResult = ModernMessageBox.Show(MessageBoxTemplates.LogsArchiveCreated, new object[0]);
                    if (msgBoxResult == MessageBoxResult.OK)
                    {
                        ProcessUtils.TryShowFolderInExplorer(reportsFolder);
                    }
                }
                catch (Exception e)
                {
                    Logger.Warn(e);
                }

                if (!b)
                {
                    ModernMessageBox.Show(MessageBoxTemplates.LogsCreationFailure, new object[0]);
                }

                ClipboardUtils.TrySetText(zipFilepath);
            });

            UnsubscribeAll = new RelayCommand(() =>
            {
                var res = ModernMessageBox.Show(MessageBoxTemplates.UnsubscribeAllMods);
                if (res == MessageBoxResult.Yes)
                {
                    SteamDownloadManager.CancelAllDownload();
                    var idList = _steamFacade.GetAddonContentList().Select(a => a.PublishedId);

                    foreach (var id in idList)
                    {
                        _steamFacade.UnsubscribeById(id);
                    }
                    
                    AddonSubscriptionAvailable = true;
                    _steamFacade.BatchSubscriber.Reset();
                }
            });

            UnsubscribeAllMods = new RelayCommand(UnsubscribeAllModsAsync);

            UnsubscribeAllScenarios = new RelayCommand(StopSubscribing);
            if (IsDevModeEnabled)
            {
                SubscribeNext = new RelayCommand<string>(tag =>
                {
                    try
                    {
                        if (_steamFacade.GetSteamIsOnline())
                        {
                            var subscriber = _steamFacade.CreateSubscriber(tag);
                            subscriber.SubscribeNext(50);
                        }
                    }
                    catch (Exception e)
                    {
                        ModernMessageBox.Show(e.ToString(), "Error");
                    }
                });
            }
            CopyVersionInfoToClipboard = new RelayCommand(() =>
            {
                var sb = new StringBuilder();
                sb.AppendFormat("Launcher version: {0}", LauncherVersion).AppendLine();
                if(IsSafeModeEnabled)
                {
                    sb.AppendLine(@"- Safe mode enabled");
                }

                if (IsWpfHardwareAccelerationDisabled)
                {
                    sb.AppendLine(@"- Hardware acceleration disabled");
                }
                sb.AppendLine();
                sb.AppendFormat("Game version: {0}", GameVersion).AppendLine();
                sb.AppendLine();
                sb.AppendFormat("Branch: {0}", SteamBranchName ?? @"main / beta branch not specified").AppendLine();

                var success = ClipboardUtils.SetTextToClipboardSafe(sb.ToString());
                if (success)
                {
                    ModernMessageBox.Show(MessageBoxTemplates.Launcher_VersionInfoCopiedToClipboard);
                }
            });

            OpenNewsPost = new RelayCommand<DeveloperNewsPostViewModel>(p =>
            {
                NewsViewModel.NewsPosts.Where(t => t.IsExpanded)
                    .ToList()
                    .Apply(t => t.IsExpanded = false);

                p.IsExpanded = true;
                MainViewMode = MainViewMode.News;
            });
        }

        private void OpenWebPageExecute(object urlKey)
        {
            var urlKeyStr = urlKey as string;
            if (string.IsNullOrEmpty(urlKeyStr))
            {
                throw new ArgumentNullException(nameof(urlKey));
            }

            var url = Config.GetValue(urlKeyStr);
            BrowserUtils.TryOpenUrl(url);
        }

        private void OpenWebPageTrackedExecute(object urlKey)
        {
            var urlKeyStr = urlKey as string;
            if (string.IsNullOrEmpty(urlKeyStr))
            {
                throw new ArgumentNullException(nameof(urlKey));
            }

            var split = urlKeyStr.Split('|');
            var url = Config.GetValue(split[0]);
            var urlTag = split.ElementAtOrDefault(1) ?? "";
            var urlTag2 = split.ElementAtOrDefault(2) ?? "";
            var launcherTag = split.ElementAtOrDefault(3) ?? "";
            LauncherWebBrowserHelper.Default.TryOpenUrl(url, urlTag, urlTag2, launcherTag);
        }

        private bool PlayArmaCommandCanExecute(object param)
        {
            return _enablePlayButton;
        }
        
        public async Task PlayAsync(IGameParameterProcessorContext context, GameLauncherInvocationSource source)
        {
            await PlayArma(context, source);
        }
        
        private BitnessResolution CheckExtensions(IList<LoadedModItem> folders, GamePlatform platform)
        {
            var checker = new ExtensionLibrariesChecker();

            var mismatchedFiles = new List<Tuple<string, string, Bitness>>();
            var x32 = folders.Any();
            var x64 = folders.Any();
            var checks = new Dictionary<LoadedModItem, ExtensionLibrariesCheckResult>();
            foreach (var folder in folders)
            {
                var expectedBitness = platform == GamePlatform.Windows32 ? Bitness.Bitness32 : Bitness.Bitness64;
                var extensionLibraries = checker.Check(folder.Path);
                checks.Add(folder, extensionLibraries);
                if (extensionLibraries.ExtensionLibraries.Any())
                {
                    foreach (var extensionLibrary in extensionLibraries.ExtensionLibraries)
                    {
                        x32 &= !extensionLibrary.Files.All(t => t.Bitness != Bitness.Bitness32 && t.IsCorrect);
                        x64 &= !extensionLibrary.Files.All(t => t.Bitness != Bitness.Bitness64 && t.IsCorrect);
                        if (extensionLibrary.Files.All(t => t.Bitness != expectedBitness && t.IsCorrect))
                        {
                            mismatchedFiles.Add(Tuple.Create(folder.DisplayName, extensionLibrary.InvariantName, expectedBitness));
                        }
                    }
                }
            }

            if (mismatchedFiles.Any())
            {
                IsModalOverlayEnabled = true;
                var view = new BitnessMismatchMessageBox(checks) { Owner = Application.Current.MainWindow };
                if (view.ShowDialog() == true)
                {
                    IsModalOverlayEnabled = false;
                    return view.Resolution;
                }

                IsModalOverlayEnabled = false;
                return BitnessResolution.None;
            }

            return BitnessResolution.PlayAnyway;
        }

        private bool CheckMemoryAllocator(string exeParams, GamePlatform platform)
        {
            var cl = new CommandLineContainer(exeParams);
            string error = "";
            if (cl.HasParameter("malloc"))
            {
                var allocators = cl.GetValue("malloc");
                foreach (var alloc in allocators)
                {
                    if (string.IsNullOrWhiteSpace(alloc) || string.Equals(alloc, "system", StringComparison.InvariantCultureIgnoreCase))
                    {
                        continue;
                    }

                    var dllPath = Path.Combine(_gameLocator.GetGameExecutablePath().GameFolder, "dll", alloc + ".dll");
                    bool valid = false;
                    if (File.Exists(dllPath))
                    {
                        try
                        {
                            var bitness = PortableExecutableParser.GetBitness(dllPath);
                            if (bitness != null)
                            {
                                switch (platform)
                                {
                                    case GamePlatform.Windows32:
                                        if (bitness.Value == Bitness.Bitness32)
                                        {
                                            valid = true;
                                        }
                                        else
                                        {
                                            error = Strings.MemoryAllocator_HasToBe32bit;
                                        }
                                        break;

                                    case GamePlatform.Windows64:
                                        if (bitness.Value == Bitness.Bitness64)
                                        {
                                            valid = true;
                                        }
                                        else
                                        {
                                            error = Strings.MemoryAllocator_HasToBe64bit;
                                        }
                                        break;
                                }
                            }
                            else
                            {
                                error = Strings.MemoryAllocator_NotValidAllocatorDll;
                            }
                        }
                        catch (Exception e)
                        {
                            error = Strings.MemoryAllocator_NotValidAllocatorDll;
                            Logger.Warn(e);
                        }
                    }

                    if (!valid && platform == GamePlatform.Windows64)
                    {
                        var dllPathx64 = Path.Combine(_gameLocator.GetGameExecutablePath().GameFolder, "dll", alloc + "_x64.dll");

                        if (File.Exists(dllPathx64))
                        {
                            try
                            {
                                var bitness = PortableExecutableParser.GetBitness(dllPathx64);
                                error = bitness != Bitness.Bitness64 ? Strings.MemoryAllocator_HasToBe64bit : null;
                            }
                            catch (Exception e)
                            {
                                error = Strings.MemoryAllocator_NotValidAllocatorDll;
                                Logger.Warn(e);
                            }
                        }
                    }
                }
            }

            if (!string.IsNullOrWhiteSpace(error))
            {
                MessageBox.Show(string.Format(Strings.MemoryAllocator_InvalidAllocatorMessage, error));
                return true;
            }

            return false;
        }
        
        private void UpdatePlayButton(bool b)
        {
            _enablePlayButton = b;
            if (_uiContext != null)
            {
                _uiContext.Invoke(() => { ((RelayCommand<object>)PlayGame).Update(); });
                return;
            }

            ((RelayCommand<object>)PlayGame).Update();
        }
        #region PlayArma methods
        private void PlayArmaVanillaExecute(object param)
        {
            PlayArmaVanillaAsync();
        }
        
        private async void PlayArmaCommandExecute(object param)
        {
            await PlayAsync(new GameParameterProcessorContext(), GameLauncherInvocationSource.PlayButton);
        }
        
        private async Task PlayArmaWithPresetExecuteAsync(PlayArmaWithPresetParameter tuple)
        {
            await PlayArmaWithPresetAsync(tuple);
        }
        #endregion
    }
}
