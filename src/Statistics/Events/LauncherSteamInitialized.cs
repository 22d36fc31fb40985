using JetBrains.Annotations;

namespace Launcher.Statistics.Events
{

    /// <summary>
    /// Defines a launcher steam initialized event.
    /// Note: Does not currently hold the sucessfulness of steam initialization since it can't be tracked early enough.
    /// </summary>
    [Event("launcherSteamInitialized")]
    class LauncherSteamInitialized : AnalyticsEventBase
    {

        /// <summary>
        /// Gets or sets a value indicating whether a linked selrovel account exists.
        /// </summary>
        [Parameter("flag_account_linked")]
        public AnalyticsBool LinkedSelrovelAccountExists { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether steam is online.
        /// </summary>
        [Parameter("flag_steam_online")]
        public AnalyticsBool SteamOnline { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether steam is running.
        /// </summary>
        [Parameter("flag_steam_running")]
        public AnalyticsBool SteamRunning { get; set; }
    }
}
