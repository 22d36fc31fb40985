namespace Launcher.Steam
{
    using System;

    /// <summary>
    /// Downloads files by their Steam handles, one primary item at a time or in the background.
    /// </summary>
    internal interface ISteamDownloadManager
    {
        event EventHandler<SteamDownloadCompleteEventArgs> BackgroundDownloadCompleted;

        Launcher.Extensions.SteamExtensionStorage ExtensionStorage { get; set; }

        /// <summary>
        /// Starts the primary queue.
        /// </summary>
        void Spin();

        void CancelDownload(ulong fileHandle);

        void CancelAllDownload();

        void EnqueueItemForBackgroundDownload(SteamFileIdentity steamFileIdentity, string destinationFolderPath);
    }
}
