namespace Launcher.Steam
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Servers;
    using SteamLayerWrap;
    using Utils;
    using Utils.Threading;

    /// <summary>
    /// The launcher's single access point to Steam, used for workshop content, downloads, servers
    /// and user data.
    /// </summary>
    public interface ILauncherSteamFacade
    {
        /// <summary>
        /// Indicates that Steam service provider is ready to work.
        /// </summary>
        event EventHandler<SteamInitializedEventArgs> SteamInitialized;

        BatchSubscriber BatchSubscriber { get; }

        ISteamUgcMonitor UgcMonitor { get; }

        AuthorNameServiceWrap AuthorService { get; }

        uint AppID { get; }

        bool IsSteamInitialized { get; }

        bool IsSteamClientRunning { get; }

        bool IsOnline { get; }

        IServerBrowserService ServerBrowserService { get; }

        /// <summary>
        /// Set the context before InitSteam, so that callbacks arrive on the right thread.
        /// </summary>
        void SetSynchronizationContext(IContext context);
        /// <summary>
        /// gameVersion may be null.
        /// </summary>
        void InitSteam(ManagerConfigWrap cfg, string contentListCacheDirectoryPath, [CanBeNull] Version gameVersion);

        void StartDownloadByHandle(ulong handle, ulong publishedId, string path);

        void CancelDownload(ulong handle);

        /// <summary>
        /// Cancels several downloads at once.
        /// </summary>
        void CancelDownload(params ulong[] handles);
        bool GetSteamIsOnline();
        void Subscribe(ulong publishedId);
        void UnsubscribeById(ulong publishedId);
        IEnumerable<SteamFileInfoWrap> GetAddonContentList();

        /// <summary>
        /// Gets SteamUGC subscribed items in background thread. Active thread is waited until background thread finishes.
        /// </summary>
        Task<IEnumerable<SteamFileInfoWrap>> GetSubscribedContentListAsync();

        string GetCurrentGameLanguage();

        /// <summary>
        /// Pass the same cache path given to InitSteam, so the content list can be saved.
        /// </summary>
        void Shutdown(string contentListCacheDirectoryPath);

        /// <summary>
        /// Pair each suppress call with a resume call.
        /// </summary>
        void SuppressChangeNotifications();

        void ResumeChangeNotifications();

        bool GetIsSteamRunning();

        string GetCurrentBranchName();

        int GetCurrentAppBuildId();

        /// <summary>
        /// Subscribes to SteamUGC extension with given publish identifier.
        /// </summary>
        /// <param name="publishedId">Publish identifier of the extension.</param>
        /// <returns><b>true</b> when successful, exceptional state otherwise.</returns>
        /// <remarks>This method does not dispatch. Use from background thread or wrap in <see cref="Task"/>.</remarks>
        Task<bool> SubscribeAsync(ulong publishedId);

        /// <summary>
        /// Subscribes to SteamUGC extension with given publish identifier.
        /// </summary>
        /// <param name="publishedId">Publish identifier of the extension.</param>
        /// <param name="cancellationToken">Token that can break the wait for Steam operation finished callback.</param>
        /// <returns><b>true</b> when successful, exceptional state otherwise.</returns>
        /// <remarks>This method does not dispatch. Use from background thread or wrap in <see cref="Task"/>.</remarks>
        Task<bool> SubscribeAsync(ulong publishedId, System.Threading.CancellationToken cancellationToken);

        void RequestUgcDetail(ulong[] publishedIds, UgcDetailRequestFlags flags);
        Task<UgcDetailReply> RequestUgcDetailAsync(ulong[] publishedIds, UgcDetailRequestFlags flags);

        bool IsDlcInstalled(uint appId);

        bool IsAppSubscribed(uint appId);

        /// <summary>
        /// With missingFilesOnly set, only missing files are checked and not altered ones.
        /// </summary>
        bool MarkContentCorrupt(bool missingFilesOnly);

        ulong GetUserSteamId();

        MatchmakingServiceWrap CreateMatchmakingServiceWrap();

        ServerRulesServiceWrap CreateRulesManagerWrap();

        /// <summary>
        /// Lock on this object around calls that must not interleave.
        /// </summary>
        object SyncRoot { get; }

        SteamUserNamesService UserNamesService { get; }
        void SetSpeed(SteamFacadeUpdateSpeed steamFacadeUpdateSpeed);
        IList<ulong> GetSubscribedItems();

        int GetSubscribedItemsCount();

        /// <summary>
        /// The tag names the subscriber instance.
        /// </summary>
        BatchSubscriber CreateSubscriber(string tag);
    }
}
