/*
 * Mutable state of one workshop item: flags, install directory and byte counts. From builds one
 * from a Steam state wrapper, UpdateFrom copies another status onto this one, and FlagsDifferent
 * compares everything except sizes.
 */
using SteamLayerWrap;

namespace Launcher.Steam
{
    public class UgcItemStatus
    {
        public string InstallDir { get; set; }
        public ulong PublishedId { get; private set; }
        public ulong? TotalSize { get; set; }
        public ulong DownloadedSize { get; set; }
        public string DisplayName { get; set; }

        /// <summary>
        /// The space required is kept as TotalSize; the download status reads a null total as 0
        /// bytes.
        /// </summary>
        public UgcItemStatus(ulong id, ulong? fileSystemSpaceRequired) : this()
        {
            PublishedId = id;
            TotalSize = fileSystemSpaceRequired;
        }

        public UgcItemStatus(ulong id) : this(id, null)
        { 
        }

        /// <summary>
        /// Sets only the flags; PublishedId and DownloadedSize stay 0, and TotalSize stays null.
        /// </summary>
        public UgcItemStatus(bool isInstalled, bool isQueued, bool isBeingDownloaded, bool isLegacy) : this()
        {
            IsInstalled = isInstalled;
            IsQueued = isQueued;
            IsBeingDownloaded = isBeingDownloaded;
            IsLegacyItem = isLegacy;
        }

        protected UgcItemStatus()
        {
        }

        public bool IsInstalled { get; set; }

        public bool IsBeingDownloaded { get; set; }

        public bool IsQueued { get; set; }

        public bool IsLegacyItem { get; set; }

        public bool IsManualDownloadPending { get; set; }

        public static UgcItemStatus From(UGCItemStateWrap w)
        {
            // The wrapper's flags map crosswise: its queued flag becomes IsManualDownloadPending,
            // and its update-needed flag becomes IsQueued. Sizes start at 0 with no install
            // directory.
            var s = new UgcItemStatus
            {
                IsManualDownloadPending = w.IsQueued,
                PublishedId = w.PublishedId,
                IsInstalled = w.IsInstalled,
                IsQueued = w.IsUpdateNeeded,
                IsBeingDownloaded = w.IsDownloading,
                InstallDir = null,
                DownloadedSize = 0,
                TotalSize = 0,
                IsLegacyItem = w.IsLegacyItem
            };

            return s;
        }

        /// <summary>
        /// Copies every field except PublishedId and DisplayName, so the target keeps its identity
        /// and name.
        /// </summary>
        public void UpdateFrom(UgcItemStatus status)
        {
            IsQueued = status.IsQueued;
            IsBeingDownloaded = status.IsBeingDownloaded;
            IsInstalled = status.IsInstalled;
            InstallDir = status.InstallDir;
            DownloadedSize = status.DownloadedSize;
            TotalSize = status.TotalSize;
            IsLegacyItem = status.IsLegacyItem;
            IsManualDownloadPending = status.IsManualDownloadPending;
        }

        public bool FlagsDifferent(UgcItemStatus status)
        {
            // Sizes are left out, so progress-only changes report no difference; InstallDir is
            // compared by string value.
            return IsInstalled != status.IsInstalled || IsQueued != status.IsQueued || IsBeingDownloaded != status.IsBeingDownloaded || IsLegacyItem != status.IsLegacyItem || IsManualDownloadPending != status.IsManualDownloadPending || InstallDir != status.InstallDir;
        }

        public override string ToString()
        {
            // Example: installed and queued with no directory gives "{ flags=[IQ   ], dir=(not
            // set) }".
            return "{ flags=[" + (IsInstalled ? "I" : " ") + (IsQueued ? "Q" : " ") + (IsBeingDownloaded ? "D" : " ") + (IsLegacyItem ? "L" : " ") + (IsManualDownloadPending ? "M" : " ") + "], dir=" + (InstallDir ?? "(not set)") + " }";
        }
    }
}
