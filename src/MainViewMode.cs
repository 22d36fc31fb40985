namespace Launcher
{
    /// <summary>
    /// Dictates what is in bottom part of form using MainView, BattleyeGape and LauncherSettings controls
    /// </summary>
    public enum MainViewMode
    {
        /// <summary>
        /// Default, the form is empty with only navigation bar at top
        /// </summary>
        None,

        /// <summary>
        /// MainView is visible
        /// </summary>
        News,

        /// <summary>
        /// The old main window that started everything
        /// </summary>
        Parameters,

        /// <summary>
        /// Addon management tools Subscribe and Status
        /// </summary>
        Addons,
        /// <summary>
        /// Options has no summary here, and OptionsGeneral and OptionsMods below are the more
        /// specific settings pages.
        /// </summary>
        Options,

        /// <summary>
        /// For BattlEye status notification only
        /// </summary>
        BattlEyeStatus,

        /// <summary>
        /// New all application settings
        /// </summary>
        OptionsGeneral,

        /// <summary>
        /// Mods
        /// </summary>
        OptionsMods,
        /// <summary>
        /// Servers and Dashboard are the newer pages, each with its own entry in the navigation
        /// bar.
        /// </summary>
        Servers,
        Dashboard,
    }
}
