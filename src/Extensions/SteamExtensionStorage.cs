/*
 * Keeps the launcher's list of Steam Workshop extensions in step with the user's subscriptions. It
 * polls the subscribed item ids, fetches their details, and hands the result to a list processor
 * and an updater, which add or remove entries through the nested operations adapter. Finished
 * downloads from the UGC manager go onto a task queue and through InnerSyncHelper, which moves
 * directories, detects and copies file changes with a legacy or in-situ strategy, then rechecks
 * integrity, hashes and signatures and raises events. RunAsync expects a prior preload: it waits
 * briefly for a first refresh, resubscribes legacy items whose upgrade failed, runs a preventive
 * sync over every known UGC item, and only then starts the download and sync queues. The extension
 * collection, the auto-load set and the refresh flags are touched from timer, pool and dispatcher
 * threads, and the nested serializer saves the collection to a string and restores it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using Launcher.Extensions.Models;
using Launcher.Steam;
using Launcher.Steam.Messages;
using SteamLayerWrap;
using Utils;
using Utils.GameData;
using Utils.IO;
using Utils.Mapper;
using Utils.Messaging;
using Utils.Threading;
using Utils.Threading.Tasks;
using Clock = System.Diagnostics.Stopwatch;

// ReSharper disable PossibleInvalidOperationException
namespace Launcher.Extensions
{
    /// <summary>
    /// Owns the observable collection of Steam-sourced extensions and coordinates refresh, download
    /// completion, synchronization, repair and removal over it. It also implements
    /// IAsyncPreloadable, so its persisted state can be restored before RunAsync.
    /// </summary>
    internal class SteamExtensionStorage : ISteamExtensionStorage, IExtensionStorage, IAsyncPreloadable, IDisposable
    {
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger("SteamExtensionStorage");
        /// <summary>
        /// Extensions added through the operations adapter land here as well as in the main
        /// collection. DeleteAddon removes them. SaveData persists them as identifier strings, and
        /// PreloadData rebuilds the set from those strings.
        /// </summary>
        private readonly SynchronizedCollection<ExtensionInfo> _autoLoadAfterDownload = new SynchronizedCollection<ExtensionInfo>();
        private readonly BisignRegistry _bisignRegistry;

        private readonly AsyncLock _contentListAsyncLock = new AsyncLock();
        /// <summary>
        /// Manual-reset signal that is set only at the very end of a refresh pass that ran to
        /// completion. RunAsync waits on it, and legacy-item detection resets it before
        /// resubscribing, so it stays unset until the next completed pass.
        /// </summary>
        private readonly EventWaitHandle _contentListChangeEventWaitHandle = new ManualResetEvent(false);
        private readonly IExtensionListUpdater _extensionListUpdater;
        private readonly IFileSystemServicesContainer _fileSystemServices;
        private readonly InnerSyncHelper _innerSyncHelper;
        private readonly ILoadedExtensionsManager _loadManager;
        private readonly IMediator _mediator;
        /// <summary>
        /// Never reassigned, so RaiseExtensionListChanged always raises its event.
        /// </summary>
        private readonly bool _isUpdateEnabled = true;
        private readonly IModPropertyUpdater _modPropertyUpdater;
        /// <summary>
        /// The one authoritative list of Steam extensions. Readers outside the class get a snapshot
        /// through Extensions rather than the live collection.
        /// </summary>
        private readonly ObservableExtensionsCollection _observableExtensionsFromSteam = new ObservableExtensionsCollection();
        private readonly PboRegistry _pboRegistry;
        private readonly SteamExtensionStorageSerializer _sesSerializer;
        private readonly SteamExtensionStorageSettings _settings;
        private readonly ISteamDownloadManager _steamDownloadManager;
        private readonly ILauncherSteamFacade _steamFacade;
        private readonly ISteamUgcDownloadManager _steamUgcManager;
        private readonly ISubscribeContentListProcessor _subscribeContentListProcessor;
        private readonly IThumbnailProcessorForSes _thumbnailProcessor;
        /// <summary>
        /// Sync jobs from finished downloads are enqueued here, keyed by their extension so
        /// FindInQueue can detect them. The queue is started only at the end of RunAsync, and
        /// anything enqueued before that is cancelled first.
        /// </summary>
        private readonly TaskQueue _syncTaskQueue = new TaskQueue();
        /// <summary>
        /// Raises NoActivitity, which is handled by trying to force one queued download. It is
        /// started from a dispatcher timer one second after Steam initializes, and stopped in
        /// Dispose.
        /// </summary>
        private readonly SteamDownloadWatchDog _watchDog;
        private readonly ModSignatureCalculator _modSignatureCalculator;

        /// <summary>
        /// Replaceable through the ModIntegrityChecker property, which rejects null, so
        /// CheckExtensionIntegrity always has a checker.
        /// </summary>
        private IModIntegrityChecker _modIntegrityChecker = new ModIntegrityChecker();
        /// <summary>
        /// Set only by Shutdown. The refresh pass reads it between its steps and returns early when
        /// it is true; volatile keeps that read current across threads.
        /// </summary>
        private volatile bool _isShuttingDown;
        private global::System.Windows.Threading.DispatcherTimer _delayedTimer;
        private readonly AsyncLock _refreshAsyncLock = new AsyncLock();
        private System.Timers.Timer _refreshTimer;
        /// <summary>
        /// Id set handled by the last refresh pass that completed. It is null until then, so the
        /// first pass always fetches details even when the list is empty.
        /// </summary>
        private ISet<ulong> _subscribedItemsIds;
        /// <summary>
        /// Checked once before the pass is scheduled and again under the refresh lock, so
        /// overlapping timer ticks collapse into a single pass.
        /// </summary>
        private bool _isRefreshing = false;
        private bool _isFirstTime = true;

        /// <summary>
        /// Checks five of the services for null, subscribes to facade, download-manager and UGC
        /// events, and registers with the mediator. It then builds the helpers that hold a
        /// reference back to this instance.
        /// </summary>
        public SteamExtensionStorage(
            [NotNull] ILauncherSteamFacade steamFacade,
            [NotNull] ISteamDownloadManager steamDownloadManager,
            [NotNull] ISteamUgcDownloadManager steamUgcManager,
            [NotNull] IFileSystemServicesContainer fileSystemServices,
            [NotNull] SteamExtensionStorageSettings settings,
            [NotNull] IMediator mediator,
            PboRegistry pboRegistry,
            BisignRegistry bisignRegistry,
            [NotNull] ILoadedExtensionsManager loadManager
            )
        {
            if (steamFacade == null) throw new ArgumentNullException("steamFacade");
            if (steamDownloadManager == null) throw new ArgumentNullException("steamDownloadManager");
            if (steamUgcManager == null) throw new ArgumentNullException("steamUgcManager");
            if (mediator == null) throw new ArgumentNullException("mediator");
            if (loadManager == null) throw new ArgumentNullException("loadManager");

            _steamFacade = steamFacade;
            _steamFacade.SteamInitialized += SteamFacadeOnSteamInitialized;

            _steamDownloadManager = steamDownloadManager;
            _steamDownloadManager.BackgroundDownloadCompleted += SteamDownloadManagerOnBackgroundDownloadCompleted;
            // Gives the download manager a back reference to this storage.
            _steamDownloadManager.ExtensionStorage = this;

            _steamUgcManager = steamUgcManager;
            _steamUgcManager.UgcDownloadProgressChanged += SteamUgcManagerOnUgcDownloadProgressChanged;
            _steamUgcManager.UgcDownloadComplete += SteamDownloadManagerOnUgcDownloadComplete;

            _fileSystemServices = fileSystemServices;
            _settings = settings;
            _mediator = mediator;
            _pboRegistry = pboRegistry;
            _bisignRegistry = bisignRegistry;
            _loadManager = loadManager;
            // Built once from the two registries and exposed through ModSignatureCalculator; the
            // preventive sync uses it for its signature stage.
            _modSignatureCalculator = new ModSignatureCalculator(_pboRegistry, _bisignRegistry);

            HookToFacade();
            _sesSerializer = new SteamExtensionStorageSerializer(this);
            // The processor and the updater each get their own adapter over this instance. That
            // adapter is their only way to add, remove or find entries in the private collection.
            _subscribeContentListProcessor = new SubscribeContentListProcessor(new ReExtensionListUpdateOperations(this), _loadManager);
            _extensionListUpdater = new ExtensionListUpdater(new ReExtensionListUpdateOperations(this), _steamFacade, _steamUgcManager, loadManager);
            // The updater can ask for a directory rename; the handler moves the folder unless a
            // sync for that extension is already queued.
            _extensionListUpdater.RequestModRename += ExtensionListUpdaterOnRequestModRename;
            _thumbnailProcessor = new ThumbnailProcessor();
            _modPropertyUpdater = new ModPropertyUpdater();
            _innerSyncHelper = new InnerSyncHelper(this, _modPropertyUpdater);

            _watchDog = new SteamDownloadWatchDog(_steamUgcManager);
            _watchDog.NoActivitity += NoActivitity;
        }

        /// <summary>
        /// Runs only the field initializers; every injected service and helper stays null.
        /// </summary>
        protected SteamExtensionStorage()
        {
        }

        public event EventHandler<ModSynchronizedArgs> ModSynchronized;

        public event EventHandler<ModSynchronizedArgs> ModInstalled;

        public event EventHandler<SteamFailedUpgradeEventArgs> SteamLegacyItemsUpgradeFailed;

        public event EventHandler ExtensionListChanged;

        public event EventHandler Started;

        public event EventHandler<RepairEventArgs> RepairComplete;

        public IModIntegrityChecker ModIntegrityChecker
        {
            get { return _modIntegrityChecker; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                _modIntegrityChecker = value;
            }
        }

        /// <summary>
        /// Settable holder for the owning extension manager; nothing in this class reads it.
        /// </summary>
        public virtual IExtensionManager Owner { get; set; }

        /// <summary>
        /// Write-only from outside. Each refresh pass reads it and passes it to the list processor
        /// and updater.
        /// </summary>
        public virtual bool IsArmaRunning { private get; set; }

        /// <summary>
        /// Returns a synchronized array copy, so callers can enumerate it while refreshes add or
        /// remove entries.
        /// </summary>
        public virtual IEnumerable<ExtensionInfo> Extensions
        {
            get { return _observableExtensionsFromSteam.ToSyncArray(); }
        }

        public virtual bool CanRepairExtension
        {
            get { return true; }
        }

        public virtual bool CanRemoveExtension
        {
            get { return true; }
        }

        /// <summary>
        /// Set together with Status by PreloadData, including when the settings string is empty.
        /// </summary>
        public bool IsPreloaded { get; private set; }

        /// <summary>
        /// Becomes true only after RunAsync has started both queues and just before Started is
        /// raised.
        /// </summary>
        public bool IsRunning { get; private set; }

        public SesStatus Status { get; private set; }

        public ModSignatureCalculator ModSignatureCalculator
        {
            get { return _modSignatureCalculator; }
        }

        /// <summary>
        /// Async void event handler, so an exception thrown after the first await is not observed
        /// by the raiser. If a sync for the extension is already queued, nothing is done, because
        /// SynchronizeModAsync moves non-UGC directories itself. After the move, integrity is
        /// rechecked and the size recomputed, with an unknown size stored as 0.
        /// </summary>
        private async void ExtensionListUpdaterOnRequestModRename(object sender, ExtensionEventArgs e)
        {
            if (e.Extension != null)
            {
                Logger.InfoFormat("Renaming extension directory: pid = {0}, name = {1}, directory = {2}", e.Extension.Identifier, e.Extension.DisplayName, e.Extension.FileSystemObject);
                if (_syncTaskQueue.FindInQueue(e.Extension))
                {
                    return;
                }

                // Only installed items are moved, and only when their storage is not UGC content;
                // storage info of any other type also passes this test.
                if (e.Extension.IsInstalled && !(e.Extension.StorageInfo is SteamStorageInfo && ((SteamStorageInfo)e.Extension.StorageInfo).IsUgcContent))
                {
                    await _innerSyncHelper.MoveExtensionDirectoryAsync(e.Extension);
                    CheckExtensionIntegrity(e.Extension);
                    e.Extension.FileSystemSpaceRequired = FileSystemUtils.GetFileSystemObjectSize(e.Extension.FileSystemObject) ?? 0;
                }
            }
        }

        private void NoActivitity(object sender, EventArgs eventArgs)
        {
            // Watchdog inactivity is answered by forcing at most one queued download.
            ForceDownloadQueuedMods();
        }

        /// <summary>
        /// Stops the watchdog and unregisters the mediator handler; the event subscriptions made in
        /// the constructor stay in place.
        /// </summary>
        public void Dispose()
        {
            if (_watchDog != null)
            {
                _watchDog.Stop();
            }

            if (_mediator != null)
            {
                _mediator.Unregister<AddonListChangedMessage>(this, SteamFacadeOnContentListChanged);
            }
        }

        /// <summary>
        /// Call once, after preloading. The order matters: UGC Init needs a content list, legacy
        /// detection reads the UGC item list, the preventive sync must finish before queued syncs
        /// are dropped, and the sync queue starts last.
        /// </summary>
        public async Task RunAsync()
        {
            // Gives the UGC manager its storage reference before anything else, because Init may
            // run later on a background task.
            _steamUgcManager.SetExtensionStorage(this);

            Logger.Info("Wait for content list changed...");
            // Waits at most one second for a completed refresh pass. False means the signal was
            // not set within that time.
            var contentListChanged = await _contentListChangeEventWaitHandle.ToTask(TimeSpan.FromSeconds(1));
            if (!contentListChanged)
            {
                Logger.Info("Waiting for content list changed timeouted.");
            }
            else
            {
                Logger.Info("Init Steam UGC Manager...");
                _steamUgcManager.Init(this);
                Logger.Info("Detecting unconverted Steam items...");
                // Only reached when a content list arrived in time, because it compares extensions
                // against the UGC item list filled by Init.
                await DetectedWronglyConvertedItemsAsync();
            }

            Logger.Info("Preventive sync...");

            // Brings every UGC item that reports an install directory in line with its files
            // before any queued work runs.
            await PreventivelySynchronizeAllModsAsync();
            // The queue has not started yet, so this drops syncs enqueued by download-complete
            // events while the preventive sync was running over the installed items.
            _syncTaskQueue.CancelAll();
            ForceDownloadQueuedMods();
            if (!contentListChanged)
            {
                // Fire-and-forget: when the first refresh missed the one-second window, Init runs
                // whenever the signal is eventually set, which may be never.
                Task.Run(
                    async () =>
                    {
                        if (await _contentListChangeEventWaitHandle.ToTask(Timeout.InfiniteTimeSpan))
                        {
                            Logger.Info("(Postponed) Init Steam UGC Manager...");
                            _steamUgcManager.Init(this);
                        }
                    }).Forget();
            }

            Logger.Info("Spinning queues...");
            // Spins the download manager and queues any missing thumbnails before the sync queue
            // starts.
            PushDownloadQueue();
            // From here on, download-complete handlers' jobs actually execute.
            _syncTaskQueue.Start();
            IsRunning = true;
            Started.Raise(this, EventArgs.Empty);
        }


        /// <summary>
        /// Unlike the adapter's removal, this unsubscribes on Steam too, and it throws
        /// InvalidOperationException when Steam is offline.
        /// </summary>
        public void RemoveExtension(ExtensionInfo extension)
        {
            RemoveAddonCore(extension, true);
        }

        /// <summary>
        /// The identifier cast throws InvalidCastException for a non-Steam identifier. When
        /// ForceDownload accepts the request, completion arrives later through the UGC
        /// download-complete handler and the sync queue. Otherwise the mod is resynced in place
        /// from the install directory. RepairComplete is raised only in the two fallback branches,
        /// and not when the UGC manager knows nothing about the item.
        /// </summary>
        public async void RepairExtension(ExtensionInfo extension)
        {
            var publishId = ((SteamAddonIdentifier)extension.Identifier).PublishId;

            if (!_steamUgcManager.ForceDownload(publishId, DownloadPriority.High))
            {
                var ugcItemStatus = _steamUgcManager.GetStatusForExtension(extension);
                if (ugcItemStatus != null)
                {
                    // A known item without a usable install directory still reports
                    // RepairComplete, without any file work.
                    if (ugcItemStatus.IsInstalled && !string.IsNullOrWhiteSpace(ugcItemStatus.InstallDir))
                    {
                        var isSynchronized = await _innerSyncHelper.SynchronizeModAsync(extension, ugcItemStatus.InstallDir);
                        CheckExtensionIntegrity(extension);
                        RepairComplete.Raise(this, new RepairEventArgs(extension));
                        if (isSynchronized)
                        {
                            ModSynchronized.Raise(this, new ModSynchronizedArgs(extension));
                        }
                    }
                    else
                    {
                        RepairComplete.Raise(this, new RepairEventArgs(extension));
                    }
                }
                else
                {
                    CheckExtensionIntegrity(extension);
                }
            }
        }

        /// <summary>
        /// Called on Steam initialization and on every ten-second timer tick. Any early return
        /// inside the lambda also skips the collection and the signal at its end. Only a pass that
        /// runs through to the final assignment sets the content-list signal, which is what
        /// RunAsync waits for.
        /// </summary>
        public async void RequestExtensionListUpdate()
        {
            // A cheap check outside the lock avoids scheduling pool work when a pass is running or
            // Steam is unavailable.
            if (_isRefreshing || !_steamFacade.IsSteamInitialized || !_steamFacade.IsOnline)
            {
                return;
            }
            await Task.Run(
                async () =>
                {
                    // Serializes passes. The flag is rechecked inside because two ticks can both
                    // pass the outer check before either sets it.
                    using (await _refreshAsyncLock.LockAsync().ConfigureAwait(false))
                    {
                        try
                        {
                            if (_isShuttingDown) return;
                            if (_isRefreshing) return;
                            _isRefreshing = true;
                            if (_steamFacade.IsSteamInitialized && _steamFacade.IsOnline)
                            {
                                var w = _steamFacade.GetSubscribedItems();
                                // A null subscription list ends the pass without recording ids, so
                                // the next tick tries again.
                                if (w == null) return;
                                var newItemIds = w.ToHashSet();
                                // Set comparison ignores order: previous {1,2} and new {2,1} are
                                // equal, so no detail request is made and the pass goes straight
                                // to refreshing item states.
                                if (_subscribedItemsIds == null || !_subscribedItemsIds.SetEquals(newItemIds))
                                {
                                    var items = new HashSet<SteamFileInfo>();
                                    // With no subscriptions, items stays empty and the processor
                                    // is still called with an empty list.
                                    if (newItemIds.Any())
                                    {
                                        Logger.InfoFormat("NMI: Refreshing details: {0}", string.Join(", ", newItemIds));
                                        var r = _steamFacade.RequestUgcDetailAsync(newItemIds.ToArray(), UgcDetailRequestFlags.Metadata | UgcDetailRequestFlags.Children | UgcDetailRequestFlags.KeyValueTags);

                                        var reply = await r.ConfigureAwait(false);
                                        // takeIt becomes true if any returned item carries tags.
                                        // If none does, the pass ends without recording the new
                                        // ids, so the next tick retries. Only items tagged "Mod"
                                        // in any letter case are kept: tags {"mod","Terrain"} are
                                        // kept, while {"Scenario"} sets takeIt but is dropped.
                                        var takeIt = false;
                                        foreach (var item in reply.List)
                                        {
                                            if (_isShuttingDown) return;
                                            if (item.Tags != null && item.Tags.Count > 0)
                                            {
                                                takeIt = true;
                                                if (item.Tags.Any(t => string.Equals(t, "Mod", StringComparison.InvariantCultureIgnoreCase)))
                                                {
                                                    items.Add(item);
                                                }
                                            }
                                        }

                                        if (!takeIt) return;
                                    }

                                    if (_isShuttingDown) return;

                                    Logger.InfoFormat("NMI: Processing list");
                                    // Passes the current IsArmaRunning value so the processor and
                                    // updater can take a running game into account.
                                    var hasChanges = await ProcessContentListAsync(items, IsArmaRunning).ConfigureAwait(false);
                                    if (hasChanges)
                                    {
                                        // Only a changed list queues thumbnails and raises the
                                        // list-changed event.
                                        PushDownloadQueue();
                                        RaiseExtensionListChanged();
                                    }
                                }

                                if (_isShuttingDown) return;
                                if (_steamFacade.IsSteamInitialized)
                                {
                                    Logger.InfoFormat("NMI: Updating items states");
                                    // Runs even when the id set did not change. A failure on one
                                    // id is logged, and the loop goes on to the rest.
                                    foreach (var id in Extensions.PublishIds())
                                    {
                                        if (_isShuttingDown) return;
                                        try
                                        {
                                            if (_steamFacade.IsSteamInitialized)
                                            {
                                                _steamUgcManager.ForceRefreshItemState(id);
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            Logger.Error(ex);
                                        }
                                    }
                                }

                                Logger.InfoFormat("NMI: Done");
                                // Recorded only at the end of the pass, so an aborted pass is
                                // redone on the next tick.
                                _subscribedItemsIds = newItemIds;
                            }
                        }
                        finally
                        {
                            Logger.InfoFormat("NMI: Finally");
                            // Cleared on every exit from the try, including the early returns.
                            _isRefreshing = false;
                        }
                    }

                    // Forces a full generation-2 collection after a completed pass, outside the
                    // lock.
                    GC.Collect(2);
                    _contentListChangeEventWaitHandle.Set();
                }).ConfigureAwait(true);
        }

        /// <summary>
        /// The checker both returns the result and marks the extension with it; PostSyncAsync uses
        /// the result to decide on ModInstalled.
        /// </summary>
        public IModIntegrityCheckerResult CheckExtensionIntegrity(ExtensionInfo extension)
        {
            return ModIntegrityChecker.CheckAndMark(extension);
        }
        /// <summary>
        /// Entries that are not in the collection are ignored silently. The Deleting token is added
        /// before the flags are cleared and removed only after the files are deleted, with the
        /// list-changed event raised last. When unsubscribing, the offline check comes before any
        /// state change, so a failed removal leaves the extension untouched.
        /// </summary>
        private void RemoveAddonCore([NotNull] ExtensionInfo extension, bool unsubscribe)
        {
            if (extension == null)
            {
                throw new ArgumentNullException("extension");
            }

            if (!_observableExtensionsFromSteam.Contains(extension))
            {
                return;
            }

            if (unsubscribe && !_steamFacade.GetSteamIsOnline())
            {
                throw new InvalidOperationException("Unable to remove addon. Steam is offline.", new SteamIsOfflineException());
            }

            extension.AddToken(CommandTokens.Deleting);
            extension.IsInstalled = false;
            extension.IsQueuedForProcessing = false;

            // The direct cast throws for storage info of another type. Null storage info skips
            // cancelling the downloads.
            var ssi = (SteamStorageInfo)extension.StorageInfo;
            if (unsubscribe)
            {
                if (!_steamFacade.GetSteamIsOnline())
                {
                    throw new InvalidOperationException("Unable to remove addon. Steam is offline.", new SteamIsOfflineException());
                }

                _steamFacade.UnsubscribeById(ssi.PublishedId);
            }

            if (ssi != null)
            {
                // Cancels both the content and the preview downloads so that neither can
                // repopulate files after deletion.
                _steamDownloadManager.CancelDownload(ssi.FileHandle);
                _steamDownloadManager.CancelDownload(ssi.PreviewImageFileHandle);
            }

            _observableExtensionsFromSteam.Remove(extension);
            DeleteAddon(extension);
            extension.RemoveToken(CommandTokens.Deleting);
            RaiseExtensionListChanged();
        }

        /// <summary>
        /// Does nothing while any item is downloading or when none is queued. Otherwise it forces
        /// exactly one item at high priority: first a queued item that is not installed, then a
        /// queued installed one, considering only items that belong to a known extension. Example:
        /// if queue A is queued and installed and B is queued and not installed, and both are
        /// known, B is forced. Errors are logged and never thrown.
        /// </summary>
        private void ForceDownloadQueuedMods()
        {
            try
            {
                var queue = _steamUgcManager.UgcItemsList.ToList();
                var isAnyQueued = queue.Any(t => t.IsQueued);
                var isAnyActive = queue.Any(t => t.IsBeingDownloaded);
                if (isAnyActive || !isAnyQueued)
                {
                    return;
                }

                // Publish ids of every known extension with a Steam identifier.
                var autoloadIds = Extensions.Select(t => t.Identifier)
                    .OfType<SteamAddonIdentifier>()
                    .Select(t => t.PublishId)
                    .ToArray();
                foreach (var item in queue.Where(t => t.IsQueued && !t.IsInstalled))
                {
                    if (autoloadIds.Contains(item.PublishedId))
                    {
                        _steamUgcManager.ForceDownload(item.PublishedId, DownloadPriority.High);
                        return;
                    }
                }

                foreach (var item in queue.Where(t => t.IsQueued && t.IsInstalled))
                {
                    if (autoloadIds.Contains(item.PublishedId))
                    {
                        _steamUgcManager.ForceDownload(item.PublishedId, DownloadPriority.High);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Finds extensions whose legacy-to-UGC upgrade failed, resubscribes each one, waits for
        /// the subscribe or failure replies, then checks again after two seconds.
        /// SteamLegacyItemsUpgradeFailed is raised with any that are still failing.
        /// </summary>
        private async Task DetectedWronglyConvertedItemsAsync()
        {
            var allExtensions = _observableExtensionsFromSteam.ToList();
            var corruptedExtensions = allExtensions.Where(HasLegacyUpgradeFailed).ToList();
            // Pending ids and the wake-up event are shared with the two mediator handlers. Each
            // reply removes its id and wakes the waiting loop.
            var onFailureContext = new
            {
                ids = new SynchronizedCollection<ulong>(),
                subscribtionsDoneWaitHandle = new AutoResetEvent(false)
            };
            Action<WorkshopItemSubscribedMessage> subscribed = m =>
            {
                var args = m.Args;
                onFailureContext.ids.Remove(args.PublishedId);
                onFailureContext.subscribtionsDoneWaitHandle.Set();
            };
            Action<WorkshopItemSubscriptionFailedMessage> failed = m =>
            {
                onFailureContext.ids.Remove(m.Args.PublishedId);
                onFailureContext.subscribtionsDoneWaitHandle.Set();
            };
            // Registered before any Subscribe call so that replies arriving immediately are not
            // missed.
            _mediator.Register(this, subscribed);
            _mediator.Register(this, failed);
            if (corruptedExtensions.Any())
            {
                Logger.Info("[Legacy items corruption in the UGC content] mods found corrupted");
                foreach (var extensionInfo in corruptedExtensions)
                {
                    var pid = ((SteamAddonIdentifier)extensionInfo.Identifier).PublishId;
                    onFailureContext.ids.Add(pid);
                    Logger.InfoFormat("Corrupted: {0} - {1}", extensionInfo.Identifier, extensionInfo.DisplayName);
                }

                _contentListChangeEventWaitHandle.Reset();
                foreach (var pid in onFailureContext.ids)
                {
                    _steamFacade.Subscribe(pid);
                }

                // Each wait lasts at most half a second, or less if a reply wakes it. The cooldown
                // counts consecutive rounds in which the pending count did not change, and any
                // change resets it. Example: three ids and no replies give 21 unchanged rounds,
                // about 10.5 seconds, before the loop breaks.
                var iteration = onFailureContext.ids.Count;
                var noChangeCooldown = 0;
                while (onFailureContext.ids.Any())
                {
                    Logger.DebugFormat("[Legacy items corruption in the UGC content] waiting for {0}", string.Join(",", onFailureContext.ids));
                    await onFailureContext.subscribtionsDoneWaitHandle.ToTask(TimeSpan.FromSeconds(.5));
                    if (iteration == onFailureContext.ids.Count)
                    {
                        noChangeCooldown++;
                    }
                    else if (noChangeCooldown > 0)
                    {
                        noChangeCooldown = 0;
                    }

                    iteration = onFailureContext.ids.Count;
                    if (noChangeCooldown > 20)
                    {
                        Logger.DebugFormat("[Legacy items corruption in the UGC content] stalled, breaking ({0}", string.Join("; ", onFailureContext.ids));
                        break;
                    }
                }
                _mediator.Unregister<WorkshopItemSubscribedMessage>(this, subscribed);
                _mediator.Unregister<WorkshopItemSubscriptionFailedMessage>(this, failed);

                // gentle nudge and repeat checking
                await Task.Delay(TimeSpan.FromSeconds(2));
                // Re-evaluates the same snapshot of extensions against the current UGC status,
                // which may have changed after resubscription.
                corruptedExtensions = allExtensions.Where(HasLegacyUpgradeFailed).ToList();
                if (corruptedExtensions.Any())
                {
                    Logger.Info("[Legacy items corruption in the UGC content] mods found corrupted - after a gentle nudge");
                    foreach (var extensionInfo in corruptedExtensions)
                    {
                        Logger.InfoFormat("Corrupted (after nudge): {0} - {1}", extensionInfo.Identifier, extensionInfo.DisplayName);
                    }

                    SteamLegacyItemsUpgradeFailed.Raise(this, new SteamFailedUpgradeEventArgs(corruptedExtensions));
                }
                else
                {
                    Logger.Info("[Legacy items corruption in the UGC content] no mods corrupted - after a gentle nudge, the nudge fixed it, yay");
                }
            }
            else
            {
                Logger.Info("[Legacy items corruption in the UGC content] no mods corrupted");
            }
        }

        /// <summary>
        /// True only for Steam storage that is not UGC content, whose UGC item is known, not
        /// installed and flagged as legacy. An item the UGC manager does not know counts as not
        /// failed.
        /// </summary>
        private bool HasLegacyUpgradeFailed(ExtensionInfo extensionInfo)
        {
            var ssi = extensionInfo.StorageInfo as SteamStorageInfo;
            if (ssi != null)
            {
                var item = _steamUgcManager.UgcItemsList.FirstOrDefault(t => t.PublishedId == ssi.PublishedId);
                if (item == null)
                {
                    return false;
                }

                return !ssi.IsUgcContent && !item.IsInstalled && item.IsLegacyItem;
            }

            return false;
        }

        /// <summary>
        /// Clears WasUpdated, then sorts each UGC item into one of two groups: installed with an
        /// install directory, whose change detection starts at once, or everything else, which only
        /// gets property updates. Installed items without changes get property updates in parallel.
        /// Those with changes are synced one at a time, loaded extensions first. Signatures, hashes
        /// and library checks then run over all extensions, smallest first.
        /// </summary>
        private async Task PreventivelySynchronizeAllModsAsync()
        {
            Logger.InfoFormat("Preventive syncing of installed items");
            var allExtensionsPromises = new HashSet<PreventiveSyncQueueItem>();
            var notInstalledPromises = new HashSet<PreventiveSyncQueueItem>();

            Extensions.AsParallel()
                .Apply(t =>
                {
                    t.WasUpdated = false;
                });

            // A UGC item with no matching extension is only logged. The HashSets collapse entries
            // for the same extension and status pair.
            foreach (var ugcItemStatus in _steamUgcManager.UgcItemsList.ToList())
            {
                var extension = FindByPublishedId(ugcItemStatus.PublishedId);
                if (extension == null)
                {
                    Logger.InfoFormat("Extension not found for {0}", ugcItemStatus.PublishedId);
                }
                else if (ugcItemStatus.IsInstalled && !string.IsNullOrWhiteSpace(ugcItemStatus.InstallDir))
                {
                    allExtensionsPromises.Add(
                        new PreventiveSyncQueueItem(
                            extension,
                            ugcItemStatus,
                            _innerSyncHelper.IsSyncNeededAsync(extension, ugcItemStatus.InstallDir, true)));
                }
                else
                {
                    notInstalledPromises.Add(
                        new PreventiveSyncQueueItem(
                            extension,
                            ugcItemStatus,
                            Task.FromResult(false)));
                }
            }

            // update flags 
            // Flag updates for items that are not installed run in the background while the change
            // detection below is awaited. They are joined before the signature stage.
            var updateFlagsForNotInstalledTask = Task.Run(
                () =>
                {
                    foreach (var pair in notInstalledPromises)
                    {
                        PreventivePropUpdate(pair);
                    }
                });

            // detect if need to update
            await Task.WhenAll(allExtensionsPromises.Select(t => t.IsSyncNeededPromise));

            // Runs property updates on several pool threads at once, so PreventivePropUpdate must
            // tolerate concurrent calls on different extensions.
            Parallel.ForEach(allExtensionsPromises.Where(t => t.IsSyncNeededPromise.Result == false), PreventivePropUpdate);

            // OrderBy on the negated IsLoaded puts loaded extensions (false) before unloaded ones
            // (true).
            var synchronizeThis = allExtensionsPromises.Where(t => t.IsSyncNeededPromise.Result)
                .OrderBy(t => !_loadManager.IsLoaded(t.ExtensionInfo.Identifier))
                .ToList();

            foreach (var syncSource in synchronizeThis)
            {
                Logger.InfoFormat("Preventive sync {0} from {1}", syncSource.UgcItemStatus.PublishedId, syncSource.UgcItemStatus.InstallDir);
                var isSynchronized = await _innerSyncHelper.SynchronizeModAsync(syncSource.ExtensionInfo, syncSource.UgcItemStatus.InstallDir);
                // The OR keeps WasUpdated true once any sync in this run changed the mod.
                syncSource.ExtensionInfo.WasUpdated |= isSynchronized;
                if (isSynchronized)
                {
                    ModSynchronized.Raise(this, new ModSynchronizedArgs(syncSource.ExtensionInfo));
                }

                Logger.InfoFormat(
                    "Preventive sync {0} from {1}: was synchronized = {2}, was updated flag = {3}",
                    syncSource.UgcItemStatus.PublishedId,
                    syncSource.UgcItemStatus.InstallDir,
                    isSynchronized,
                    syncSource.ExtensionInfo.WasUpdated);
            }

            await updateFlagsForNotInstalledTask;

            Logger.Info("Started signatures update");
            var clock = Clock.StartNew();

            // Signature recalculation runs on one pool thread, in order of size. A failure is
            // logged and the loop continues with the next extension.
            await Task.Run(() =>
            {
                var extensions = Extensions.OrderBy(t => t.FileSystemSpaceRequired).ToArray();
                Logger.DebugFormat("Signatures to update: " + string.Join("; ", extensions.Select(t => t.DisplayName)));
                foreach (var extensionInfo in extensions)
                {
                    try
                    {
                        Logger.DebugFormat("Updating data signatures for {0}", extensionInfo.Identifier);
                        ModSignatureCalculator.RecalculateSignature(extensionInfo, false);
                        ModSynchronized.Raise(this, new ModSynchronizedArgs(extensionInfo));
                    }
                    catch (Exception ex)
                    {
                        Logger.ErrorFormat("Signature heavy update failed for {0}", extensionInfo.Identifier);
                        Logger.Error(ex);
                    }
                }
            });
            clock.Stop();
            Logger.InfoFormat("Finished signatures update: {0} elapsed", clock.Elapsed);

            Logger.Info("Started hashes update");
            clock = Clock.StartNew();

            // Each hash is computed on the pool one at a time. The value is stored with a UTC
            // timestamp and logged as two uppercase hex digits per byte, so byte 10 is written
            // "0A".
            var hashCalc = ModHashCalculatorFactory.CreateDefault(_pboRegistry);
            foreach (var extensionInfo in Extensions.OrderBy(t => t.FileSystemSpaceRequired).ToArray())
            {
                try
                {
                    Logger.DebugFormat("Calculating hash for {0}", extensionInfo.Identifier);
                    var di = extensionInfo.FileSystemObject as DirectoryInfo;
                    if (di != null && di.Exists)
                    {
                        var modHashes = await Task.Run(() => hashCalc.CalculateHash(di.FullName));
                        extensionInfo.Hash = modHashes.ShortHash;
                        extensionInfo.HashFresh = DateTime.UtcNow;
                        Logger.InfoFormat(
                            "Hash recalculated after sync: pid:{0}, hash:{1}; dir: {2}",
                            extensionInfo.Identifier,
                            string.Join(string.Empty, extensionInfo.Hash.Select(t=>t.ToString("X2"))),
                            di.FullName);
                        ModSynchronized.Raise(this, new ModSynchronizedArgs(extensionInfo));
                    }
                    else
                    {
                        // Reached when the file system object is not a directory or no longer
                        // exists; the extension keeps its previous hash.
                        Logger.WarnFormat("Can't calculate hash, problem with path: {0}", di);
                    }
                }
                catch (Exception ex)
                {
                    Logger.ErrorFormat("Hash update failed for {0}", extensionInfo.Identifier);
                    Logger.Error(ex);
                }
            }

            clock.Stop();
            Logger.InfoFormat("Finished hashes update: {0} elapsed", clock.Elapsed);

            Logger.Info("Started game extensions check");
            clock = Clock.StartNew();
            var extensionsChecker = new ExtensionLibrariesChecker();
            foreach (var extensionInfo in Extensions.OrderBy(t => t.FileSystemSpaceRequired).ToArray())
            {
                var di = extensionInfo.FileSystemObject as DirectoryInfo;
                if (di != null && di.Exists)
                {
                    try
                    {
                        // Records the extension libraries found in the mod directory; a failure
                        // affects only that extension.
                        var libraryFound = extensionsChecker.Check(di.FullName);
                        extensionInfo.SetExtensionLibraries(libraryFound.ExtensionLibraries);
                    }
                    catch (Exception ex)
                    {
                        Logger.ErrorFormat("Extension files processing failed for {0}", extensionInfo.Identifier);
                        Logger.Error(ex);
                    }
                }
            }

            clock.Stop();
            Logger.InfoFormat("Finished game extensions check: {0} elapsed", clock.Elapsed);
            Logger.InfoFormat("Preventive sync done.");
        }

        /// <summary>
        /// Sets IsReady from IsInstalled and sets update-available and queued-for-processing from
        /// the UGC queued flag. It refreshes size and integrity, and reads the mod name when a
        /// mod.cpp file exists in the directory. Errors while reading the name are only warned
        /// about, so the property updater still runs.
        /// </summary>
        private void PreventivePropUpdate(PreventiveSyncQueueItem pair)
        {
            CheckExtensionIntegrity(pair.ExtensionInfo);
            pair.ExtensionInfo.FileSystemSpaceRequired = FileSystemUtils.GetFileSystemObjectSize(pair.ExtensionInfo.FileSystemObject) ?? 0;
            pair.ExtensionInfo.IsReady = pair.ExtensionInfo.IsInstalled;
            pair.ExtensionInfo.IsUpdateAvailable = pair.UgcItemStatus.IsQueued;
            pair.ExtensionInfo.IsQueuedForProcessing = pair.ExtensionInfo.IsUpdateAvailable;

            try
            {
                var di = pair.ExtensionInfo.FileSystemObject as DirectoryInfo;
                if (di != null)
                {
                    var mp = di.FullName;
                    var cp = Path.Combine(mp, "mod.cpp");
                    if (File.Exists(cp))
                    {
                        pair.ExtensionInfo.ModMetadataName = ExtensionFactory.GetModNameFromPath(mp);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
            }

            _modPropertyUpdater.UpdateProperties(pair.ExtensionInfo);
        }

        /// <summary>
        /// Equality and hashing use only the extension and the UGC status, not the promise. Two
        /// entries for the same pair therefore collapse in a HashSet even if their tasks differ.
        /// The hash multiplies the first part by 397 and XORs in the second.
        /// </summary>
        private struct PreventiveSyncQueueItem : IEquatable<PreventiveSyncQueueItem>
        {
            public ExtensionInfo ExtensionInfo { get; private set; }

            public UgcItemStatus UgcItemStatus { get; private set; }

            public Task<bool> IsSyncNeededPromise { get; set; }

            public PreventiveSyncQueueItem(ExtensionInfo extensionInfo, UgcItemStatus ugcItemStatus, Task<bool> isSyncNeededPromise) : this()
            {
                IsSyncNeededPromise = isSyncNeededPromise;
                ExtensionInfo = extensionInfo;
                UgcItemStatus = ugcItemStatus;
            }

            public bool Equals(PreventiveSyncQueueItem other)
            {
                return Equals(ExtensionInfo, other.ExtensionInfo) && Equals(UgcItemStatus, other.UgcItemStatus);
            }

            public override bool Equals([CanBeNull] object obj)
            {
                if (ReferenceEquals(null, obj))
                {
                    return false;
                }

                return obj is PreventiveSyncQueueItem && Equals((PreventiveSyncQueueItem)obj);
            }

            public override int GetHashCode()
            {
                unchecked
                {
                    return ((ExtensionInfo != null ? ExtensionInfo.GetHashCode() : 0) * 397) ^ UgcItemStatus.GetHashCode();
                }
            }
        }

        /// <summary>
        /// Dispose unregisters the same message handler.
        /// </summary>
        private void HookToFacade()
        {
            Logger.InfoFormat("Hooked to facade.");
            _mediator.Register<AddonListChangedMessage>(this, SteamFacadeOnContentListChanged);
        }

        /// <summary>
        /// Spins the download manager first. It then queues a background download of the preview
        /// file for each extension with no preview image, no cached preview, or a cached file that
        /// is gone. Each preview goes to the image cache folder under the published id, so id 123
        /// is saved as "&lt;ImageCacheFolder&gt;\123". The casts throw for non-Steam storage info.
        /// </summary>
        private void PushDownloadQueue()
        {
            _steamDownloadManager.Spin();
            var emptyThumbnailExtensions = _observableExtensionsFromSteam.Where(e => e.PreviewImage == null || ((SteamStorageInfo)e.StorageInfo).CachedPreviewImage == null || !((SteamStorageInfo)e.StorageInfo).CachedPreviewImage.Exists);
            var queueItems = emptyThumbnailExtensions.Select(
                extensionInfo =>
                {
                    var si = (SteamStorageInfo)extensionInfo.StorageInfo;
                    return new SteamFileIdentity(si.PublishedId, si.PreviewImageFileHandle);
                }).ToList();
            queueItems.Where(sfi => sfi != null).Apply(
                sfi =>
                {
                    _steamDownloadManager.EnqueueItemForBackgroundDownload(sfi, Path.Combine(_settings.ImageCacheFolder, sfi.PublishedId.ToString(CultureInfo.InvariantCulture)));
                });
        }

        /// <summary>
        /// Materializes the input once so that the processor and the updater see the same list. The
        /// processor compares it with the current collection and the updater applies the result.
        /// The logged "Updated" figure is UpdatedAddons minus UnchangedAddons. Returns whether
        /// anything changed.
        /// </summary>
        private async Task<bool> ProcessContentListAsync(IEnumerable<SteamFileInfo> freshAddonListFromSteam, bool armaRunning)
        {
            if (freshAddonListFromSteam == null)
            {
                throw new ArgumentNullException("freshAddonListFromSteam");
            }

            var fresh = freshAddonListFromSteam as IList<SteamFileInfo> ?? new List<SteamFileInfo>(freshAddonListFromSteam);
            var result = _subscribeContentListProcessor.ListProcessingResultCore(fresh, armaRunning, _observableExtensionsFromSteam);

            await _extensionListUpdater.UpdateExtensionListAsync(armaRunning, result, fresh).ConfigureAwait(false);
            Logger.InfoFormat(
                "Added:{0}; Updated: {1}; Deleted:{2}; Unchanged:{3}",
                result.AddedAddons.Count(),
                result.UpdatedAddons.Count() - result.UnchangedAddons.Count(),
                result.RemovedAddons.Count(),
                result.UnchangedAddons.Count());
            return result.HasChanges;
        }

        /// <summary>
        /// Errors are logged as warnings and never thrown. Files are deleted only for storage that
        /// is not InSitu and whose path lies outside a "workshop\content" folder, matched
        /// case-insensitively, so content in Steam's own workshop folder stays on disk. Junction
        /// failures are caught separately, so the cached preview is still removed.
        /// </summary>
        internal void DeleteAddon(ExtensionInfo extension)
        {
            if (extension == null)
            {
                throw new ArgumentNullException("extension");
            }

            Logger.InfoFormat("Delete extension {{ Pid = {0} }}", ((SteamStorageInfo)extension.StorageInfo).PublishedId);
            try
            {
                var addon = (SteamStorageInfo)extension.StorageInfo;
                _autoLoadAfterDownload.Remove(extension);
                if (!addon.InSitu)
                {
                    var tooLate = extension.FileSystemObject.FullName.IndexOf("workshop\\content", StringComparison.InvariantCultureIgnoreCase) > -1;
                    if (!tooLate)
                    {
                        CommonExtensionUtils.DeleteFromFileSystem(extension);
                    }
                }

                try
                {
                    // Junctions named after the display name may exist under both the mod folder
                    // and the game root, and each is removed only if it is still a junction.
                    var hardJunc = InnerSyncHelper.GetModJunctionPath(extension, _settings.ModFolder);
                    if (!string.IsNullOrEmpty(hardJunc) && Junctions.Exists(hardJunc))
                    {
                        Junctions.Delete(hardJunc);
                    }

                    if (_settings.GameRootFolder != null)
                    {
                        var gameRootJunction = InnerSyncHelper.GetModJunctionPath(extension, _settings.GameRootFolder);
                        if (!string.IsNullOrEmpty(gameRootJunction) && Junctions.Exists(gameRootJunction))
                        {
                            Junctions.Delete(gameRootJunction);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }

                if (addon.CachedPreviewImage != null && addon.CachedPreviewImage.Exists)
                {
                    // Deletes the cached preview and any parent directories that are left empty,
                    // stopping at the image cache folder.
                    FileSystemUtils.DeleteFileAndEmptyDirectoryHierarchy(addon.CachedPreviewImage, new DirectoryInfo(_settings.ImageCacheFolder));
                }
            }
            catch (Exception ex)
            {
                Logger.WarnFormat("Unable to delete addon: {0}", ex);
            }
        }

        private void RaiseExtensionListChanged()
        {
            if (_isUpdateEnabled)
            {
                Logger.DebugFormat("SteamExtensionStorage::RaiseExtensionListChanged");
                ExtensionListChanged.Raise(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// An empty or whitespace settings string loads nothing but still marks the storage as
        /// preloaded. Restored installed entries are marked not ready until a later sync or
        /// property update sets IsReady again. Returns an already-completed task.
        /// </summary>
        Task IAsyncPreloadable.PreloadData(string settings)
        {
            if (!string.IsNullOrWhiteSpace(settings))
            {
                _sesSerializer.PreloadData(settings);

                foreach (var ei in _observableExtensionsFromSteam
                    .Where(t => t.IsInstalled))
                {
                    ei.IsReady = false;
                }
            }

            IsPreloaded = true;
            Status = SesStatus.Preloaded;
            return Task.FromResult<object>(null);
        }

        string IAsyncPreloadable.SaveData()
        {
            return _sesSerializer.SaveData();
        }

        /// <summary>
        /// Progress for an unknown published id is ignored. Each progress event marks the extension
        /// as queued for processing and adds the Downloading token.
        /// </summary>
        private void SteamUgcManagerOnUgcDownloadProgressChanged(object sender, UgcDownloadProgressArgs e)
        {
            var extensionId = new SteamAddonIdentifier(e.PublishedId);
            var extension = Extensions.FirstOrDefault(t => Equals(extensionId, t.Identifier));
            if (extension == null)
            {
                return;
            }

            extension.IsQueuedForProcessing = true;
            extension.AddToken(CommandTokens.Downloading);
        }

        /// <summary>
        /// Removes the Downloading token and queues a sync from the download destination, keyed by
        /// the extension. It only runs once RunAsync has started the queue, and ModSynchronized is
        /// raised only when files actually changed.
        /// </summary>
        private void SteamDownloadManagerOnUgcDownloadComplete(object sender, UgcDownloadCompleteEventArgs e)
        {
            var extensionId = new SteamAddonIdentifier(e.PublishedId);
            var extension = Extensions.FirstOrDefault(t => Equals(extensionId, t.Identifier));
            if (extension == null)
            {
                Logger.DebugFormat("pid = {0}; extension not found", e.PublishedId);
                return;
            }

            extension.RemoveToken(CommandTokens.Downloading);
            var name = string.Format("Enqueuing extension {0}, {1} for synchronization", extension.DisplayName, extension.Identifier);
            _syncTaskQueue.EnqueueTask(
                name,
                async () =>
                {
                    var isSynchronized = await _innerSyncHelper.SynchronizeModAsync(extension, e.Destination);
                    extension.WasUpdated |= isSynchronized;
                    if (isSynchronized)
                    {
                        ModSynchronized.Raise(this, new ModSynchronizedArgs(extension));
                    }
                },
                extension);
        }

        /// <summary>
        /// Only a download whose published id and file handle match an extension's preview is
        /// handled. Thumbnail processing runs on the pool, and integrity is rechecked in the
        /// finally even if processing throws.
        /// </summary>
        private async void SteamDownloadManagerOnBackgroundDownloadCompleted(object sender, SteamDownloadCompleteEventArgs e)
        {
            var extension = FindByPreviewFile(e.DownloadQueueItem.SteamFileIdentity);
            if (extension == null)
            {
                return;
            }

            Action action = () =>
            {
                _thumbnailProcessor.ProcessDownloadedThumbnail(extension, e.DownloadQueueItem.DownloadedFileSystemObject, e.DownloadQueueItem.SteamFileIdentity.FileHandle);
            };

            try
            {
                await Task.Run(action).ConfigureAwait(true);
            }
            finally
            {
                CheckExtensionIntegrity(extension);
            }
        }

        private void SteamFacadeOnSteamInitialized(object sender, SteamInitializedEventArgs e)
        {
            // The watchdog starts one second after Steam is up, timed on the application's dispatcher
            // since this handler runs on a pool thread. The refresh timer then polls the
            // subscription list every 10 s, repeating.
            _delayedTimer = new global::System.Windows.Threading.DispatcherTimer(global::System.Windows.Threading.DispatcherPriority.Normal, Application.Current.Dispatcher) { Interval = TimeSpan.FromSeconds(1) };
            _delayedTimer.Tick += delegate
            {
                _watchDog.Start();
                // Stopped inside its own tick, so the watchdog is started exactly once per timer.
                _delayedTimer.Stop();
            };
            _delayedTimer.Start();
            _refreshTimer = new System.Timers.Timer();
            _refreshTimer.Elapsed += RefreshTimerOnElapsed;
            _refreshTimer.Interval = 10000;
            _refreshTimer.AutoReset = true;
            _refreshTimer.Enabled = true;
            // Author names arrive later through this event and are patched into matching
            // extensions.
            _steamFacade.UserNamesService.UserNameRetrieved += HandleUserNameRetrieved;

            // Starts a first refresh at once instead of waiting for the first ten-second tick.
            RequestExtensionListUpdate();
        }

        /// <summary>
        /// Sets Author on every Steam extension whose owner id matches and whose author differs.
        /// Example: two mods owned by the same id with stale names both change, and a single
        /// list-changed event is raised. A failure on one extension is warned about and skipped.
        /// </summary>
        private void HandleUserNameRetrieved(object sender, SteamUserNameRetrievedEventArgs e)
        {
            var changed = false;
            foreach (var extensionInfo in this.Extensions)
            {
                try
                {
                    var si = extensionInfo.StorageInfo as SteamStorageInfo;
                    if (si != null && e.SteamUserId == si.OwnerUserId && extensionInfo.Author != e.SteamUserName)
                    {
                        extensionInfo.Author = e.SteamUserName;
                        changed = true;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Warn(ex);
                }
            }

            if (changed)
            {
                RaiseExtensionListChanged();
            }
        }

        /// <summary>
        /// Runs on a pool thread for each tick. Overlapping ticks are absorbed by the refresh flag
        /// and lock.
        /// </summary>
        private async void RefreshTimerOnElapsed(object sender, global::System.Timers.ElapsedEventArgs e)
        {
            RequestExtensionListUpdate();
        }

        private void SteamFacadeOnContentListChanged(AddonListChangedMessage m)
        {
        }

        /// <summary>
        /// Matches by identifier equality against a new identifier built from the id; returns null
        /// when no extension matches.
        /// </summary>
        [CanBeNull]
        private ExtensionInfo FindByPublishedId(ulong publishedId)
        {
            var requestedId = new SteamAddonIdentifier(publishedId);
            return _observableExtensionsFromSteam.FirstOrDefault(e => requestedId.Equals(e.Identifier));
        }

        [CanBeNull]
        private ExtensionInfo FindByPreviewFile([NotNull] SteamFileIdentity steamFileIdentity)
        {
            // Needs both the published id and the preview file handle to match. The helper throws
            // if any extension scanned before a match has non-Steam storage info.
            return _observableExtensionsFromSteam.FirstOrDefault(a => IsExtensionMatchForPreviewImageFile(a, steamFileIdentity.PublishedId, steamFileIdentity.FileHandle));
        }

        /// <summary>
        /// Throws for a null extension or non-Steam storage info instead of returning false.
        /// </summary>
        private static bool IsExtensionMatchForPreviewImageFile(ExtensionInfo extension, ulong publishId, ulong fileHandle)
        {
            if (extension == null)
            {
                throw new ArgumentNullException("extension");
            }

            if (!(extension.StorageInfo is SteamStorageInfo))
            {
                throw new InvalidOperationException("Invalid storage info type.");
            }

            var castedStorageInfo = (SteamStorageInfo)extension.StorageInfo;
            return castedStorageInfo.PublishedId == publishId && castedStorageInfo.PreviewImageFileHandle == fileHandle;
        }

        /// <summary>
        /// Only raises the flag that the refresh pass checks between its steps.
        /// </summary>
        public void Shutdown()
        {
            _isShuttingDown = true;
        }

        /// <summary>
        /// Gives the list processor and updater narrow access to the private collection, the
        /// auto-load set and the mod folder setting.
        /// </summary>
        private class ReExtensionListUpdateOperations : IExtensionListUpdateOperations
        {
            private readonly SteamExtensionStorage _steamExtensionStorage;

            public ReExtensionListUpdateOperations(SteamExtensionStorage steamExtensionStorage)
            {
                _steamExtensionStorage = steamExtensionStorage;
            }

            /// <summary>
            /// New entries are also recorded in the auto-load set, which SaveData persists.
            /// </summary>
            public void AddExtension(ExtensionInfo extension)
            {
                if (extension == null)
                {
                    throw new ArgumentNullException("extension");
                }

                _steamExtensionStorage._autoLoadAfterDownload.Add(extension);
                _steamExtensionStorage._observableExtensionsFromSteam.Add(extension);
            }

            public void RemoveExtension(ExtensionInfo extension)
            {
                // Passes false for unsubscribe, so no Steam call and no online check happens;
                // files and junctions are still deleted.
                _steamExtensionStorage.RemoveAddonCore(extension, false);
            }

            public ExtensionInfo FindMatchingExtension(SteamFileInfo steamFileInfo)
            {
                if (steamFileInfo == null)
                {
                    throw new ArgumentNullException("steamFileInfo");
                }

                return _steamExtensionStorage.FindByPublishedId(steamFileInfo.PublishedId);
            }

            public string GetModFolderPath()
            {
                return _steamExtensionStorage._settings.ModFolder;
            }
        }

        /// <summary>
        /// Runs per-extension synchronization: directory moves, choice of strategy, change
        /// detection, copying, and the follow-up flag, hash and signature updates.
        /// </summary>
        internal class InnerSyncHelper
        {
            private static readonly log4net.ILog InnerSyncLogger = LoggerUtils.CreateForCurrentClass();
            private readonly SteamExtensionStorage _steamExtensionStorage;
            private readonly IModPropertyUpdater _updater;

            public InnerSyncHelper(SteamExtensionStorage steamExtensionStorage, IModPropertyUpdater updater)
            {
                _steamExtensionStorage = steamExtensionStorage;
                _updater = updater;
            }

            /// <summary>
            /// An empty destination means no sync is needed, and a missing local directory means it
            /// is, without running the strategy. Otherwise detection runs on a long-running task,
            /// and an exception is logged and reported as false.
            /// </summary>
            public async Task<bool> IsSyncNeededAsync(ExtensionInfo extension, string destination, bool isPreventiveSynchronization = false)
            {
                var rv = false;
                if (string.IsNullOrWhiteSpace(destination))
                {
                    return false;
                }

                var isUgc = ((SteamStorageInfo)extension.StorageInfo).IsUgcContent;
                var di = extension.FileSystemObject as DirectoryInfo;
                if (di == null || !di.Exists)
                {
                    return true;
                }

                var syncStrategy = CreateSyncStrategy(isUgc);
                try
                {
                    rv = await Task.Factory.StartNew(
                        () => syncStrategy.DetectChanges(
                            extension,
                            destination),
                        CancellationToken.None, TaskCreationOptions.LongRunning, TaskScheduler.Default);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }

                return rv;
            }

            /// <summary>
            /// Returns true only if the strategy's SynchronizeMod reported a change. For a
            /// non-preventive call the Synchronizing token is shown from the start; for a
            /// preventive one, only once a change is found. PostSyncAsync runs even when nothing
            /// changed, so flags, hash and signatures are always refreshed. Any exception marks the
            /// mod corrupted with ExceptionOnCheck, and the finally always removes the token.
            /// </summary>
            public async Task<bool> SynchronizeModAsync(
                ExtensionInfo extension,
                string destination,
                bool isPreventiveSynchronization = false
                )
            {
                var rv = false;
                InnerSyncLogger.DebugFormat("Synchronizing mod: pid = {0}; dir = {1}", extension.Identifier, destination);
                if (string.IsNullOrWhiteSpace(destination))
                {
                    return false;
                }

                var ssi = (SteamStorageInfo)extension.StorageInfo;
                InnerSyncLogger.DebugFormat("Synchronizing mod: pid = {0}; isUgc = {1}", ssi.PublishedId, ssi.IsUgcContent);
                try
                {
                    if (!isPreventiveSynchronization)
                    {
                        extension.AddToken(CommandTokens.Synchronizing);
                    }

                    var di = extension.FileSystemObject as DirectoryInfo;
                    // Non-UGC directories are first renamed to match the current display name, so
                    // detection and copying work on the final path.
                    if (di != null && !ssi.IsUgcContent)
                    {
                        await MoveExtensionDirectoryAsync(extension);
                    }

                    var syncStrategy = CreateSyncStrategy(ssi.IsUgcContent);
                    var updateIsNeeded = await Task.Factory.StartNew(
                        () => syncStrategy.DetectChanges(
                            extension,
                            destination),
                        CancellationToken.None, TaskCreationOptions.LongRunning, TaskScheduler.Default);

                    InnerSyncLogger.DebugFormat("Sync needed: {0}", updateIsNeeded);

                    if (updateIsNeeded)
                    {
                        if (isPreventiveSynchronization)
                        {
                            extension.AddToken(CommandTokens.Synchronizing);
                        }

                        rv = await Task.Factory.StartNew(
                            () => syncStrategy.SynchronizeMod(
                                extension,
                                destination),
                            CancellationToken.None, TaskCreationOptions.LongRunning, TaskScheduler.Default);
                    }

                    await PostSyncAsync(extension, isPreventiveSynchronization);
                }
                catch (Exception ex)
                {
                    InnerSyncLogger.Error(ex);
                    extension.ModCheckResult = new ModCorruptedResult(ModCorruptionReason.ExceptionOnCheck, ex);
                }
                finally
                {
                    extension.RemoveToken(CommandTokens.Synchronizing);
                    InnerSyncLogger.InfoFormat("Mod synchronization done: pid = {0}; dir = {1}", extension.Identifier, destination);
                }

                return rv;
            }

            /// <summary>
            /// Creates the marker folder under "!Workshop" (CreateDirectory also creates
            /// "!Workshop"), then sets the attributes of "!Workshop" to Hidden plus Directory,
            /// replacing its others. A real directory at the junction path is deleted recursively
            /// before the junction is created. Returns the junction path, or null after logging any
            /// failure.
            /// </summary>
            internal static string UpdateJunction(ExtensionInfo extension, string destination, string modFolder)
            {
                try
                {
                    var workshopDir = Path.Combine(modFolder, "!Workshop");
                    var hardJunPath = GetModJunctionPath(extension, modFolder);
                    var doNotChangeFilesInThese = Path.Combine(workshopDir, "!DO_NOT_CHANGE_FILES_IN_THESE_FOLDERS");
                    if (!Directory.Exists(doNotChangeFilesInThese))
                    {
                        Directory.CreateDirectory(doNotChangeFilesInThese);
                    }

                    if (Directory.Exists(workshopDir))
                    {
                        var workshopDirInfo = new DirectoryInfo(workshopDir);
                        workshopDirInfo.Attributes = FileAttributes.Hidden | FileAttributes.Directory;
                    }

                    if (Directory.Exists(hardJunPath) && !Junctions.Exists(hardJunPath))
                    {
                        Directory.Delete(hardJunPath, true);
                    }

                    Junctions.Create(hardJunPath, destination, true);
                    Logger.InfoFormat("Junction created: {0} <- {1}", hardJunPath, destination);
                    return hardJunPath;
                }
                catch (Exception ex)
                {
                    Logger.Warn(ex);
                }

                return null;
            }

            /// <summary>
            /// The junction path is the "!Workshop" folder under the given root combined with the
            /// display-name-based name from the download-path helper, so renaming a mod changes its
            /// junction path.
            /// </summary>
            internal static string GetModJunctionPath(ExtensionInfo extension, string modFolder)
            {
                var modsDirPath = Path.Combine(modFolder, "!Workshop");
                return SteamDownloadManagerExtensions.CombineDirSteamAddonDownloadPath(extension.DisplayName, modsDirPath);
            }

            /// <summary>
            /// The target is the display-name path under the mod folder. If it is on a different
            /// root than the current directory, the same leaf name next to the current directory is
            /// used, because Directory.Move cannot cross volumes: "D:\a\old" with target
            /// "C:\mods\new" becomes "D:\a\new". Matching paths do nothing. Otherwise an existing
            /// target is deleted first and the directory moved. If the move fails it is logged, and
            /// the extension keeps its old path.
            /// </summary>
            public async Task MoveExtensionDirectoryAsync([NotNull] ExtensionInfo extension)
            {
                if (extension == null)
                {
                    throw new ArgumentNullException("extension");
                }

                var extensionDir = extension.FileSystemObject as DirectoryInfo;
                var modDestinationPath = SteamDownloadManagerExtensions.CombineDirSteamAddonDownloadPath(extension.DisplayName, _steamExtensionStorage._settings.ModFolder);
                if (extensionDir != null && extensionDir.Exists)
                {
                    Action renameSafely = () =>
                    {
                        var extractionDirParent = Path.GetPathRoot(extensionDir.FullName);
                        var destinationParent = Path.GetPathRoot(modDestinationPath);
                        if (!string.Equals(extractionDirParent, destinationParent, StringComparison.InvariantCultureIgnoreCase))
                        {
                            var dirName = Path.GetFileName(modDestinationPath);
                            modDestinationPath = Path.Combine(extensionDir.Parent.FullName, dirName);
                        }

                        var isSameFullname = string.Equals(extensionDir.FullName, Path.GetFullPath(modDestinationPath), StringComparison.InvariantCultureIgnoreCase);
                        if (isSameFullname)
                        {
                            return;
                        }

                        FileSystemUtils.TryDeleteDirectoryAsync(modDestinationPath, true).Wait();
                        try
                        {
                            Directory.Move(extensionDir.FullName, modDestinationPath);
                            extension.SetFileSystemObject(modDestinationPath);
                        }
                        catch (Exception ex)
                        {
                            Logger.Warn(ex);
                        }
                    };
                    await Task.Run(renameSafely).ConfigureAwait(false);
                }
            }

            /// <summary>
            /// Non-UGC mods use the legacy strategy over the mod folder. UGC mods use the in-situ
            /// strategy, which also receives an empty string and the game root folder.
            /// </summary>
            private IModFolderSynchronizationStrategy CreateSyncStrategy(bool isUgc)
            {
                if (!isUgc)
                {
                    return new LegacyModSynchronizationStrategy(_steamExtensionStorage._fileSystemServices, _steamExtensionStorage._settings.ModFolder);
                }

                return new InsituUgcModSynchronizationStrategy(_steamExtensionStorage._fileSystemServices, _steamExtensionStorage._settings.ModFolder, string.Empty, _steamExtensionStorage._settings.GameRootFolder);
            }

            /// <summary>
            /// IsInstalled is read before UpdateFlags forces it to true. ModInstalled is therefore
            /// raised only on the transition from not installed, and only when the integrity result
            /// is ModOkResult. A signature failure is only warned about and does not affect that
            /// event.
            /// </summary>
            public async Task PostSyncAsync(ExtensionInfo extension, bool isPreventiveSynchronization)
            {
                var wasInstalled = extension.IsInstalled;
                var checkResult = _steamExtensionStorage.CheckExtensionIntegrity(extension);
                UpdateFlags(extension);
                var di = (DirectoryInfo)extension.FileSystemObject;
                if (di != null && di.Exists)
                {
                    var calc = ModHashCalculatorFactory.CreateDefault();
                    var modHashes = await Task.Run(() => calc.CalculateHash(di.FullName));
                    extension.Hash = modHashes.ShortHash;
                    extension.HashFresh = DateTime.UtcNow;
                    Logger.InfoFormat(
                        "Hash recalculated after sync: pid:{0}, hash:{1}; dir: {2}",
                        extension.Identifier,
                        string.Join(string.Empty, extension.Hash.Select(t=>t.ToString("X2"))),
                        di.FullName);

                    try
                    {
                        var symsCalculator = new ModSignatureCalculator(_steamExtensionStorage._pboRegistry, _steamExtensionStorage._bisignRegistry);
                        symsCalculator.RecalculateSignature(extension, false);
                    }
                    catch (Exception ex)
                    {
                        Logger.Warn(ex);
                    }
                }

                if (!wasInstalled && checkResult is ModOkResult)
                {
                    _steamExtensionStorage.ModInstalled.Raise(this, new ModSynchronizedArgs(extension));
                }
            }

            /// <summary>
            /// Marks the extension installed and ready. An update is available only when the UGC
            /// list holds the item and it is queued, and queued-for-processing follows that. Size
            /// is 0 when there is no file system object or its size is unknown.
            /// </summary>
            private void UpdateFlags(ExtensionInfo extension)
            {
                _updater.UpdateProperties(extension);
                var ssi = (SteamStorageInfo)extension.StorageInfo;
                var item = _steamExtensionStorage._steamUgcManager.UgcItemsList.FirstOrDefault(t => t.PublishedId == ssi.PublishedId);
                extension.IsUpdateAvailable = item != null && item.IsQueued;
                extension.FileSystemSpaceRequired = extension.FileSystemObject != null ? FileSystemUtils.GetFileSystemObjectSize(extension.FileSystemObject) ?? 0 : 0;
                extension.IsInstalled = true;
                extension.IsReady = true;
                extension.IsQueuedForProcessing = extension.IsUpdateAvailable;
                Logger.InfoFormat("Extension is installed and ready. pid = {0}", extension.Identifier);
            }
        }


        /// <summary>
        /// Converts the storage's collection and auto-load set to and from the string form used by
        /// the preload interface.
        /// </summary>
        internal class SteamExtensionStorageSerializer : IPreloadable
        {
            private static readonly log4net.ILog Logger = LoggerUtils.CreateForCurrentClass();

            public SteamExtensionStorageSerializer(SteamExtensionStorage steamExtensionStorage)
            {
                _steamExtensionStorage = steamExtensionStorage;
            }

            /// <summary>
            /// Each DTO becomes a ModInfo with a parsed identifier, mapped properties, path, Steam
            /// tag and dependencies, with null dependencies treated as none. An entry that fails is
            /// warned about and skipped. The collection is then replaced by the distinct entries
            /// with notifications suppressed. Preview images load lazily on first access, and every
            /// entry gets an integrity check.
            /// </summary>
            public void PreloadData(string data)
            {
                var storageData = data.DeserializeFromString<SteamStorageData>();
                var extensionInfos = new List<ExtensionInfo>();
                foreach (var extensionInfoDto in storageData.Extensions)
                {
                    try
                    {
                        var extension = new ModInfo(AddonIdentifierFactory.Create(extensionInfoDto.Id));
                        Mapper.SetProperties(extensionInfoDto, (ExtensionInfo)extension);
                        extension.SetFileSystemObject(extensionInfoDto.ExtensionPath);
                        extension.Tag = ExtensionTag.Steam;
                        extension.CanBeRepaired = true;
                        extension.SetDependencies(extensionInfoDto.SteamDependencies ?? new ulong[0]);
                        // A missing mod name is filled from the files on disk, but only when the
                        // path still exists.
                        if (string.IsNullOrWhiteSpace(extension.ModMetadataName) && extension.FileSystemObject != null && extension.FileSystemObject.Exists)
                        {
                            extension.ModMetadataName = ExtensionFactory.GetModNameFromPath(extension.FileSystemObject.FullName);
                        }

                        extensionInfos.Add(extension);
                    }
                    catch (Exception ex)
                    {
                        Logger.WarnFormat("Unable to preload extension: {0} - {1}", extensionInfoDto.Id, extensionInfoDto.DisplayName);
                        Logger.Warn(ex);
                    }
                }

                _steamExtensionStorage._autoLoadAfterDownload.Clear();
                // Auto-load membership is matched on identifier strings, so this must use the same
                // formatting as SaveData.
                foreach (var extensionInfo in extensionInfos.Where(t => storageData.MarkAsLoadedAfterDownload.Contains(t.Identifier.ToString())))
                {
                    _steamExtensionStorage._autoLoadAfterDownload.Add(extensionInfo);
                }

                using (_steamExtensionStorage._observableExtensionsFromSteam.TemporarySuppressNotifications())
                {
                    _steamExtensionStorage._observableExtensionsFromSteam.SetRange(extensionInfos.Distinct());
                    Logger.InfoFormat("Preloading Steam extensions: {0}", string.Join("; ", _steamExtensionStorage._observableExtensionsFromSteam.Select(t => t.Identifier)));

                    foreach (var extensionInfo in _steamExtensionStorage._observableExtensionsFromSteam)
                    {
                        var cachedImage = ((SteamStorageInfo)extensionInfo.StorageInfo).CachedPreviewImage;
                        // The provider returns null instead of throwing when the image cannot be
                        // loaded, so a damaged cache file only leaves the preview empty.
                        Func<ImageSource> previewImageProvider = () =>
                        {
                            try
                            {
                                return BitmapImageHelper.CreateImageSource(cachedImage.FullName);
                            }
                            catch (Exception ex)
                            {
                                Logger.Warn(ex);
                                return null;
                            }
                        };

                        if (cachedImage != null)
                        {
                            try
                            {
                                // Refresh updates the cached Exists value, so a file deleted since
                                // the FileInfo was created gives no preview.
                                cachedImage.Refresh();
                                if (cachedImage.Exists)
                                {
                                    extensionInfo.PreviewImage = new Lazy<ImageSource>(previewImageProvider);
                                }
                            }
                            catch (Exception ex)
                            {
                                Logger.Warn(ex);
                            }
                        }

                        _steamExtensionStorage.CheckExtensionIntegrity(extensionInfo);
                    }
                }
            }

            /// <summary>
            /// Works on a synchronized snapshot. Each extension's properties are mapped to a DTO, a
            /// type tag is recorded for AddonInfo or ModInfo, and the path is stored as null when
            /// there is no file system object. Only Steam dependency ids are saved. The creation
            /// time is stored in UTC, and auto-load entries are saved as identifier strings.
            /// </summary>
            public string SaveData()
            {
                var ss = new SteamStorageData();
                var items = _steamExtensionStorage._observableExtensionsFromSteam.ToSyncArray();
                ss.Extensions.AddRange(
                    items.Select(
                        t =>
                        {
                            var extensionInfoDto = new ExtensionInfoDto();
                            Mapper.SetProperties(t, extensionInfoDto);
                            if (t is AddonInfo)
                            {
                                extensionInfoDto.ExtensionType = ExtensionInfoType.AddonInfo;
                            }
                            else if (t is ModInfo)
                            {
                                extensionInfoDto.ExtensionType = ExtensionInfoType.ModInfo;
                            }

                            extensionInfoDto.ModMetadataName = t.ModMetadataName;
                            extensionInfoDto.ExtensionPath = t.FileSystemObject != null ? t.FileSystemObject.FullName : null;
                            extensionInfoDto.Id = t.Identifier.ToString();
                            extensionInfoDto.SteamDependencies = t.DependencyDefinitions.OfType<SteamDependencyInfo>().Select(i => i.ItemPublishedId).ToArray();
                            return extensionInfoDto;
                        }));
                ss.DateCreated = DateTime.UtcNow;
                foreach (var identifier in _steamExtensionStorage._autoLoadAfterDownload.Select(t => t.Identifier.ToString()))
                {
                    ss.MarkAsLoadedAfterDownload.Add(identifier);
                }

                return ss.SerializeToString();
            }

            private readonly SteamExtensionStorage _steamExtensionStorage;
        }
    }
}
