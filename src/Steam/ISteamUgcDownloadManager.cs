namespace Launcher.Steam
{
    using System;
    using System.Collections.Generic;
    using Launcher.Extensions;
    using Launcher.Extensions.Models;

    /// <summary>
    /// Follows the workshop items of the Steam extension storage through download and install.
    /// </summary>
    internal interface ISteamUgcDownloadManager
    {
        event EventHandler<UgcDownloadCompleteEventArgs> UgcDownloadComplete;

        event EventHandler<UgcDownloadProgressArgs> UgcDownloadProgressChanged;

        SynchronizedCollection<UgcItemStatus> UgcItemsList { get; }

        /// <summary>
        /// Gives the manager its storage; call before <see cref="Init"/>.
        /// </summary>
        void SetExtensionStorage(SteamExtensionStorage extensionStorage);

        void Init(SteamExtensionStorage extensionStorage);

        bool ForceDownload(ulong publishedId, DownloadPriority priority = DownloadPriority.Normal);

        void ForceRefreshItemState(ulong publishedId);

        void ForceRefreshItemState(ulong publishedId, ExtensionInfo overrideExtensionInfo);
    }
}
