namespace Launcher.Steam
{
    /// <summary>
    /// The download manager's summary for the view.
    /// </summary>
    public interface ISteamDownloadManagerStatus
    {
        /// <summary>
        /// Clears the summary once the queue is empty.
        /// </summary>
        void Reset();
    }
}
