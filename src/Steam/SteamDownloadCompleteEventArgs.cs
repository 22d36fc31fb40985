/*
 * Event data carrying the download queue item that finished, set once at construction.
 */
using System;

namespace Launcher.Steam
{
    internal class SteamDownloadCompleteEventArgs : EventArgs
    {
        public DownloadQueueItem DownloadQueueItem { get; private set; }

        public SteamDownloadCompleteEventArgs(DownloadQueueItem downloadQueueItem)
        {
            DownloadQueueItem = downloadQueueItem;
        }
    }
}
