/*
 * Mutable bag of counts and flags, where three flags mark which of three data sources have been
 * filled and AllIsSet reports when all three have.
 */
namespace Launcher.ViewModels
{
    internal class StatsSummary
    {
        public bool EmDataSet { get; set; }
        public bool SteamDataSet { get; set; }
        public bool BaDataSet { get; set; }
        /// <summary>
        /// True only when every one of the three data-set flags is set, and false while any remains
        /// unset.
        /// </summary>
        public bool AllIsSet => EmDataSet && SteamDataSet && BaDataSet;

        public bool Processed { get; set; }
        public int TotalMods { get; set; }
        public int TotalLocalMods { get; set; }
        public int WatchedLocalPathsCount { get; set; }
        public int TotalWorkshopMods { get; set; }
        public int TotalPresets { get; set; }
        public bool SteamInitialized { get; set; }
        public bool SteamIsOnline { get; set; }
        public bool SteamClientIsRunning { get; set; }
        public bool SelrovelAccountLinked { get; set; }
        public bool ConnectedToUnits { get; set; }
    }
}
