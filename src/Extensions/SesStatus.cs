namespace Launcher.Extensions
{
    /// <summary>
    /// Created comes first, then Preloaded, then one of the connection states.
    /// </summary>
    public enum SesStatus
    {
        /// <summary>
        /// Just created. There is no game instance or user settings loaded
        /// </summary>
        Created = 0,
        Preloaded,
        Connected,
        Offline,
        Disconnected
    }
}
