namespace Launcher.ViewModels.Units
{
    /// <summary>
    /// What the units dashboard shows.
    /// </summary>
    public enum UnitsViewStatus
    {
        None,
        InProgress,
        Ready,
        /// <summary>
        /// The player's Steam account is not connected to an account of the units site.
        /// </summary>
        NotConnected,
        SteamUserUnknown,
        Error
    }
}
