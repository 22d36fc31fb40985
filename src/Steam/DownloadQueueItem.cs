/*
 * Describes one Workshop download in a queue. The constructor fixes which file it is, its name,
 * total size and target folder, while progress, status and the downloaded path are set from
 * outside as the download proceeds.
 */
using System;
using Utils;

namespace Launcher.Steam
{
    public class DownloadQueueItem
    {
        public DownloadQueueItem([NotNull] SteamFileIdentity steamFileIdentity, [NotNull] string displayName, ulong bytesTotal, [NotNull] string destinationFolderPath)
        {
            // Identity, name and folder must not be null; BytesTotal may be any value, including
            // zero.
            if (steamFileIdentity == null) throw new ArgumentNullException("steamFileIdentity");
            if (displayName == null) throw new ArgumentNullException("displayName");
            if (destinationFolderPath == null) throw new ArgumentNullException("destinationFolderPath");

            SteamFileIdentity = steamFileIdentity;
            DisplayName = displayName;
            BytesTotal = bytesTotal;
            DestinationFolderPath = destinationFolderPath;
        }

        public SteamFileIdentity SteamFileIdentity { get; private set; }

        public string DisplayName { get; private set; }

        public ulong BytesTotal { get; private set; }

        public string DestinationFolderPath { get; private set; }

        public int BytesDownloaded { get; set; }

        /// <summary>
        /// Derived from Status rather than stored, so it can never disagree with it.
        /// </summary>
        public bool IsDownloading
        {
            get { return Status == DownloadItemStatus.DownloadInProgress; }
        }

        public DownloadItemStatus Status { get; set; }

        public string DownloadedFileSystemObject { get; set; }
    }
}
