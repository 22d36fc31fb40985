/*
 * Puts a Steam API wrapper behind a lock and turns its callbacks into messages for a mediator.
 * Callers reach the API in one of two ways: InvokeSteamOperation runs at once on the calling
 * thread, while Post queues actions that the runner's BeforeTick drains. Steam event handlers push
 * reply messages into a concurrent queue, and AfterTick sends each one to the mediator by its
 * runtime type. SubscribeAsync and RequestUgcDetailAsync park TaskCompletionSources, keyed by
 * published id or by request identity, which the Subscribed, SubscribeFailed and DetailsReceived
 * handlers complete. A UI context must be set before InitSteam, which then builds the runner,
 * subscriber and server browser; Shutdown stops the runner and saves content lists.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Launcher.Steam.Messages;
using Launcher.Steam.Servers;
using log4net;
using SharedResources;
using SteamLayerWrap;
using Utils;
using Utils.Collections;
using Utils.Messaging;
using Utils.Threading;

namespace Launcher.Steam {
    public class LauncherSteamFacade : ILauncherSteamFacade {
        #region Fields

        private static readonly ILog Logger = LogManager.GetLogger(typeof(LauncherSteamFacade));
        /// <summary>
        /// Every API access in this class goes through this wrapper, either with Do or with
        /// DoWithoutLock; SyncRoot exposes the object it locks on.
        /// </summary>
        private readonly LockedWrapper<ISteamAPIWrap> _steamApi;

        /// <summary>
        /// Filled by the Steam event handlers through EnqueueReply and emptied on each AfterTick;
        /// being concurrent, enqueuing needs no lock of its own.
        /// </summary>
        private readonly ConcurrentQueue<SteamReplyMessage> _replies =
            new ConcurrentQueue<SteamReplyMessage>();

        /// <summary>
        /// Holds actions from Post, guarded by _steamQueueLock and drained as a batch on each
        /// BeforeTick.
        /// </summary>
        private readonly Queue<Action> _steamQueue = new Queue<Action>();
        private readonly object _steamQueueLock = new object();

        /// <summary>
        /// Maps a published id to the SubscribeAsync tasks still waiting for it; always locked on
        /// itself. After a result, the set is cleared but the key stays.
        /// </summary>
        private readonly IDictionary<ulong, HashSet<TaskCompletionSource<bool>>> _subscriptions =
            new Dictionary<ulong, HashSet<TaskCompletionSource<bool>>>();

        private readonly IMediator _mediator;

        /// <summary>
        /// Maps the identity returned by a UGC detail request to the tasks waiting on it; the entry
        /// is removed when DetailsReceived arrives for that identity.
        /// </summary>
        private readonly HashSetDictionary<RequestIdentityWrap, TaskCompletionSource<UgcDetailReply>>
            _ugcDetailRequests =
                new HashSetDictionary<RequestIdentityWrap, TaskCompletionSource<UgcDetailReply>>();

        private IServerBrowserService _serverBrowserService;
        /// <summary>
        /// Stays null until InitSteam; SetSpeed and Shutdown check for that.
        /// </summary>
        private SteamAPIRunner _steamApiRunner;

        private IContext _uiContext;

        #endregion

        #region Properties

        public object SyncRoot{ get { return _steamApi.SyncRoot; } }

        /// <summary>
        /// Null until InitSteam, which builds it from the configured addon tag list.
        /// </summary>
        public BatchSubscriber BatchSubscriber{ get; private set; }

        public AuthorNameServiceWrap AuthorService {
            get { return _steamApi.Do(api => api.AuthorNameService); }
        }

        public SteamUserNamesService UserNamesService{ get; private set; }
        public IServerBrowserService ServerBrowserService{ get { return _serverBrowserService; } }

        public uint AppID { get { return _steamApi.Do(api => api.AppID); } }

        /// <summary>
        /// Null until SetSynchronizationContext runs, either from the constructor or from a caller.
        /// </summary>
        public ISteamUgcMonitor UgcMonitor{ get; private set; }

        public ServerFavoritesServiceWrap ServerFavoritesService {
            get { return _steamApi.Do(api => api.ServerFavoritesService); }
        }

        #endregion

        #region Public

        public LauncherSteamFacade(
            [NotNull] ISteamAPIWrap apiWrap, [NotNull] IMediator mediator)
            : this(apiWrap, mediator, null) {}

        public LauncherSteamFacade(
            [NotNull] ISteamAPIWrap apiWrap, 
            [NotNull] IMediator mediator,
            IContext uiContext) {
            if (apiWrap == null) {
                throw new ArgumentNullException("apiWrap");
            }
            if (mediator == null) {
                throw new ArgumentNullException("mediator");
            }
            _mediator = mediator;
            // These three notifications are switched off on the raw wrapper, before it is put
            // behind the lock.
            apiWrap.SetRaiseSubscribedItemsListChanged(false);
            apiWrap.SetRaiseAddonListChanged(false);
            apiWrap.SetRaisePublishedItemsListChanged(false);
            _steamApi = new LockedWrapper<ISteamAPIWrap>(apiWrap);

            // Without a context, UgcMonitor stays null, and InitSteam would then fail at
            // UgcMonitor.Init unless SetSynchronizationContext is called first.
            if (uiContext != null) {
                SetSynchronizationContext(uiContext);
            }
            
            UserNamesService = new SteamUserNamesService(this);
        }

        /// <summary>
        /// This does nothing before InitSteam has created the runner.
        /// </summary>
        public void SetSpeed(SteamFacadeUpdateSpeed steamFacadeUpdateSpeed) {
            if (_steamApiRunner == null) {
                return;
            }
            // Speed values other than Normal and Slow fall through and change nothing.
            switch (steamFacadeUpdateSpeed) {
                case SteamFacadeUpdateSpeed.Normal:
                    _steamApiRunner.SetNormalSpeed();
                    break;

                case SteamFacadeUpdateSpeed.Slow:
                    _steamApiRunner.SetSlowSpeed();
                    break;
            }
        }

        /// <summary>
        /// Each call creates a new SteamUgcMonitor. One created after InitSteam has not had Init
        /// called on it.
        /// </summary>
        public void SetSynchronizationContext([NotNull] IContext context) {
            if (context == null) {
                throw new ArgumentNullException("context");
            }
            _uiContext = context;
            UgcMonitor = new SteamUgcMonitor(_uiContext, _mediator);
        }

        /// <summary>
        /// Queued actions run on the runner thread at the next BeforeTick, not now; before
        /// InitSteam starts the runner, nothing drains the queue.
        /// </summary>
        private void Post(Action command) {
            lock (_steamQueueLock) {
                _steamQueue.Enqueue(command);
            }
        }

        /// <summary>
        /// Builds a subscriber for a one-tag list. Unlike the BatchSubscriber property, the result
        /// is not stored.
        /// </summary>
        public BatchSubscriber CreateSubscriber(string tag) {
            return new BatchSubscriber(_steamApi, new SteamTagListWrap(new List<string> { tag }), this);
        }

        /// <summary>
        /// Runs InitCore under the lock, then starts the runner, then publishes IsSteamInitialized.
        /// The runner, subscriber and server browser are built even when init fails, so later calls
        /// find non-null objects.
        /// </summary>
        public void InitSteam(ManagerConfigWrap cfg,
            string contentListCacheDirectoryPath,
            [CanBeNull] Version gameVersion) {
            // InitCore returns false when the wrapper reports it is not initialized; in that case
            // no Steam status, subscription or detail handlers are attached.
            bool inited = _steamApi.Do(api => InitCore(cfg, contentListCacheDirectoryPath, api));
            BatchSubscriber = new BatchSubscriber(_steamApi, cfg.GetAddonTagList(), this);
            _steamApiRunner = new SteamAPIRunner(_steamApi);
            _steamApiRunner.AfterTick += SteamApiRunnerOnAfterTick;
            _steamApiRunner.BeforeTick += SteamApiRunnerOnBeforeTick;
            _steamApiRunner.Run();
            // Set only after the runner has started, so the status getters return false until this
            // point.
            IsSteamInitialized = inited;
            _serverBrowserService = new ServerBrowserService(
                _steamApi.Do(t => t.MatchmakingService),
                _steamApi.Do(t => t.ServerRulesService), 
                gameVersion ?? new Version(0, 0),
                _steamApi.Do(t => t.ServerFavoritesService));

            UgcMonitor.Init(_steamApi);
            // The download monitor handlers are attached whether or not init succeeded.
            _steamApi.Do(HookDownloadMonitorEvents);

            // The result reaches listeners twice: at once through the SteamInitialized event on
            // this thread, and later through the mediator after the next tick.
            var message = new SteamInitializedEventArgs(inited, IsOnline, IsSteamClientRunning);
            SteamInitialized.Raise(this, message);
            EnqueueReply(new SteamInitializedMessage(message));
        }

        /// <summary>
        /// The unlocked check skips taking the lock when nothing is queued, and the check is
        /// repeated under the lock. The batch is copied and cleared inside the lock but run outside
        /// it, so an action that calls Post does not block; what it posts runs on the following
        /// tick.
        /// </summary>
        private void SteamApiRunnerOnBeforeTick(object sender, EventArgs eventArgs) {
            if (_steamQueue.Any() == false) { return; }
            List<Action> actions;
            lock (_steamQueueLock) {
                if (_steamQueue.Any() == false) { return; }
                actions = _steamQueue.ToList();
                _steamQueue.Clear();
            }
            foreach (Action action in actions) {
                // Null actions are skipped. Each action's exception is logged and does not stop
                // the rest of the batch.
                if (action == null) { continue; }
                try {
                    action();
                } catch (Exception ex) {
                    Logger.Error(ex);
                }
            }
        }

        /// <summary>
        /// Unlike Post, this runs on the caller's thread, under the API lock.
        /// </summary>
        public void StartDownloadByHandle(ulong handle, ulong publishedId, string path) {
            Logger.InfoFormat("StartDownloadByHandle(handle = {0}, publishedId = {1}, path = {2})",
                handle, publishedId, path);
            InvokeSteamOperation(api => api.FileDownloader.StartDownload(handle, publishedId, path));
        }

        public void CancelDownload(ulong handle) {
            Logger.InfoFormat("CancelDownload(handle = {0})", handle);
            InvokeSteamOperation(api => api.FileDownloader.CancelDownload(handle));
        }

        /// <summary>
        /// All handles are cancelled within one locked call; an empty array takes the lock and does
        /// nothing.
        /// </summary>
        public void CancelDownload(params ulong[] handles) {
            InvokeSteamOperation(api => {
                foreach (ulong handle in handles) {
                    api.FileDownloader.CancelDownload(handle);
                }
            });
        }

        /// <summary>
        /// Returns false without touching the API before InitSteam succeeds or after Shutdown
        /// clears the flag.
        /// </summary>
        public bool GetSteamIsOnline() {
            return IsSteamInitialized
                ? InvokeSteamOperation(api => api.IsSteamOnline)
                : false;
        }

        public bool GetIsSteamRunning() {
            return IsSteamInitialized
                ? InvokeSteamOperation(api => api.IsSteamRunning)
                : false;
        }

        public void UnsubscribeById(ulong publishedId) {
            InvokeSteamOperation(api => api.Unsubscribe(publishedId));
        }

        public void Subscribe(ulong publishedId) {
            InvokeSteamOperation(api => api.Subscribe(publishedId));
        }

        public IList<ulong> GetSubscribedItems() {
            return InvokeSteamOperation(api => api.GetSubscribedItems());
        }

        public int GetSubscribedItemsCount() {
            return InvokeSteamOperation(api => api.GetSubscribedItemsCount());
        }

        public bool MarkContentCorrupt(bool missingFilesOnly) {
            return InvokeSteamOperation(api => api.SteamApps.MarkContentCorrupt(missingFilesOnly));
        }

        /// <summary>
        /// Reads the account id through DoWithoutLock, unlike the subscription calls above.
        /// </summary>
        public ulong GetUserSteamId() {
            return _steamApi.DoWithoutLock(api => api.UserAccountId);
        }

        [PublicAPI]
        public bool IsSteamInitialized{ get; private set; }

        public bool IsSteamClientRunning {
            get {
                return IsSteamInitialized
                    ? _steamApi.DoWithoutLock(t => t.SteamStatusChecker.CurrentState.IsRunning)
                    : false;
            }
        }

        public bool IsOnline {
            get {
                return IsSteamInitialized
                    ? _steamApi.DoWithoutLock(t => t.SteamStatusChecker.CurrentState.IsOnline)
                    : false;
            }
        }

        public Task<bool> SubscribeAsync(ulong publishedId) {
            return SubscribeAsync(publishedId, CancellationToken.None);
        }

        /// <summary>
        /// The task completes with true on Subscribed, with false on SubscribeFailed, or as
        /// cancelled when the token fires. Calling again for the same id adds a separate completion
        /// source, and every source in the set completes together.
        /// </summary>
        public Task<bool> SubscribeAsync(ulong publishedId, CancellationToken cancellationToken) {
            var tcs = new TaskCompletionSource<bool>();
            cancellationToken.Register(() => { tcs.TrySetCanceled(); });
            InvokeSteamOperation(api => {
                // The Subscribe call and the registration happen under the _subscriptions lock, so
                // a result handler on another thread waits until the source is in the set.
                lock (_subscriptions) {
                    api.Subscribe(publishedId);
                    if (_subscriptions.ContainsKey(publishedId) == false) {
                        _subscriptions.Add(publishedId, new HashSet<TaskCompletionSource<bool>>());
                    }
                    if (_subscriptions[publishedId].Contains(tcs) == false) {
                        _subscriptions[publishedId].Add(tcs);
                    }
                }
            });
            return tcs.Task;
        }

        /// <summary>
        /// The fetch runs under the lock on the caller's thread, and each item is logged at debug
        /// level as Legacy or UGC.
        /// </summary>
        public IEnumerable<SteamFileInfoWrap> GetAddonContentList() {
            List<SteamFileInfoWrap> list = InvokeSteamOperation(api => api.GetAddonContentList());
            foreach (SteamFileInfoWrap item in list) {
                Logger.DebugFormat("Steam item: {0} ({1}) {2}", item.Title, item.PublishedId,
                    item.IsLegacyItem ? "Legacy" : "UGC");
            }
            return list;
        }

        /// <summary>
        /// Runs the same addon content fetch on a thread-pool thread, without the per-item logging.
        /// </summary>
        public async Task<IEnumerable<SteamFileInfoWrap>> GetSubscribedContentListAsync() {
            return await Task.Run(() => GetAddonContentListInternal());
        }

        public string GetCurrentGameLanguage() {
            return _steamApi.DoWithoutLock(api => api.SteamApps != null
                ? api.SteamApps.GetCurrentGameLanguage()
                : null);
        }

        public string GetCurrentBranchName() {
            return _steamApi.DoWithoutLock(api => api.SteamApps != null
                ? api.SteamApps.GetCurrentBetaName()
                : null);
        }

        /// <summary>
        /// Returns -1 when SteamApps is null, and the app build id otherwise.
        /// </summary>
        public int GetCurrentAppBuildId() {
            return _steamApi.DoWithoutLock(api => api.SteamApps == null
                ? -1
                : api.SteamApps.GetAppBuildId());
        }

        /// <summary>
        /// Returns false when SteamApps is null.
        /// </summary>
        public bool IsDlcInstalled(uint appId) {
            return _steamApi.DoWithoutLock(api => api.SteamApps != null && api.SteamApps.BIsDlcInstalled(appId));
        }

        public bool IsAppSubscribed(uint appId) {
            return _steamApi.DoWithoutLock(api => api.SteamApps != null && api.SteamApps.BIsAppSubscribed(appId));
        }

        /// <summary>
        /// The flag is cleared first so the status getters report false right away. The runner is
        /// stopped before api.Shutdown, and content lists are saved after it. Any exception is
        /// logged as fatal and rethrown.
        /// </summary>
        public void Shutdown(string contentListCacheDirectoryPath) {
            Logger.Info("Shutting down facade.");
            try {
                IsSteamInitialized = false;
                if (_steamApiRunner != null) {
                    _steamApiRunner.Stop();
                }
                _steamApi.DoWithoutLock(api => {
                    api.Shutdown();
                    api.SaveContentLists(contentListCacheDirectoryPath);
                });
            } catch (Exception ex) {
                Logger.Fatal("Unexpected exception occurred while shutting down main view model.");
                Logger.Fatal(ex);
                throw;
            }
        }

        private bool _isContentChangeNotificationEnabled = true;

        public void SuppressChangeNotifications() {
            _isContentChangeNotificationEnabled = false;
        }

        public void ResumeChangeNotifications() {
            _isContentChangeNotificationEnabled = true;
        }

        /// <summary>
        /// Fire-and-forget: the request is sent on the next BeforeTick, and results come only as
        /// mediator messages. The four booleans are taken from the flags; for example, Description
        /// alone gives true, false, false, false.
        /// </summary>
        public void RequestUgcDetail(ulong[] publishedIds, UgcDetailRequestFlags flags = UgcDetailRequestFlags.All) {
            Post(() => {
                _steamApi.Do(api => api.DetailClient.RequestUGCDetails(publishedIds.ToList(),
                    flags.HasFlag(UgcDetailRequestFlags.Description),
                    flags.HasFlag(UgcDetailRequestFlags.Metadata),
                    flags.HasFlag(UgcDetailRequestFlags.KeyValueTags),
                    flags.HasFlag(UgcDetailRequestFlags.Children)));
            });
        }

        /// <summary>
        /// The task completes when DetailsReceived reports the identity this request returned. If
        /// that identity is null, the source is not registered.
        /// </summary>
        public Task<UgcDetailReply> RequestUgcDetailAsync(ulong[] publishedIds,
            UgcDetailRequestFlags flags = UgcDetailRequestFlags.All) {
            var tcs = new TaskCompletionSource<UgcDetailReply>();
            Post(() => {
                _steamApi.Do(api => {
                    RequestIdentityWrap requestId;
                    // The lock covers both the request and the registration, so a DetailsReceived
                    // handler on another thread cannot look up the identity before it is stored.
                    lock (_ugcDetailRequests) {
                        requestId = api.DetailClient.RequestUGCDetails(publishedIds.ToList(),
                            flags.HasFlag(UgcDetailRequestFlags.Description),
                            flags.HasFlag(UgcDetailRequestFlags.Metadata),
                            flags.HasFlag(UgcDetailRequestFlags.KeyValueTags),
                            flags.HasFlag(UgcDetailRequestFlags.Children));
                        if (requestId != null) {
                            _ugcDetailRequests.Add(requestId, tcs);
                        }
                    }
                });
            });
            return tcs.Task;
        }

        #endregion

        #region SteamInitialized

        /// <summary>
        /// Raised once per InitSteam call, on the thread that called InitSteam.
        /// </summary>
        public event EventHandler<SteamInitializedEventArgs> SteamInitialized;

        #endregion

        #region private

        /// <summary>
        /// Both overloads run the delegate now, on the caller's thread, under the API lock.
        /// </summary>
        private void InvokeSteamOperation(Action<ISteamAPIWrap> action) {
            _steamApi.Do(action);
        }

        private T InvokeSteamOperation<T>(Func<ISteamAPIWrap, T> action) {
            return _steamApi.Do(action);
        }

        /// <summary>
        /// Each download monitor callback is turned into its own reply message, carrying the id and
        /// the relevant state, progress or error data.
        /// </summary>
        private void HookDownloadMonitorEvents(ISteamAPIWrap api) {
            api.UGCDownloadMonitor.DownloadComplete += (sender, wrap) => {
                EnqueueReply(new UgcDownloadCompleteMessage(
                    new UgcDownloadCompleteEventArgs(wrap.PublishedId, wrap.Destination)));
            };

            api.UGCDownloadMonitor.DownloadFailed += (sender, wrap) => {
                EnqueueReply(new UgcDownloadFailedMessage(
                    new UgcDownloadFailedArgs(
                        wrap.PublishedId,
                        wrap.ErrorCode,
                        wrap.ErrorMessage,
                        wrap.SteamErrorCode)));
            };

            api.UGCDownloadMonitor.DownloadItemComplete += (sender, wrap) => {
                EnqueueReply(new UgcDownloadItemCompleteMessage(
                    new UgcItemDownloadCompleteEventArgs(wrap.PublishedId)));
            };

            api.UGCDownloadMonitor.DownloadProgressChanged += (sender, wrap) => {
                EnqueueReply(new UgcDownloadProgressChangedMessage(
                    new UgcDownloadProgressArgs(wrap.PublishedId, wrap.DownloadProgress, null)));
            };

            api.UGCDownloadMonitor.DownloadStarted += (sender, wrap) => {
                EnqueueReply(new UgcDownloadStartedMessage(
                    new UgcDownloadStartedArgs(wrap.PublishedId)));
            };

            api.UGCDownloadMonitor.ItemStatusChanged += (sender, wrap) => {
                EnqueueReply(new UgcItemStatusChangedMessage(
                    new UgcItemStateChangedEventArgs(wrap.PublishedId, wrap.OldState, wrap.NewState)));
            };
        }

        /// <summary>
        /// Runs inside _steamApi.Do. The init result is logged either way; content lists are loaded
        /// and the event hooks attached only when the wrapper reports success.
        /// </summary>
        private bool InitCore(ManagerConfigWrap cfg, string contentListCacheDirectoryPath, ISteamAPIWrap api) {
            InitResult status = api.Init(cfg);
            Logger.InfoFormat("Steam init result: {0}", status);
            if (api.IsInitialized == false) {
                return false;
            }
            api.LoadContentLists(contentListCacheDirectoryPath);
            HookToSteamStatusEvents(api);
            HookFileDownloaderEvents(api);
            HookSubscriptionEvents(api);
            HookItemDetailsEvents(api);
            HookAuthorNameServiceEvents(api);
            HookGameJoin(api);
            return true;
        }

        private void HookGameJoin(ISteamAPIWrap api) {
            api.GameJoinCallback.OnGameJoinRequested += (sender, args) => {
                EnqueueReply(new GameJoinRequestedMessage(args));
            };
        }

        private void HookAuthorNameServiceEvents(ISteamAPIWrap api) {
            api.AuthorNameService.AuthorNameRetrieved += (sender, args) => {
                EnqueueReply(new AuthorNameRetrievedMessage(args));
            };
        }

        private void HookToSteamStatusEvents(ISteamAPIWrap api) {
            api.SteamStatusChecker.StatusChanged += (sender, args) => {
                EnqueueReply(new SteamClientStatusChangedMessage(
                    new ClientStatusChangedEventArgs(
                        args.CurrentState.IsRunning,
                        args.CurrentState.IsOnline)));
            };
        }

        /// <summary>
        /// Matching completion sources are collected and their key removed under the lock, then
        /// completed outside it. Each gets its own reply, built from the same received list.
        /// </summary>
        private void HookItemDetailsEvents(ISteamAPIWrap api) {
            api.DetailClient.DetailsReceived += (sender, args) => {
                var tasksToComplete = new HashSet<TaskCompletionSource<UgcDetailReply>>();
                lock (_ugcDetailRequests) {
                    if (_ugcDetailRequests.ContainsKey(args.RequestId)) {
                        tasksToComplete.AddRange(_ugcDetailRequests[args.RequestId]);
                        _ugcDetailRequests.Remove(args.RequestId);
                    }
                }
                if (tasksToComplete.Any()) {
                    foreach (TaskCompletionSource<UgcDetailReply> task in tasksToComplete) {
                        var reply = new UgcDetailReply(args.List.Select(SteamFileInfo.FromWrapper).ToHashSet());
                        task.SetResult(reply);
                    }
                }
                // The message is queued whether or not any task was waiting on this request.
                EnqueueReply(new UgcDetailRecievedMessage(new UgcDetailsEventArgs(args)));
            };

            // Failed detail requests only log and queue a message; any task waiting on the request
            // is left as it is.
            api.DetailClient.DetailsFailed += (sender, args) => {
                Logger.Debug("Steam UGC details failed");
                EnqueueReply(new UgcDetailFailedMessage(args));
            };
        }

        /// <summary>
        /// Subscribed and SubscribeFailed each get two handlers: one settles the pending
        /// SubscribeAsync tasks and one queues a mediator message.
        /// </summary>
        private void HookSubscriptionEvents(ISteamAPIWrap api) {
            api.SubscribedListChanged += (sender, args) => {
                EnqueueReply(new SubscribedContentListChangedMessage(args));
            };

            api.AddonListChanged += (sender, args) => {
                EnqueueReply(new AddonListChangedMessage(args));
            };

            api.Subscribed += (s, e) => {
                Logger.DebugFormat("Item subscribed: id={0}", e.PublishedId);
                lock (_subscriptions) {
                    if (_subscriptions.ContainsKey(e.PublishedId)) {
                        foreach (var tcs in _subscriptions[e.PublishedId]) {
                            tcs.TrySetResult(true);
                        }
                        // Clearing the set keeps sources that have already fired from being set
                        // again by a later event for the same id.
                        _subscriptions[e.PublishedId].Clear();
                    }
                }
            };

            api.Subscribed += (sender, args) => {
                EnqueueReply(new WorkshopItemSubscribedMessage(args));
            };

            api.SubscribeFailed += (s, e) => {
                lock (_subscriptions) {
                    Logger.ErrorFormat("Item subscribe failed: id={0}, error={1}", e.PublishedId, e.ErrorCode);
                    if (_subscriptions.ContainsKey(e.PublishedId)) {
                        foreach (var tcs in _subscriptions[e.PublishedId]) {
                            tcs.TrySetResult(false);
                        }
                        _subscriptions[e.PublishedId].Clear();
                    }
                }
            };

            api.SubscribeFailed += (sender, args) => {
                EnqueueReply(new WorkshopItemSubscriptionFailedMessage(args));
            };

            api.Unsubscribed += (sender, args) => {
                EnqueueReply(new WorkshopItemUnsubscribedMessage(args));
            };

            api.UnsubscribeFailed += (sender, args) => {
                EnqueueReply(new WorkshopItemUnsubscriptionFailedMessage(args));
            };
        }

        private void HookFileDownloaderEvents(ISteamAPIWrap api) {
            api.FileDownloader.CopyComplete += (sender, args) => {
                EnqueueReply(new FileDownloaderCopyCompleteMessage(args));
            };

            api.FileDownloader.CopyFailed += (sender, args) => {
                EnqueueReply(new FileDownloaderCopyFailedMessage(args));
            };

            api.FileDownloader.DownloadProgressChanged += (sender, args) => {
                EnqueueReply(new FileDownloaderDownloadProgressChangedMessage(args));
            };

            api.FileDownloader.DownloadFailed += (sender, args) => {
                EnqueueReply(new FileDownloaderDownloadFailedMessage(args));
            };
        }

        /// <summary>
        /// Handlers call this from whatever thread raises them; delivery waits for the next
        /// AfterTick.
        /// </summary>
        private void EnqueueReply(SteamReplyMessage message) {
            _replies.Enqueue(message);
        }

        /// <summary>
        /// Keeps dequeuing until the queue is empty, so messages added during the drain go out in
        /// the same tick. Each send is keyed by the message's runtime type, and a failing send is
        /// logged without stopping the others.
        /// </summary>
        private void SteamApiRunnerOnAfterTick(object sender, EventArgs e) {
            if (_replies.IsEmpty == false) {
                SteamReplyMessage message;
                while (_replies.TryDequeue(out message)) {
                    try {
                        _mediator.Send(message.GetType(), message);
                    } catch (Exception ex) {
                        Logger.Error(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Both factory methods create their service inside the API lock.
        /// </summary>
        public MatchmakingServiceWrap CreateMatchmakingServiceWrap() {
            return _steamApi.Do(t => t.CreateMatchmakingService());
        }

        public ServerRulesServiceWrap CreateRulesManagerWrap() {
            return _steamApi.Do(t => t.CreateServerRulesService());
        }

        /// <summary>
        /// Same fetch as GetAddonContentList, without the logging; used by the thread-pool path.
        /// </summary>
        private List<SteamFileInfoWrap> GetAddonContentListInternal() {
            return InvokeSteamOperation(api => api.GetAddonContentList());
        }

        #endregion

    }
}
