#define FEATURE_STATISTICS

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Authentication;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Web;
using System.Windows;
using System.Windows.Threading;
using Launcher.Statistics;
using Launcher.Statistics.Events;
using Launcher.Steam.Servers;
using Launcher.Views;
using Launcher.ViewModels.Servers;
using Launcher.ViewModels.Units;
using Newtonsoft.Json;
using SharedResources.Mvvm;
using SteamLayerWrap;
using Utils;
using Utils.IO;
using Clipboard = System.Windows.Clipboard;

#if FEATURE_STATISTICS
using System.Management;

#endif

namespace Launcher.ViewModels
{
    using Launcher.Extensions;
    using Launcher.Steam;
    using Utils.Presentation;
    using Utils.Threading;

    internal partial class LauncherViewModel:
        ViewModel, 
        ILauncherViewModel, 
        IRequestCloseViewModel, 
        IDialogService, 
        IGameLauncher
    {
        private static async Task RunShutdownFailSafeAsync()
        {
            await Task.Delay(TimeSpan.FromSeconds(30)).ConfigureAwait(false);
            Environment.FailFast("Shutdown fail-safe: Launcher forcefully terminated itself to prevent being stuck.");
        }

        private async Task ShutDownStatisticsServicePolitelyAsync()
        {
            var sw = Stopwatch.StartNew();
            Logger.Info("Stats shutdown initiated.");
            EnqueueStatsSummary(true);
            _statisticsFacade.QueueEvent(new LauncherAppClosed((Int32) Process
                        .GetCurrentProcess().TotalProcessorTime.TotalSeconds));
            _statisticsFacade.Stop();
            var complete = await _statisticsFacade.FinishSendingAsync().ConfigureAwait(false);
            _statisticsFacade.Dispose();
            sw.Stop();
            Logger.InfoFormat("Stats shutdown finished: {0} ms, completed: {1}.", sw.ElapsedMilliseconds, complete);
        }

        private async Task<ModuleInitializationResult> InitializeAsync(String moduleName, Task initTask)
        {
            var result = new ModuleInitializationResult(moduleName, false);
            Logger.Info("Initializing module " + moduleName);
            try
            {
                await initTask;
                result.IsSuccessful = true;
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
            Logger.Info("Initialized " + moduleName);
            return result;
        }

        private async Task<ModuleInitializationResult> InitializeAsync(String moduleName, Action initAction)
        {
            var result = new ModuleInitializationResult(moduleName, false);
            Logger.Info("Initializing module " + moduleName);
            try
            {
                await Task.Run(initAction);
                result.IsSuccessful = true;
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
            Logger.Info("Initialized " + moduleName);
            return result;
        }

        /// <summary>
        /// Must be called within the UI thread.
        /// </summary>
        /// <returns></returns>
        private async Task InitializeAsync()
        {
            Logger.Info("View loaded, commencing initialization tasks...");
            Execute.Context = _uiContext;

            UpdatePlayButton(false);

            try
            {
                var initTasks = new List<Task>();
                initTasks.Add(InitializeAsync("News", NewsViewModel.InitializeAsync()));
                initTasks.Add(InitializeAsync("Units", _unitsService.Initialize()));
                initTasks.Add(InitializeAsync("Game executor and monitor", Task.Run(InitializeExecutorAndMonitor)));

                Initialize("Game profiles", InitializeUserGameProfiles);
                Initialize("Languages", LoadAvailableLocalization);
                SteamExtensionStorageSettings sesSettings = null;
                try
                {
                    Logger.Info("Constructing extension management...");
                    _fileSystem = new FileSystemUtils2(new FileService(), new DirectoryService(), new PathService());
                    _steamFacade = new LauncherSteamFacade(new SteamAPIWrap(), _mediator, _uiContext);
                    _pboRegistry = new PboRegistry();
                    _bisignRegistry = new BisignRegistry();
                    SteamDownloadManager = new SteamDownloadManager(_steamFacade, _uiContext, _fileSystem, _mediator);
                    LocalExtensionStorage = new LocalExtensionStorage(GameFolder, GameFolder, new ModPropertyUpdater(), _pboRegistry, _bisignRegistry);
                    SteamUgcManager = new SteamUgcDownloadManager(_steamFacade, _uiContext, _fileSystem, _mediator);
                    
                    var sesSettingsSource = new SteamExtensionStorageSettingsSource(_knownPathsService);
                    sesSettings = new SteamExtensionStorageSettings
                    {
                        GameRootFolder = GameFolder,
                        ModFolder = GameFolder,
                        ImageCacheFolder = Path.Combine(_knownPathsService.AppDataFolderPath, _launcherHardConfig.ImageCachePath)
                    };
                    _dependencyManager = new DependencyManager();
                    _loadManager = new LoadedExtensionManager(_dependencyManager);
                    var ses = _ses = new SteamExtensionStorage(_steamFacade, SteamDownloadManager, SteamUgcManager,
                        FileSystemServiceContainer.FromDefault(), sesSettings, _mediator, _pboRegistry, _bisignRegistry, _loadManager);
                    ses.SteamLegacyItemsUpgradeFailed += SesOnSteamLegacyItemsUpgradeFailed;
                    void OnLastSesOnExtensionListChanged(object sender, EventArgs args)
                    {
                        LocalExtensionStorage.UpdateExcludedFiles(ses.Extensions.Where(t => t.FileSystemObject != null)
                            .Select(t => t.FileSystemObject.FullName).ToArray());
                    }
                    ses.ExtensionListChanged += OnLastSesOnExtensionListChanged;
                    void OnLastSesOnModInstalled(object sender, ModSynchronizedArgs args)
                    {
                        LocalExtensionStorage.UpdateExcludedFiles(ses.Extensions.Where(t => t.FileSystemObject != null)
                            .Select(t => t.FileSystemObject.FullName).ToArray());
                    }
                    ses.ModInstalled += OnLastSesOnModInstalled;
                    MainProgressBarViewModel = new MainProgressBarViewModel(this, ses, SteamUgcManager.CurrentStatus);
                    BattlEyeProgressBarViewModel = new BattlEyeProgressBarViewModel(_uiContext);
                    UniversalProgressBarViewModel = new UniversalProgressBarViewModel(MainProgressBarViewModel,
                        BattlEyeProgressBarViewModel);
                    MainProgressBarViewModel.InvokeUpdate();
                    sesSettingsSource.Update(sesSettings);

                    Logger.Info("Initializing extension management.");
                    var mlResults = await Task.WhenAll(new[] {
                        InitializeAsync("PBO registry", InitializePboRegistry),
                        InitializeAsync("BISIGN registry", InitializeBisignRegistry),
                        InitializeAsync("UGC manager", PreloadSteamUgcManager)
                    });
                    try
                    {
                        await HandleExtensionsInitialize(ses, sesSettings).ConfigureAwait(true);
                        IsExtensionManagementInitialized = true;
                    }
                    catch (Exception e)
                    {
                        Logger.Fatal(e);
                        IsExtensionManagementInitialized = false;
                    }

                    InitializeBanners();
                    Logger.Info("- Initializing connection to Steam client...");
                    await Task.Run(InitSteam).ConfigureAwait(true); // allow resume on UI thread!
                    MainProgressBarViewModel.AttachExtensionManager();
                    BattlEyeProgressBarViewModel.SetExecutor(GameExecutor);
                    try
                    {
                        lock (_statsSummary)
                        {
                            _statsSummary.TotalLocalMods = _localExtensionStorage.Extensions.Count();
                            _statsSummary.TotalWorkshopMods = ses.Extensions.Count();
                            _statsSummary.TotalPresets = PresetsViewModel.PresetsSorted.Cast<object>().Count();
                            _statsSummary.WatchedLocalPathsCount = _localExtensionStorage.Directories.Count;
                            _statsSummary.EmDataSet = true;
                        }
                        EnqueueStatsSummary(false);
                    }
                    catch (Exception exc)
                    {
                        Logger.Warn(exc);
                    }
                }
                catch (Exception exc)
                {
                    Logger.Fatal(exc);
                    IsExtensionManagementInitialized = false;
                }
                finally
                {
                    Logger.Info("Extension management initialized.");
                }

                Initialize("Options", () => InitializeOptions(sesSettings));
                CreateServerBrowserViewModel();
                var serverBrowserInitTask = AppOnStartup(); // start server browser init
                initTasks.Add(InitializeAsync("Server browser", serverBrowserInitTask));
                await Task.WhenAll(initTasks);
                Logger.Info("All initialization tasks completed.");
                ViewModelReady.Raise(this, EventArgs.Empty);
            }
            finally
            {
                UpdatePlayButton(true);
            }
        }

        async void OnInviteReceived(object sender, InviteEventArgs inviteEventArgs)
        {
            await HandleSteamClientIntegrationServerJoinRequest(inviteEventArgs.ConnectAddress, inviteEventArgs.Password, false,
                ConstructionReason.SteamInvite); 
        }
    }
}
