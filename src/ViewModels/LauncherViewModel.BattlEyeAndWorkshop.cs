/*
 * Handles the launcher's Steam Workshop and BattlEye work. Resubscribe runs a
 * subscribe/unsubscribe cycle for extensions that failed to upgrade, then polls a set shared with
 * mediator callbacks until the set empties or stops changing. BattlEye status events from the game
 * executor become localized messages in the BattlEye view model on the UI context, and some
 * failures offer a rerun without BattlEye. Other helpers preload UGC data from the app data
 * folder, decide whether an extension can be transferred, post notifications, and unsubscribe
 * mod-tagged Workshop items after confirmation.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Launcher.Extensions;
using Launcher.Extensions.Models;
using Launcher.Steam;
using Launcher.Steam.Messages;
using Launcher.ViewModels.Servers;
using Launcher.ViewModels.Shell;
using Launcher.ViewModels.Shell.Banners;
using Launcher.ViewModels.Units;
using log4net;
using SharedResources;
using SharedResources.Mvvm;
using Utils;
using Utils.Messaging;
using Utils.Threading;
using IContext = Utils.Threading.IContext;
using static Launcher.Properties.Settings;
using static Launcher.MessageBoxTemplates;

namespace Launcher.ViewModels
{
    internal partial class LauncherViewModel : ViewModel, ILauncherViewModel, IRequestCloseViewModel, IDialogService, IGameLauncher
    {
        private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();

        private static readonly TimeSpan PlayButtonCoolDownDelay = TimeSpan.FromSeconds(1);

        /// <summary>
        /// Blocks the calling thread with Thread.Sleep until every tracked id has been handled or
        /// progress stalls, so it takes at least 500 ms even for a single item.
        /// </summary>
        private void Resubscribe(SteamFailedUpgradeEventArgs e)
        {
            // Shared by the two mediator handlers and the polling loop below, it holds each
            // published id still waiting for an unsubscribe outcome. If an id appears twice in
            // e.Extensions, it is added twice and needs two messages to clear.
            var modsToResubscribe = new SynchronizedCollection<ulong>();
            foreach (var id in e.Extensions.Select(t => ((SteamStorageInfo)t.StorageInfo).PublishedId))
            {
                modsToResubscribe.Add(id);
            }
            // On a successful unsubscription of a tracked id, the id is removed and subscribed
            // again. Acting only when Remove returns true stops the same id from being
            // resubscribed twice.
            Action<WorkshopItemUnsubscribedMessage> wius = (m) =>
            {
                var args = m.Args;
                if (modsToResubscribe.Contains(args.PublishedId) && modsToResubscribe.Remove(args.PublishedId))
                {
                    _steamFacade.Subscribe(args.PublishedId);
                }
            };
            // A failed unsubscription is logged and its id is dropped without resubscribing, so
            // the loop does not wait for it.
            Action<WorkshopItemUnsubscriptionFailedMessage> wiuf = m =>
            {
                var args = m.Args;
                Logger.WarnFormat("pid = {0}", args.PublishedId);
                if (modsToResubscribe.Contains(args.PublishedId))
                {
                    modsToResubscribe.Remove(args.PublishedId);
                }
            };
            // The handlers are registered before the unsubscribe calls below, so no outcome
            // message arrives before anything is listening.
            _mediator.Register(this, wius);
            _mediator.Register(this, wiuf);
            // Each item is subscribed and then unsubscribed. The unsubscribe result reaches the
            // handlers above, which subscribe the item once more.
            foreach (var ext in e.Extensions)
            {
                _steamFacade.Subscribe(((SteamStorageInfo)ext.StorageInfo).PublishedId);
                _steamFacade.Unsubscribe(ext);
            }
            // Stall detection: withoutChanges holds the previous count, and count tracks
            // consecutive 500 ms ticks with no change, resetting when the set shrinks. Example: 3
            // ids and no messages ever arrive; count reaches 21 on the 21st tick, which is over
            // 20, so the loop gives up after about 10.5 s.
            var withoutChanges = modsToResubscribe.Count;
            int count = 0;
            while (true)
            {
                Thread.Sleep(500);
                if (!modsToResubscribe.Any())
                {
                    break;
                }
                if (withoutChanges == modsToResubscribe.Count)
                {
                    count++;
                }
                else
                {
                    if (count > 0)
                    {
                        count = 0;
                    }
                }
                withoutChanges = modsToResubscribe.Count;
                if (count > 20)
                {
                    Logger.WarnFormat("stalled, breaking ({0})", string.Join("; ", modsToResubscribe));
                    break;
                }
            }
            // Unregistering keeps these handlers from acting on later, unrelated unsubscribe
            // messages.
            _mediator.Unregister(this, wius);
            _mediator.Unregister(this, wiuf);
        }

        /// <summary>
        /// Re-evaluates whether PlayGame can execute, on the UI context. InvokeAsync means the
        /// thread raising the event does not wait for the update.
        /// </summary>
        private void GameExecutorOnBattlEyeProcessChanged(object sender, EventArgs eventArgs)
        {
            _uiContext.InvokeAsync(() =>
            {
                ((RelayCommand<object>)PlayGame).Update();
            });
        }

        /// <summary>
        /// If UGC.json exists it is read; read errors are logged and an empty string is passed
        /// instead. Errors from PreloadData are also logged, so no exception leaves this method.
        /// </summary>
        private void PreloadSteamUgcManager()
        {
            try
            {
                string ugc = "";
                try
                {
                    if (File.Exists(GetUgcConfigPath()))
                    {
                        ugc = File.ReadAllText(GetUgcConfigPath());
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                }
                SteamUgcManager.PreloadData(ugc);
            }
            catch (Exception exception)
            {
                Logger.Error(exception);
            }
        }

        private string GetUgcConfigPath()
        {
            return Path.Combine(_knownPathsService.AppDataFolderPath, "UGC.json");
        }

        /// <summary>
        /// Returns true only for a Steam-stored extension that is not in situ and whose path does
        /// not contain workshop\content in any letter case. For example, a folder under
        /// steamapps\workshop\content\ gives false.
        /// </summary>
        private bool CanBeTransfered([Utils.CanBeNull]ExtensionInfo arg)
        {
            if (arg == null)
            {
                return false;
            }
            var storageInfo = arg.StorageInfo as SteamStorageInfo;
            if (storageInfo==null)
            {
                return false;
            }
            if (arg.FileSystemObject != null && arg.FileSystemObject.FullName.IndexOf(@"workshop\content", StringComparison.InvariantCultureIgnoreCase) > -1)
            {
                return false;
            }
            return !storageInfo.InSitu;
        }

        /// <summary>
        /// Invoke is synchronous, so the caller waits until the notification has been added on the
        /// UI context.
        /// </summary>
        private void ExtensionManagerOnModInstalled(object sender, ModSynchronizedArgs modSynchronizedArgs)
        {
            _uiContext.Invoke(() =>
            {
                NotificationsViewModel.Add(new ModInstalledNotification(modSynchronizedArgs.Extension, _loadManager));
            });
        }

        /// <summary>
        /// Maps a status code to a display string, which the caller may fill with the event's
        /// message arguments through string.Format. StartFailed and StartFailedWillRetry share one
        /// string, and codes not listed fall back to the unknown-status string.
        /// </summary>
        private string BattlEyeToDisplayStrings(BattlEyeStatusCode code)
        {
            switch (code)
            {
                case BattlEyeStatusCode.InstallingService:
                    return Strings.BEInstalling_LogMessage;
                case BattlEyeStatusCode.Installed:
                    return Strings.BEInstalled_LogMessage;
                case BattlEyeStatusCode.InstallFailed:
                    return Strings.BEInstallFailed;
                case BattlEyeStatusCode.Starting:
                    return Strings.BEStarting_LogMessage;
                case BattlEyeStatusCode.StartFailed:
                case BattlEyeStatusCode.StartFailedWillRetry:
                    return Strings.BEStartupFailed;
                case BattlEyeStatusCode.CommunicationFailed:
                    return Strings.BESCommFailed;
                case BattlEyeStatusCode.InitializationFailed:
                    return Strings.BEInitializationFailed;
                case BattlEyeStatusCode.Updating:
                    return Strings.BEUpdating_LogMessage;
                case BattlEyeStatusCode.UpdateFailed:
                    return Strings.BESUpdateFailed;
                case BattlEyeStatusCode.LaunchingGame:
                    return Strings.BELaunching_LogMessage;
                case BattlEyeStatusCode.LaunchFailed:
                    return Strings.BELaunchFailed;
                case BattlEyeStatusCode.FileLoadingBlocked:
                    return Strings.BEFileBlocked_LogMessage;
                default:
                    return Strings.BEUnknownStatus_LogMessage;
            }
        }

        private void GameExecutorBattlEyeStatusChanged(object sender, BattlEyeEventArgs e)
        {
            string statusMsg = BattlEyeToDisplayStrings(e.Code);
            _uiContext.Invoke(() =>
            {
                // The explanatory note is added only when the status first changes to
                // FileLoadingBlocked, so repeated blocked events add no further notes. The
                // comparison sees the previous code because it is updated only after this
                // synchronous Invoke returns.
                if (e.Code == BattlEyeStatusCode.FileLoadingBlocked && _lastBattlEyeStatusCode != BattlEyeStatusCode.FileLoadingBlocked)
                {
                    BattlEyeViewModel.Messages.Add(new BattlEyeMessageViewModel()
                    {
                        DateTime = DateTime.Now,
                        Message = Strings.BEFileBlockingNote,
                        StatusCode = e.Code,
                        Severity = BattlEyeSeverity.Info
                    });
                }
                // The event's messages fill the placeholders of the status string; when there are
                // none, the string is used as is.
                var msg = e.Messages.Any() ? string.Format(statusMsg, e.Messages.Select(t => t as object).ToArray()) : statusMsg;
                var bem = new BattlEyeMessageViewModel()
                {
                    DateTime = DateTime.Now,
                    Message = msg,
                    StatusCode = e.Code
                };
                // Severity is checked in order: error first, then info, and anything else is a
                // warning.
                if (e.Code.IsError())
                {
                    bem.Severity = BattlEyeSeverity.Error;
                }
                else if (e.Code.IsInfo())
                {
                    bem.Severity = BattlEyeSeverity.Info;
                }
                else
                {
                    bem.Severity = BattlEyeSeverity.Warning;
                }
                BattlEyeViewModel.Messages.Add(bem);
                // Any warning or error switches the main view to the BattlEye status page; info
                // messages do not.
                if (bem.Severity != BattlEyeSeverity.Info)
                {
                    MainViewMode = MainViewMode.BattlEyeStatus;
                }
            });
            _lastBattlEyeStatusCode = e.Code;
            string errMsg = null;
            // Only these four failure codes open a dialog. StartFailedWillRetry is not among them,
            // so a start that will be retried prompts nobody.
            switch (e.Code)
            {
                case BattlEyeStatusCode.InstallFailed:
                    errMsg = Strings.BEInstallFailed;
                    break;
                case BattlEyeStatusCode.StartFailed:
                    errMsg = Strings.BEStartupFailed;
                    break;
                case BattlEyeStatusCode.LaunchFailed:
                    errMsg = Strings.BELaunchFailed;
                    break;
                case BattlEyeStatusCode.InitializationFailed:
                    errMsg = Strings.BEInitializationFailed;
                    break;
            }

            if (!string.IsNullOrEmpty(errMsg))
            {
                _uiContext.Invoke(() =>
                {
                    var msg = e.Messages.Any() ? string.Format(errMsg, e.Messages.Select(t => t as object).ToArray()) : errMsg;
                    var result = ModernMessageBox.Show(BEError, msg);
                    // Choosing Yes reruns the game with its last parameters but without BattlEye,
                    // and the error this returns goes to ResolveGamePath.
                    if (result == MessageBoxResult.Yes)
                    {
                        var error = GameExecutor.ReRunGameWithLastParametersWithoutBattlEye();
                        ResolveGamePath(error);
                    }
                });
            }
        }

        private void CloseGameInstances()
        {
            GameExecutor.CloseGameInstancies();
        }

        /// <summary>
        /// Asks for confirmation only when an executor exists and the game is running. Closing then
        /// runs on a pool thread, so the UI is not blocked.
        /// </summary>
        private async void CloseGameExecute()
        {
            if (GameExecutor != null && GameExecutor.IsGameRunning && ModernMessageBox.Show(MessageBoxTemplates.CloseGame) == MessageBoxResult.Yes)
            {
                await Task.Run(() => CloseGameInstances());
            }
        }

        /// <summary>
        /// ConfigureAwait(true) resumes on the captured context after the awaited launch.
        /// </summary>
        private async void PlayArmaWithPresetExecute(PlayArmaWithPresetParameter tuple)
        {
            await PlayArmaWithPresetExecuteAsync(tuple).ConfigureAwait(true);
        }

        private void InitExecutorAndMonitor()
        {
            InitializeExecutorAndMonitor();
        }

        /// <summary>
        /// A failure to build or pre-initialize the banners is logged as a warning. The property
        /// change is raised either way, so bindings re-read BannersViewModel even when creation
        /// failed.
        /// </summary>
        private void InitializeBanners()
        {
            try
            {
                _bannersViewModel = new BannersViewModel(_steamFacade, _knownPathsService);
                _bannersViewModel.PreInitialize();
            }
            catch (Exception e)
            {
                Logger.Warn(e);
            }
            NotifyPropertyChanged(nameof(BannersViewModel));
        }

        private void InitSteamAsync()
        {
            InitSteam();
        }

        private bool IsMainWindowActive()
        {
            return _appLocator.Current != null && _appLocator.Current.MainWindow != null && _appLocator.Current.MainWindow.IsActive;
        }

        private void CreateServerBrowserViewModel()
        {
            // When no units view model exists, a DummyUnitsViewModel is passed instead, so the
            // server browser never receives null for it.
            ServersViewModel = new ServersViewModel(GameExecutor, this, _steamFacade, _uiContext, GetGameVersionNumber(), ExtensionManager, this, this, _mediator, _knownPathsService, SteamUgcManager, _unitsViewModel ?? new DummyUnitsViewModel(), _loadManager, _parameters);
        }

        private static void ShowNoSteam()
        {
            ModernMessageBox.Show("Your Steam client is not running or is offline. We're unable to connect you to the server.", "");
        }

        private IEnumerable<ExtensionInfo> GetRootModList()
        {
            return ExtensionManager.ObservableExtensions;
        }

        private void InitExtensionManager()
        {
            ExtensionManager.Init();
        }

        /// <summary>
        /// After confirmation, cancels all downloads, requests details for every subscribed id, and
        /// unsubscribes only the items tagged Mod. Because of ConfigureAwait(false), the loop after
        /// the await may run off the UI thread.
        /// </summary>
        private async void UnsubscribeAllModsAsync()
        {
            if (ModernMessageBox.Show(MessageBoxTemplates.UnsubscribeAllMods) == MessageBoxResult.Yes)
            {
                SteamDownloadManager.CancelAllDownload();
                IList<ulong> subscribedItems = _steamFacade.GetSubscribedItems();
                if (subscribedItems != null)
                {
                    var ids = subscribedItems.ToArray();
                    var ugc = await _steamFacade.RequestUgcDetailAsync(ids, UgcDetailRequestFlags.None).ConfigureAwait(false);
                    foreach (SteamFileInfo item in ugc.List)
                    {
                        if (item.HasTag("Mod"))
                        {
                            _steamFacade.UnsubscribeById(item.PublishedId);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The constructor sets only the name and async flag, so IsSuccessful stays false until it
        /// is assigned.
        /// </summary>
        private class ModuleInitializationResult
        {
            public string ModuleName { get; set; }

            public bool IsAsync { get; set; }

            public bool IsSuccessful { get; set; }

            public ModuleInitializationResult(string moduleName, bool isAsync)
            {
                ModuleName = moduleName;
                IsAsync = isAsync;
            }
        }
    }
}
