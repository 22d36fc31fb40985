using System;
using System.Threading;

namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// Where a server browser tab gets its servers from.
    /// </summary>
    public interface IServerListSource
    {
        /// <summary>
        /// Raised with each batch of newly listed servers.
        /// </summary>
        event EventHandler<ServerListSourceExtendedRawEventArgs> ExpandedRaw;

        event EventHandler Completed;

        /// <summary>
        /// Starts listing the servers again; they arrive through <see cref="ExpandedRaw"/>.
        /// </summary>
        void RefreshAsync(CancellationToken cancellationToken);
    }
}
