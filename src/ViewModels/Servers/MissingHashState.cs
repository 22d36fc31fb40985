namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// Identifies servers that could not be connected to
    /// due to missing hash or a time-out.
    /// </summary>
    public class MissingHashState : IServerState
    {
        /// <summary>
        /// Marker state with no data; its type alone identifies the condition.
        /// </summary>
        public MissingHashState()
        {
        }
    }
}
