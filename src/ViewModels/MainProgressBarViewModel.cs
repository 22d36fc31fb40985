/*
 * Picks one progress-bar status for the launcher from the extension list, the Steam client state
 * and the current Steam UGC download, and exposes it with a numeric progress and a coarse summary
 * kind for binding. Update is driven by a one-second dispatcher timer, by property changes on the
 * download status, by extension-list changes once AttachExtensionManager has run, and by
 * InvokeUpdate. Each Update walks an ordered chain of conditions where the first match wins, so
 * the order of the branches sets which state has priority. The chosen status then sets
 * SummaryStatusKind, and any exception is swallowed, with only the first three logged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Launcher.Extensions;
using Launcher.Extensions.Models;
using Launcher.Steam;
using log4net;
using Utils;

namespace Launcher.ViewModels {
    [Serializable]
    internal class MainProgressBarViewModel : SharedResources.Mvvm.ViewModel, IMainProgressBarViewModel {
        /// <summary>
        /// Coarse classification that Update derives from the type of the chosen Status after each
        /// pass.
        /// </summary>
        internal enum StatusKind { None, Busy, Corrupted, Waiting }
        private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();
        private readonly ILauncherViewModel _launcherViewModel;
        private readonly ISteamExtensionStorage _ses;
        private readonly ISteamUgcDownloadStatus _steamUgcDownloadStatus;
        /// <summary>
        /// Stays null until AttachExtensionManager runs, and while it is null Update leaves Status
        /// unchanged past the first-time-init check.
        /// </summary>
        private IExtensionManager _manager;
        /// <summary>
        /// Calls Update every second on the dispatcher of the thread that constructed this view
        /// model.
        /// </summary>
        private readonly System.Windows.Threading.DispatcherTimer _updateTimer;
        private readonly SharedResources.NotifyingProperty<IProgressBarStatus> StatusProperty = SharedResources.N.Create("Status", (IProgressBarStatus) null);
        private readonly SharedResources.NotifyingProperty<double> CurrentProgressProperty = SharedResources.N.Create("CurrentProgress", 0.0);
        private readonly SharedResources.NotifyingProperty<StatusKind> SummaryStatusKindProperty = SharedResources.N.Create("SummaryStatusKind", StatusKind.None);

        public double CurrentProgress {
            get { return GetValue(CurrentProgressProperty); }
            private set { SetValue(CurrentProgressProperty, value); }
        }

        public StatusKind SummaryStatusKind {
            get { return GetValue(SummaryStatusKindProperty); }
            set { SetValue(SummaryStatusKindProperty, value); }
        }

        [UsedImplicitly]
        public IProgressBarStatus Status {
            get { return GetValue(StatusProperty); }
            // CurrentProgress follows the new status only when it moves by more than 0.05, so
            // 40.00 to 40.03 keeps 40.00 while 40.00 to 40.10 updates it. A null status leaves the
            // progress as it was.
            private set {
                var oldValue = GetValue(StatusProperty);

                if (value != null && Math.Abs(value.Progress - CurrentProgress) > 0.05) {
                    CurrentProgress = value.Progress;
                }
                SetValue(StatusProperty, value, true);
            }
        }

        /// <summary>
        /// Counts exceptions caught in Update so that only the first three are logged.
        /// </summary>
        private uint _counter;

        public MainProgressBarViewModel(
            [NotNull] ILauncherViewModel launcherViewModel,
            [NotNull] ISteamExtensionStorage ses,
            [NotNull] ISteamUgcDownloadStatus steamUgcDownloadStatus
            ) {
            if (launcherViewModel == null) {
                throw new ArgumentNullException("launcherViewModel");
            }
            if (ses == null) {
                throw new ArgumentNullException("ses");
            }
            if (steamUgcDownloadStatus == null) {
                throw new ArgumentNullException("steamUgcDownloadStatus");
            }
            _launcherViewModel = launcherViewModel;
            _ses = ses;
            _steamUgcDownloadStatus = steamUgcDownloadStatus;
            // Any change reported by the download status triggers an immediate Update instead of
            // waiting for the timer tick.
            _steamUgcDownloadStatus.PropertyChanged += (sender, args) => { Update(); };

            _updateTimer = new System.Windows.Threading.DispatcherTimer(TimeSpan.FromSeconds(1),
                System.Windows.Threading.DispatcherPriority.Loaded,
                (sender, args) => Update(),
                System.Windows.Threading.Dispatcher.CurrentDispatcher);
            _updateTimer.Start();
        }
        
        /// <summary>
        /// Reads the manager at call time. Each call adds another handler, so after two calls every
        /// list change runs Update twice.
        /// </summary>
        public void AttachExtensionManager() {
            _manager = _launcherViewModel.ExtensionManager;
            _manager.ExtensionsListChanged += (sender, args) => { Update(); };
        }

        public void InvokeUpdate() {
            Update();
        }

        private void Update() {
            // During first-time init only the loading text is shown, and SummaryStatusKind is left
            // untouched.
            if (_launcherViewModel.FirstTimeInitInProgress) {
                Status = new StringModStatus(string.Format(Strings.PBLoadingData));
                return;
            }

            try {
                if (_launcherViewModel.FirstTimeInitInProgress) {
                    Status = new StringModStatus(string.Format(Strings.PBLoadingData));
                    return;
                }
                // Gates the three branches below that wait for Steam to download or install mods.
                var isSteamReady = _launcherViewModel.IsSteamInitialized &&
                    _launcherViewModel.IsSteamOnline;

                if (_manager == null) {
                    return;
                }
                if (_manager.ObservableExtensions == null) {
                    // Thrown here, caught at the end of Update and logged at most three times.
                    throw new InvalidOperationException("_manager.ObservableExtensions is null");
                }

                // Takes one array snapshot so that every query below works on the same list.
                var allMods = _manager.ObservableExtensions.ToSyncArray();


                // Installed mods that are corrupted and were updated, which makes this set a
                // subset of corruptedMods.
                var brokenMods = allMods
                   .Where(t => t.WasUpdated && t.IsCorrupted() && t.IsInstalled)
                   .ToHashSet();

                var corruptedMods = allMods
                   .Where(t => t.IsCorrupted() && t.IsInstalled)
                   .ToHashSet();
                var modsToDownload = allMods.Where(t => !t.IsInstalled).ToHashSet();

                // Deferred query that is evaluated only if the chain reaches the auto-included
                // branch.
                var autoincludedMods = allMods
                                          .Where(
                                              t =>
                                              t.TransientLabels
                                               .OfType<AutoIncludedLabel>()
                                               .Any());
                // The update list is built only when a branch first reads Value, and later reads
                // reuse the same list.
                var modsToUpdateLazy = new Lazy<IList<ExtensionInfo>>(() => allMods
                                                            .Where(
                                                                ext =>
                                                                    ext.IsQueuedForProcessing ||
                                                                    ext.IsUpdateAvailable)
                                                            .ToList());

                // Until storage has preloaded, the loading text takes priority over every other
                // state.
                if (!_ses.IsPreloaded) {
                    Status = new StringModStatus(string.Format(Strings.PBLoadingData));
                } else if (_steamUgcDownloadStatus != null
                   && _steamUgcDownloadStatus.IsDownloading
                   && _steamUgcDownloadStatus.DownloadedBytes > 0
                   && _steamUgcDownloadStatus.DownloadedBytes !=
                   _steamUgcDownloadStatus.TotalBytes) {
                    // The inner test adds TotalBytes > 0. A download with DownloadedBytes > 0 but
                    // TotalBytes 0 falls to the generic updating text below.
                    if (_steamUgcDownloadStatus.TotalBytes > 0 &&
                        _steamUgcDownloadStatus.DownloadedBytes > 0 &&
                        _steamUgcDownloadStatus.DownloadedBytes !=
                        _steamUgcDownloadStatus.TotalBytes) {
                        var totalMb = UnitConverter.Bytes.BytesToMegabytes(
                            _steamUgcDownloadStatus.TotalBytes
                        );

                        var doneMb = UnitConverter.Bytes.BytesToMegabytes(
                            _steamUgcDownloadStatus.DownloadedBytes
                        );

                        // Percentage in megabytes, so 50 MB done of 200 MB gives 25.
                        var progress = doneMb / totalMb * 100;
                        Status = new ModDownloadingStatus(doneMb,
                            totalMb,
                            progress,
                            _steamUgcDownloadStatus.DisplayName,
                            string.Format(Strings.PBUpdatingName,
                            _steamUgcDownloadStatus.DisplayName,
                            progress,
                            doneMb,
                            totalMb));
                    } else if (_steamUgcDownloadStatus.DownloadedBytes > 0) {
                        Status = new ModsUpdatingStatus(string.Format(Strings.PBUpdating));
                    }
                } else if (allMods.Any(ext => ext.IsBusy)) {
                    // Among busy mods, one synchronizing mod is named, several give the generic
                    // syncing text, and none gives the working text.
                    var syncMods = allMods.Where(t => t.CommandTokens.Contains(CommandTokens.Synchronizing)).ToList();
                    if (syncMods.Count() == 1) {
                        Status = new ModSyncingStatus(string.Format(Strings.PBSyncing) + " " + syncMods[0].DisplayName);
                    } else if (syncMods.Count() > 1) {
                        Status = new ModSyncingStatus(string.Format(Strings.PBSyncing));
                    } else {
                        Status = new ModWorkingStatus(string.Format(Strings.PBWorking));
                    }
                } else if (
                    isSteamReady &&
                    modsToUpdateLazy.Value.Any()) {
                    var steamExts = modsToUpdateLazy.Value.Where(t => t.StorageInfo is SteamStorageInfo);
                    // True when none of the Steam-stored entries is UGC content, and also true
                    // when there are no Steam-stored entries, because All on an empty sequence is
                    // true.
                    var isAllUgc = steamExts
                        .Where(ext => ext.IsQueuedForProcessing || ext.IsUpdateAvailable)
                        .All(ext => !((SteamStorageInfo)ext.StorageInfo).IsUgcContent);
                    if (isAllUgc) {
                        Status = new PBWaitingForSteamToDownloadUpdateModsNoUgcStatus(Strings.PBWaitingForSteamToDownloadMods);
                    } else {
                        Status = new PBWaitingForSteamToDownloadUpdateModsStatus(Strings.PBWaitingForSteamToDownloadMods);
                    }
                } else if (
                    isSteamReady &&
                    modsToDownload.Any()) {
                    // Reached only when nothing is waiting for an update but some mods are not
                    // installed.
                    Status = new PBWaitingForSteamToDownloadInstallModsStatus(Strings.PBWaitingForSteamToDownloadMods_Listed);
                } else if (
                    isSteamReady &&
                    brokenMods.Any() &&
                    brokenMods.SetEquals(corruptedMods)
                    ) {
                    // Shown here only when every corrupted installed mod was also updated. With
                    // broken {A} and corrupted {A, B} the sets differ, and A's WasUpdated selects
                    // ModsUpdatedStatus below.
                    Status = new ModsCorruptedStatus();
                } else if (
                    allMods.Any(ext => ext.WasUpdated)
                    ) {
                    Status = new ModsUpdatedStatus();
                } else if (
                    corruptedMods.Any()
                    ) {
                    // Corrupted mods still surface here when the Steam-ready corrupted branch
                    // above did not match.
                    Status = new ModsCorruptedStatus();
                } else if (autoincludedMods.Any()) {
                    Status = new ModsAutoincludedStatus();
                }else if (!_ses.IsRunning) {
                    // Shown while the storage is not yet running, before the Steam client state is
                    // checked.
                    Status = new StringModStatus(string.Format(Strings.PBCheckingForUpdates));
                } else if (!_launcherViewModel.IsSteamInitialized
                    || !_launcherViewModel.IsSteamRunning) {
                    // Steam being offline is checked only after Steam is known to be initialized
                    // and running.
                    Status = new SteamNotRunningStatus(Strings.PBSteamClientIsNotRunning);
                } else if (_launcherViewModel.IsSteamRunning && !_launcherViewModel.IsSteamOnline) {
                    Status = new SteamOfflineStatus(Strings.PBSteamClientIsOffline);
                } else if (allMods.Any()) {
                    // Steam is online with nothing pending, so the text depends only on whether
                    // any mods exist.
                    Status = new SteamIsOnlineModsUpToDateStatus(Strings.PBModsAreUpToDate);
                } else {
                    Status = new SteamIsOnlineReadyToPlay(Strings.PBReadyToPlaySteamIsOnline);
                }

                // The summary is derived from the status type, and any status not of these types
                // maps to None.
                if (Status is ModsCorruptedStatus) {
                    SummaryStatusKind = StatusKind.Corrupted;
                } else if (Status is ModsUpdatingStatus
                    || Status is ModWorkingStatus) {
                    SummaryStatusKind = StatusKind.Busy;
                } else {
                    SummaryStatusKind = StatusKind.None;
                }

            } catch (Exception ex) {
                // The post-increment logs the exceptions seen while the counter is 0, 1 and 2, and
                // later ones are dropped silently.
                if (_counter++ < 3) {
                    Logger.Error(ex);
                }
            }
        }
    }
}
