/*
 * Runs the game from the launcher's view model and handles what happens around a launch. The
 * public and button entry points build a GameParameterProcessorContext, choosing vanilla, the
 * current mods, or a preset activated first, and pass it to PlayArmaCore. PlayArmaCore disables
 * the play button and checks that the mods are ready, showing a dialog if they are not. It then
 * trims the load manager's list to usable addons, works out the platform and command-line
 * arguments, and asks for a bitness resolution. After that it runs the game, queues a statistics
 * event, and then minimizes or closes the launcher, or re-enables the button if the launch failed.
 * ShowDialog makes a non-modal window act like a modal one, and StopSubscribing unsubscribes
 * workshop items after the user confirms.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using Launcher.Extensions;
using Launcher.Extensions.Models;
using Launcher.Extensions.ViewModels;
using Launcher.Steam;
using Launcher.Statistics;
using Launcher.Statistics.Events;
using Launcher.Views;
using Launcher.Views.MessageBoxes;
using log4net;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SharedResources;
using SharedResources.Mvvm;
using Utils;
using System.Threading.Tasks;
using System.Windows.Threading;
using Newtonsoft.Json.Serialization;
using System.Management;
using System.ServiceModel;

namespace Launcher.ViewModels
{
    internal partial class LauncherViewModel : ViewModel, ILauncherViewModel, IRequestCloseViewModel, IDialogService, IGameLauncher
    {
        /// <summary>
        /// Because this is async void, callers cannot await it or observe its exceptions. Only
        /// items whose details carry the "Scenario" tag are unsubscribed, and all other subscribed
        /// items stay.
        /// </summary>
        public async void StopSubscribing()
        {
            if (SharedResources.ModernMessageBox.Show(MessageBoxTemplates.UnsubscribeAllMods) != MessageBoxResult.Yes)
            {
                return;
            }

            // Downloads are cancelled as soon as the user confirms, even if the subscribed list
            // below turns out to be null.
            SteamDownloadManager.CancelAllDownload();

            var items = _steamFacade.GetSubscribedItems();
            if (items == null) return;

            var itemsArray = items.ToArray();
            // ConfigureAwait(false) lets the unsubscribe loop after the await run off the UI
            // thread.
            var replyTask = _steamFacade.RequestUgcDetailAsync(itemsArray, UgcDetailRequestFlags.None).ConfigureAwait(false);
            var reply = await replyTask;

            foreach (var item in reply.List)
                if (item.HasTag("Scenario"))
                    _steamFacade.UnsubscribeById(item.PublishedId);
        }

        /// <summary>
        /// The caller's ParameterProvider is always overwritten with this view model's
        /// ParametersProvider before the core launch runs.
        /// </summary>
        public async Task PlayArma(IGameParameterProcessorContext context, GameLauncherInvocationSource source)
        {
            context.ParameterProvider = ParametersProvider;
            await PlayArmaCore(context, source);
        }

        public async Task PlayArmaCore(IGameParameterProcessorContext context, GameLauncherInvocationSource source)
        {
            // This guard comes before the null check and outside the try block. While the button
            // is disabled the call returns silently, a null context is not reported, and the
            // slowdown timer is not restarted.
            if (!_enablePlayButton)
            {
                return;
            }

            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }

            try
            {
                Logger.Info("Play invoked");
                // The early returns below leave UpdatePlayButton(true) uncalled. Only the failure
                // branch near the end re-enables the button directly.
                UpdatePlayButton(false);
                if (!context.ForceVanilla && ExtensionManager != null)
                {
                    ExtensionManager.CheckExtensionIntegrityOfAll();
                    var currentExtensions = ExtensionManager.ObservableExtensions;
                    var loadedExtensions = _loadManager.LoadedExtensions;
                    // The join keeps each extension whose Identifier matches a loaded id, in the
                    // order of ObservableExtensions. Loaded ids with no matching extension are
                    // dropped.
                    var tempMods = currentExtensions.Join(loadedExtensions, t => t.Identifier, t => t, (l, r) => l).ToList();
                    var vm = new ModsNotReadyMessageBoxViewModel(_steamFacade, ExtensionManager);
                    vm.Setup(tempMods);
                    if (!vm.CanLoadAndPlay)
                    {
                        Logger.Info("Some mods are not ready to be played with.");
                        // The await lasts until the dialog window closes. The empty afterShow
                        // action is non-null, so ShowDialog also focuses the dialog.
                        await this.ShowDialog(new ModsNotReadyMessageBox(vm), () => { });
                        var res = vm.NotReadyItemActionResult;
                        vm.Dispose();
                        // Only these two results continue the launch. Any other result returns
                        // without starting the game.
                        if (res != NotReadyItemActionResult.PlayWithoutMods && res != NotReadyItemActionResult.Autoresolved)
                        {
                            // Cancel
                            return;
                        }
                    }
                    else
                    {
                        Logger.Info("All mods are ready.");
                    }

                    var mods = ExtensionManager.ObservableExtensions.ToList();
                    var modsInfo = new List<ExtensionInfo>();
                    var addons = new List<IAddonIdentifier>();
                    // The lists are read again after the dialog, which may have changed them. Each
                    // loaded id is kept only if its extension exists, is not corrupted, and is
                    // installed and ready.
                    foreach (var loadedExtensionId in _loadManager.LoadedExtensions.ToList())
                    {
                        var temp = mods.FirstOrDefault(t => Equals(t.Identifier, loadedExtensionId));
                        if (temp != null)
                        {
                            modsInfo.Add(temp);
                            var stat = ExtensionManager.CheckExtensionIntegrity(temp);
                            var corrupted = stat is ModCorruptedResult;
                            if (!corrupted && temp.IsInstalled && temp.IsReady)
                            {
                                addons.Add(temp.Identifier);
                            }
                        }
                    }

                    // For example, if A, B and C are loaded, B is corrupted and C is not
                    // installed, the load manager is set to just A.
                    await _loadManager.Set(addons);
                }

                Logger.Info("Platform detection");
                // The platform is picked in this order: an explicit override, then the provider's
                // current platform, then Windows32 when both are null.
                GamePlatform platform = context.GamePlatformOverride ?? context.ParameterProvider?.GetCurrentPlatform() ?? GamePlatform.Windows32;
                string arguments = "";
                // Any failure here is only logged. Arguments stays an empty string and the launch
                // goes on.
                try
                {
                    if (context.ParameterProvider != null)
                    {
                        // A missing processor is replaced with a FailsafeGameParameterProcessor,
                        // so parameter building can still go ahead.
                        if (_gameParameterProcessor == null)
                        {
                            Logger.Error("Game parameter processor does not exist. Recreating.");
                            _gameParameterProcessor = new FailsafeGameParameterProcessor();
                        }

                        _gameParameterProcessor.CanProcessMods = IsExtensionManagementInitialized;
                        arguments = _gameParameterProcessor.ProcessParameters(context);
                        // The EULA prompt appears only when BattlEye is in use and the setting
                        // asks for it. Its answer is stored back as the UseBattleEye setting.
                        if (UseBattlEye && _appSettings.ApplicationSettings.ShowBeEULA)
                            _appSettings.ApplicationSettings.UseBattleEye = BattlEyeEulaHelper.ShowBattlEyeEula(_appLocator.Current.MainWindow, false);
                    }
                }
                catch (Exception e)
                {
                    Logger.Warn(e);
                }

                // Vanilla launches skip the bitness check and keep the platform chosen above.
                if (!context.ForceVanilla)
                {
                    var game = _extensionManagementViewModel.GetLoadedMods();
                    var showAutoDetectionDialogue = CheckExtensions(game, platform);
                    switch (showAutoDetectionDialogue)
                    {
                        case BitnessResolution.PlayAnyway:
                            break;
                        case BitnessResolution.SwitchTo32BitAndPlay:
                            platform = GamePlatform.Windows32;
                            break;
                        case BitnessResolution.SwitchTo64BitAndPlay:
                            platform = GamePlatform.Windows64;
                            break;
                        // Any other resolution aborts the launch. The finally block still restarts
                        // the timer.
                        default:
                            return;
                    }
                }

                CheckMemoryAllocator(arguments, platform);
                Logger.DebugFormat("[ARMA params]={0}", arguments);
                Logger.Info("Run game");
                var status = GameExecutor.RunGame(arguments, UseBattlEye, BattlEyeLogMode.ReportStatusToOutput, platform);
                // The run status goes to ResolveGamePath before the BattlEye, statistics and
                // shutdown handling below use it.
                ResolveGamePath(status);
                // An elevated launch with BattlEye enabled adds two warning messages to the
                // BattlEye view model.
                if (status == RunError.OkElevated && UseBattlEye && BattlEyeViewModel != null)
                {
                    BattlEyeViewModel.Messages.Add(new BattlEyeMessageViewModel()
                                                   {
                                                       Severity = BattlEyeSeverity.Warning
                                                       ,
                                                       DateTime = DateTime.Now
                                                       ,
                                                       Message =
                                                           Strings
                                                               .BEBattlEyeIsElevatedAndUnavailable
                                                   });
                    BattlEyeViewModel.Messages.Add(new BattlEyeMessageViewModel()
                                                   {
                                                       Severity = BattlEyeSeverity.Warning
                                                       ,
                                                       DateTime = DateTime.Now
                                                       ,
                                                       Message =
                                                           Strings
                                                               .BEBattlEyeIsElevatedAndUnavailable2
                                                   });
                }

                try
                {
                    // Statistics failures are only logged, so the shutdown or re-enable handling
                    // below still runs. A null mission name is sent as an empty string.
                    if (_statisticsFacade != null)
                        _statisticsFacade.QueueEvent(new LauncherRunGame(source, platform, UseBattlEye, status, _appSettings.ApplicationSettings.LauncherShutdownMode, context.MissionName ?? ""));
                }
                catch (Exception e)
                {
                    Logger.Warn(e);
                }

                if (status.IsSuccess())
                {
                    // Only Minimize and CloseBefore act here. Any other mode leaves the launcher
                    // window as it is.
                    switch (_appSettings.ApplicationSettings.LauncherShutdownMode)
                    {
                        case LauncherShutdownMode.Minimize:
                            RequestMinimize.Raise(this, EventArgs.Empty);
                            break;
                        case LauncherShutdownMode.CloseBefore:
                            RequestClose.Raise(this, EventArgs.Empty);
                            break;
                    }
                }
                else
                {
                    // On failure the timer is stopped and the button is enabled at once. The
                    // finally block then starts the timer again.
                    _playButtonSlowdownTimer.Stop();
                    UpdatePlayButton(true);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
            finally
            {
                // This runs on every exit after the initial guard, including cancellations, aborts
                // and caught exceptions.
                _playButtonSlowdownTimer.Start();
            }
        }

        /// <summary>
        /// ForceVanilla skips the mod readiness check, the load list update and the bitness
        /// resolution in PlayArmaCore.
        /// </summary>
        private async void PlayArmaVanillaAsync()
        {
            var context = new GameParameterProcessorContext
                          {
                              ParameterProvider = ParametersProvider,
                              ForceVanilla = true,
                          };
            await PlayArmaCore(context, GameLauncherInvocationSource.PlayButtonVanilla).ConfigureAwait(false);
        }

        /// <summary>
        /// Launches with whatever mods the load manager currently holds, after the readiness check
        /// in PlayArmaCore.
        /// </summary>
        public async void PlayArmaWithDefaultMods()
        {
            var context = new GameParameterProcessorContext
                          {
                              ParameterProvider = ParametersProvider,
                              ForceVanilla = false,
                          };
            await PlayArmaCore(context, GameLauncherInvocationSource.PlayButton).ConfigureAwait(false);
        }

        private async Task PlayArmaWithPresetAsync(PlayArmaWithPresetParameter tuple)
        {
            // Preset activation finishes before the launch starts. A null PresetViewModel launches
            // with the current selection unchanged.
            if (tuple.PresetViewModel != null)
                await PresetsViewModel.ActivatePresetAsync(tuple.PresetViewModel);
            var context = new GameParameterProcessorContext
                          {
                              ParameterProvider = ParametersProvider,
                              ForceVanilla = false,
                          };
            await PlayArmaCore(context, GameLauncherInvocationSource.PlayButtonPreset).ConfigureAwait(false);
        }


        /// <summary>
        /// Shows the window without blocking and disables the main window to make it look modal.
        /// The returned task finishes when the window closes, after the main window is restored.
        /// </summary>
        public async Task ShowDialog(Window window, Action afterShow = null)
        {
            var tcs = new TaskCompletionSource<object>();
            _appLocator.Current.MainWindow.IsEnabled = false;
            IsModalOverlayEnabled = true;
            window.Owner = _appLocator.Current.MainWindow;
            window.SizeToContent = SizeToContent.Manual;
            // The width is 100 pixels narrower than the main window, capped at 960. For example,
            // an 800-wide main window gives 700, and a 1200-wide one gives 960.
            window.Width = Math.Min(_appLocator.Current.MainWindow.ActualWidth - 100, 960);
            window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            // Closing the window completes the task awaited below. The result value is ignored.
            window.Closed += (o, args) => tcs.SetResult(false);
            _appLocator.Current.MainWindow.Focusable = false;
            ((ResizeableWindowBase)_appLocator.Current.MainWindow).ForceDisableWindow();
            window.Show();
            if (afterShow != null)
            {
                afterShow();
                window.Focus();
            }

            // Control returns to the caller here, and the main window stays disabled until the
            // dialog closes.
            await tcs.Task;

            // Each state change made before showing the dialog is undone here: enabled, the
            // overlay, focusability and the forced window disable.
            _appLocator.Current.MainWindow.IsEnabled = true;
            IsModalOverlayEnabled = false;
            _appLocator.Current.MainWindow.Focusable = true;
            ((ResizeableWindowBase)_appLocator.Current.MainWindow).ForceEnableWindow();
        }
    }
}
