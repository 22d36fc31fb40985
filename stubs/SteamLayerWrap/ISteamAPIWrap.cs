// Stand-in for the maker's SteamLayerWrap assembly, which wraps the Steam client (a host program
// that is not rebuilt here). This file declares the wrapper's main interface with the members the
// launcher uses; SteamAPIWrap implements it over the stand-in's state folder.
namespace SteamLayerWrap
{
    using System;
    using System.Collections.Generic;

    public interface ISteamAPIWrap
    {
        InitResult Init(ManagerConfigWrap config);

        bool IsInitialized { get; }

        bool IsSteamRunning { get; }

        bool IsSteamOnline { get; }

        uint AppID { get; }

        ulong UserAccountId { get; }

        void Shutdown();

        /// <summary>Raises the answers queued since the last call (the stand-in's callback pump).</summary>
        void RunCallbacks();

        void LoadContentLists(string directoryPath);

        void SaveContentLists(string directoryPath);

        void SetRaiseSubscribedItemsListChanged(bool raise);

        void SetRaiseAddonListChanged(bool raise);

        void SetRaisePublishedItemsListChanged(bool raise);

        List<SteamFileInfoWrap> GetAddonContentList();

        IList<ulong> GetSubscribedItems();

        int GetSubscribedItemsCount();

        void Subscribe(ulong publishedId);

        void Unsubscribe(ulong publishedId);

        void RequestWorkhopIds(uint startOffset, uint count, SteamTagListWrap tags);

        event EventHandler<SubscribeArgs> Subscribed;

        event EventHandler<PublishedFailedArgs> SubscribeFailed;

        event EventHandler<SubscribeArgs> Unsubscribed;

        event EventHandler<PublishedFailedArgs> UnsubscribeFailed;

        event EventHandler<ContentListChangedArgs> SubscribedListChanged;

        event EventHandler<ContentListChangedArgs> AddonListChanged;

        event EventHandler<WorkshopIdsArgs> WorkshopIdsRecieved;

        FileDownloaderWrap FileDownloader { get; }

        UGCDownloadMonitorWrap UGCDownloadMonitor { get; }

        UGCDetailClientWrap DetailClient { get; }

        AuthorNameServiceWrap AuthorNameService { get; }

        GameJoinCallbackWrap GameJoinCallback { get; }

        SteamAppsWrap SteamApps { get; }

        SteamStatusCheckerWrap SteamStatusChecker { get; }

        MatchmakingServiceWrap MatchmakingService { get; }

        ServerRulesServiceWrap ServerRulesService { get; }

        ServerFavoritesServiceWrap ServerFavoritesService { get; }

        MatchmakingServiceWrap CreateMatchmakingService();

        ServerRulesServiceWrap CreateServerRulesService();
    }
}
