// Stand-in for the maker's SteamLayerWrap assembly, which wraps the Steam client (a host program
// that is not rebuilt here). Plain data returned by UGCDownloadMonitorWrap: an item's state, its
// install folder and its download progress, all computed from the stand-in's state folder.
namespace SteamLayerWrap
{
    public class UGCItemStateWrap
    {
        public ulong PublishedId { get; set; }

        public bool IsInstalled { get; set; }

        public bool IsQueued { get; set; }

        public bool IsDownloading { get; set; }

        public bool IsUpdateNeeded { get; set; }

        public bool IsLegacyItem { get; set; }

        public override string ToString()
        {
            return string.Format("{{ id={0}, installed={1}, queued={2}, downloading={3}, updateNeeded={4}, legacy={5} }}",
                PublishedId, IsInstalled, IsQueued, IsDownloading, IsUpdateNeeded, IsLegacyItem);
        }
    }

    public class UGCInstallInfoWrap
    {
        public string InstallPath { get; set; }
    }

    public class DownloadProgressWrap
    {
        public DownloadProgressWrap()
        {
        }

        /// <param name="complete">Whether Percentage is 1 even when total is 0.</param>
        public DownloadProgressWrap(ulong done, ulong total, bool complete)
        {
            Done = done;
            Total = total;
            Percentage = total > 0 ? (float) ((double) done / total) : (complete ? 1f : 0f);
        }

        /// <summary>Bytes downloaded.</summary>
        public ulong Done { get; set; }

        /// <summary>Bytes in all.</summary>
        public ulong Total { get; set; }

        /// <summary>Fraction done, 0 to 1 (1 when complete).</summary>
        public float Percentage { get; set; }

        public override string ToString()
        {
            return Done + "/" + Total;
        }
    }
}
