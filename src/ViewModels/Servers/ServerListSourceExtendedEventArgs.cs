using System;
using System.Collections.Generic;

namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// Event args carrying a set of server row view models.
    /// </summary>
    public class ServerListSourceExtendedEventArgs : EventArgs
    {
        /// <summary>
        /// Exposed as the sequence the caller passed in, without copying it.
        /// </summary>
        public IEnumerable<ServerRowViewModel> ServerRowViewModels { get; private set; }

        public ServerListSourceExtendedEventArgs(IEnumerable<ServerRowViewModel> serverRowViewModels)
        {
            ServerRowViewModels = serverRowViewModels;
        }
    }
}
