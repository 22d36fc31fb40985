// Stand-in for the maker's SteamLayerWrap assembly, which wraps the Steam client (a host program
// that is not rebuilt here). SteamAPIWrap answers from the state folder (see StandInState):
// subscriptions live in subscribed.txt, workshop items are the folders under items/, and
// subscribe/unsubscribe/download answers are raised from RunCallbacks (SteamAPIRunner's tick).
namespace SteamLayerWrap
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class SteamAPIWrap : ISteamAPIWrap
    {
        /// <summary>The app id the stand-in reports (the launcher's own constant for its game).</summary>
        public const uint DefaultAppId = 107410;

        /// <summary>The user id the stand-in reports.</summary>
        public const ulong DefaultUserAccountId = 1;

        private readonly StandInState _state;
        private readonly CallbackPump _pump = new CallbackPump();
        private bool _raiseSubscribedListChanged = true;
        private bool _raiseAddonListChanged = true;
        private bool _raisePublishedListChanged = true;

        public SteamAPIWrap()
            : this(StandInState.FromEnvironment())
        {
        }

        private SteamAPIWrap(StandInState state)
        {
            _state = state;
            SteamApps = new SteamAppsWrap(_state);
            SteamStatusChecker = new SteamStatusCheckerWrap(_state, _pump);
            FileDownloader = new FileDownloaderWrap(_state, _pump);
            UGCDownloadMonitor = new UGCDownloadMonitorWrap(_state, _pump);
            DetailClient = new UGCDetailClientWrap(_state, _pump, DefaultAppId);
            AuthorNameService = new AuthorNameServiceWrap(_state, _pump);
            GameJoinCallback = new GameJoinCallbackWrap(_pump);
            ServerFavoritesService = new ServerFavoritesServiceWrap(_state);
            MatchmakingService = CreateMatchmakingService();
            ServerRulesService = CreateServerRulesService();
        }

        /// <summary>The state folder this instance reads (STEAM_STANDIN_DIR or its default).</summary>
        public string StateDirectory
        {
            get { return _state.RootDirectory; }
        }

        #region init and status

        public bool IsInitialized { get; private set; }

        public bool IsSteamRunning
        {
            get { return SteamStatusChecker.CurrentState.IsRunning; }
        }

        public bool IsSteamOnline
        {
            get { return SteamStatusChecker.CurrentState.IsOnline; }
        }

        public uint AppID
        {
            get { return DefaultAppId; }
        }

        public ulong UserAccountId
        {
            get { return DefaultUserAccountId; }
        }

        /// <summary>Succeeds when the state folder can be created.</summary>
        public InitResult Init(ManagerConfigWrap config)
        {
            if (!_state.TryCreate())
            {
                IsInitialized = false;
                AuthorNameService.IsInitialized = false;
                return InitResult.StateFolderUnavailable;
            }
            IsInitialized = true;
            AuthorNameService.IsInitialized = true;
            SteamStatusChecker.Start();
            return InitResult.Success;
        }

        public void Shutdown()
        {
            IsInitialized = false;
            AuthorNameService.IsInitialized = false;
            SteamStatusChecker.Stop();
        }

        public void RunCallbacks()
        {
            _pump.Run();
        }

        /// <summary>The stand-in keeps no content-list cache; its state folder is the only store.</summary>
        public void LoadContentLists(string directoryPath)
        {
        }

        public void SaveContentLists(string directoryPath)
        {
        }

        public void SetRaiseSubscribedItemsListChanged(bool raise)
        {
            _raiseSubscribedListChanged = raise;
        }

        public void SetRaiseAddonListChanged(bool raise)
        {
            _raiseAddonListChanged = raise;
        }

        /// <summary>Stored only: the stand-in has no published-items list.</summary>
        public void SetRaisePublishedItemsListChanged(bool raise)
        {
            _raisePublishedListChanged = raise;
        }

        #endregion

        #region workshop

        /// <summary>Details of the subscribed items that are present in the state folder.</summary>
        public List<SteamFileInfoWrap> GetAddonContentList()
        {
            return _state.ReadSubscribed()
                .Where(_state.IsPresent)
                .Select(t => _state.BuildFileInfo(t, DefaultAppId))
                .ToList();
        }

        public IList<ulong> GetSubscribedItems()
        {
            return _state.ReadSubscribed();
        }

        public int GetSubscribedItemsCount()
        {
            return _state.ReadSubscribed().Count;
        }

        /// <summary>
        /// Adds the id to subscribed.txt. On the next tick Subscribed (and the list-changed events
        /// that are switched on) is raised, then the item's download: it completes when the item is
        /// present in the state folder and fails otherwise. Id 0 raises SubscribeFailed.
        /// </summary>
        public void Subscribe(ulong publishedId)
        {
            if (publishedId == 0)
            {
                _pump.Post(this, () => SubscribeFailed?.Invoke(this, new PublishedFailedArgs(publishedId, 1)));
                return;
            }
            _state.SetSubscribed(publishedId, true);
            _pump.Post(this, () =>
            {
                Subscribed?.Invoke(this, new SubscribeArgs(publishedId));
                RaiseListsChanged();
            });
            UGCDownloadMonitor.QueueDownload(publishedId);
        }

        /// <summary>
        /// Removes the id from subscribed.txt; on the next tick Unsubscribed, the item's state
        /// change and the list-changed events that are switched on are raised. Id 0 raises
        /// UnsubscribeFailed.
        /// </summary>
        public void Unsubscribe(ulong publishedId)
        {
            if (publishedId == 0)
            {
                _pump.Post(this, () => UnsubscribeFailed?.Invoke(this, new PublishedFailedArgs(publishedId, 1)));
                return;
            }
            UGCItemStateWrap oldState = UGCDownloadMonitor.GetItemStateDirect(publishedId);
            _state.SetSubscribed(publishedId, false);
            UGCDownloadMonitor.ForgetDownload(publishedId);
            _pump.Post(this, () =>
            {
                Unsubscribed?.Invoke(this, new SubscribeArgs(publishedId));
                UGCDownloadMonitor.RaiseStatusChanged(publishedId, oldState);
                RaiseListsChanged();
            });
        }

        /// <summary>
        /// Answers on the next tick with the ids of the items present in the state folder, sorted,
        /// whose metadata tags contain any of the given tags (all items when no tag is given or an
        /// item has no tags), paged by startOffset and count.
        /// </summary>
        public void RequestWorkhopIds(uint startOffset, uint count, SteamTagListWrap tags)
        {
            List<string> wanted = tags != null ? tags.ToList() : new List<string>();
            _pump.Post(this, () =>
            {
                List<ulong> all = _state.GetPresentItemIds()
                    .Where(id => MatchesTags(id, wanted))
                    .ToList();
                List<ulong> page = all.Skip((int) Math.Min(startOffset, (uint) int.MaxValue))
                    .Take((int) Math.Min(count, (uint) int.MaxValue))
                    .ToList();
                WorkshopIdsRecieved?.Invoke(this, new WorkshopIdsArgs(page, page.Count, (uint) all.Count));
            });
        }

        private bool MatchesTags(ulong id, List<string> wanted)
        {
            if (wanted.Count == 0)
            {
                return true;
            }
            ItemMetadata meta = _state.ReadMetadata(id);
            if (meta == null || meta.Tags == null || meta.Tags.Count == 0)
            {
                return true;
            }
            return meta.Tags.Any(t => wanted.Contains(t, StringComparer.OrdinalIgnoreCase));
        }

        private void RaiseListsChanged()
        {
            if (!_raiseSubscribedListChanged && !_raiseAddonListChanged)
            {
                return;
            }
            List<SteamFileInfoWrap> list = GetAddonContentList();
            if (_raiseSubscribedListChanged)
            {
                SubscribedListChanged?.Invoke(this, new ContentListChangedArgs(list));
            }
            if (_raiseAddonListChanged)
            {
                AddonListChanged?.Invoke(this, new ContentListChangedArgs(list));
            }
        }

        public event EventHandler<SubscribeArgs> Subscribed;

        public event EventHandler<PublishedFailedArgs> SubscribeFailed;

        public event EventHandler<SubscribeArgs> Unsubscribed;

        public event EventHandler<PublishedFailedArgs> UnsubscribeFailed;

        public event EventHandler<ContentListChangedArgs> SubscribedListChanged;

        public event EventHandler<ContentListChangedArgs> AddonListChanged;

        public event EventHandler<WorkshopIdsArgs> WorkshopIdsRecieved;

        #endregion

        #region services

        public FileDownloaderWrap FileDownloader { get; private set; }

        public UGCDownloadMonitorWrap UGCDownloadMonitor { get; private set; }

        public UGCDetailClientWrap DetailClient { get; private set; }

        public AuthorNameServiceWrap AuthorNameService { get; private set; }

        public GameJoinCallbackWrap GameJoinCallback { get; private set; }

        public SteamAppsWrap SteamApps { get; private set; }

        public SteamStatusCheckerWrap SteamStatusChecker { get; private set; }

        public MatchmakingServiceWrap MatchmakingService { get; private set; }

        public ServerRulesServiceWrap ServerRulesService { get; private set; }

        public ServerFavoritesServiceWrap ServerFavoritesService { get; private set; }

        public MatchmakingServiceWrap CreateMatchmakingService()
        {
            return new MatchmakingServiceWrap(_state, _pump);
        }

        public ServerRulesServiceWrap CreateServerRulesService()
        {
            return new ServerRulesServiceWrap(_state, _pump);
        }

        #endregion

        #region test only

        /// <summary>
        /// Test only: marks an app or DLC as owned and installed (or not). Nothing in the launcher
        /// calls this; without it every app answers "not owned".
        /// </summary>
        public void SetOwnedForTest(uint appId, bool owned)
        {
            SteamApps.SetOwnedForTest(appId, owned);
        }

        #endregion
    }
}
