using JetBrains.Annotations;
using Launcher.ViewModels;

namespace Launcher.Statistics.Events
{

    /// <summary>
    /// Defines the launcher services initialized event.
    /// </summary>
    [UsedImplicitly]
    [Event("launcherServicesInitialized")]
    class LauncherServicesInitialized : AnalyticsEventBase
    {

        /// <summary>
        /// Gets or sets a value indicating whether extension manager data was set.
        /// </summary>
        [Parameter("flag_extensions_data_set")]
        public AnalyticsBool ExtensionManagerDataSet { get; set; }

        /// <summary>
        /// Gets or sets the number of Steam Workshop addons the user is subscribed to.
        /// </summary>
        [Parameter("cnt_extensions_workshop")]
        public int SteamModsCount { get; set; }

        /// <summary>
        /// Gets or sets the number of local extensions installed.
        /// </summary>
        [Parameter("cnt_extensions_local")]
        public int LocalModsCount { get; set; }

        /// <summary>
        /// Gets or sets the number of watched folders configured.
        /// </summary>
        [Parameter("cnt_extensions_watched_folders")]
        public int WatchedFoldersCount { get; set; }

        /// <summary>
        /// Gets or sets the number of installation presets.
        /// </summary>
        [Parameter("cnt_extensions_presets")]
        public int PresetsCount { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether units data was set.
        /// </summary>
        [Parameter("flag_units_data_set")]
        public AnalyticsBool UnitsDataSet { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the user has a linked Selrovel account.
        /// </summary>
        [Parameter("flag_units_account_linked")]
        public TristateAnalyticsBool SelrovelAccountLinked { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether steam data was set.
        /// </summary>
        [Parameter("flag_steam_data_set")]
        public AnalyticsBool SteamDataSet { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the steam client is online.
        /// </summary>
        [Parameter("flag_steam_online")]
        public TristateAnalyticsBool SteamIsOnline { get; set; }

        /// <summary>
        /// Gets a value indicating whether the steam client is running.
        /// </summary>
        [Parameter("flag_steam_running")]
        public TristateAnalyticsBool SteamIsRunning { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether steam is initialized.
        /// "Initialized" in this context does not mean that the pipeline is open but that the steam library was initialized.
        /// </summary>
        [Parameter("flag_steam_initialized")]
        public TristateAnalyticsBool SteamIsInitialized { get; set; }

        /// <summary>
        /// Sets the extension data.
        /// </summary>
        /// <param name="steamModsCount">The steam mods count.</param>
        /// <param name="localModsCount">The local mods count.</param>
        /// <param name="watchedFoldersCount">The watched folders count.</param>
        /// <param name="presetsCount">The presets count.</param>
        public void SetExtensionData(int steamModsCount, int localModsCount, int watchedFoldersCount, int presetsCount)
        {
            // Marks the extension counts as filled in, so zero counts can be told apart from data
            // that was never set.
            ExtensionManagerDataSet = AnalyticsBool.True;
            SteamModsCount = steamModsCount;
            LocalModsCount = localModsCount;
            WatchedFoldersCount = watchedFoldersCount;
            PresetsCount = presetsCount;
        }

        /// <summary>
        /// Sets the units data.
        /// </summary>
        /// <param name="accountsLinked">if sets to <c>true</c> [accounts linked].</param>
        [UsedImplicitly]
        public void SetUnitsData(bool? accountsLinked)
        {
            UnitsDataSet = AnalyticsBool.True;
            // A null value is recorded as Unknown rather than false.
            SelrovelAccountLinked = accountsLinked.ToTristateAnalyticsBool();
        }

        /// <summary>
        /// Sets the steam data.
        /// </summary>
        /// <param name="isInitialized">If set to <c>true</c>, the steam client was initialized.</param>
        /// <param name="isRunning">If set to <c>true</c>, the steam client was running when the launcher was started.</param>
        /// <param name="isOnline">If set to <c>true</c>, the steam client was online when the launcher was started.</param>
        public void SetSteamData(bool isInitialized, bool isRunning, bool isOnline)
        {
            // Each Steam detail is recorded only if the step before it held: running is set only
            // when initialized, and online only when running.
            SteamDataSet = AnalyticsBool.True;
            SteamIsInitialized = isInitialized.ToTristateAnalyticsBool();

            // When not initialized, SteamIsRunning and SteamIsOnline keep their default values
            // instead of being set to false.
            if (!isInitialized)
                return;

            SteamIsRunning = isRunning.ToTristateAnalyticsBool();

            if (!isRunning)
                return;

            SteamIsOnline = isOnline.ToTristateAnalyticsBool();
        }
    }
}
