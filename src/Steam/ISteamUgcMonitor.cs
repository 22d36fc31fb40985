namespace Launcher.Steam
{
    using SteamLayerWrap;
    using Utils;

    /// <summary>
    /// The Steam client's view of workshop items: their states, install folders and downloads.
    /// </summary>
    public interface ISteamUgcMonitor
    {
        bool IsInitialized { get; }

        void Init(LockedWrapper<ISteamAPIWrap> steamApiWrap);

        UGCItemStateWrap GetItemStateDirect(ulong publishedId);

        UGCInstallInfoWrap GetInstallInfo(ulong publishedId);

        DownloadProgressWrap GetDownloadProgress(ulong publishedId);

        bool RequestItemDownload(ulong publishedId, DownloadPriority priority = DownloadPriority.Normal);
    }
}
