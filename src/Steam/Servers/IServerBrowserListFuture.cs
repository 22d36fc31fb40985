namespace Launcher.Steam.Servers
{
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// The servers of one list query, reported as they arrive.
    /// </summary>
    public interface IServerBrowserListFuture
    {
        event EventHandler<FutureServerAddedEventArgs> FutureServerAdded;

        event EventHandler<EventArgs> FutureServerComplete;

        /// <summary>
        /// Completes when the query has ended; cancelled when its token fires first.
        /// </summary>
        Task CompletionTask { get; }
    }
}
