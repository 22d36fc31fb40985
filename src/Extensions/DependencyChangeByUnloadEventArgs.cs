/*
 * Event data for unloading extensions that others depend on: the extensions to unload and those
 * affected, with Resolution and SelectedToUnload writable so a handler can answer.
 */
using System.Collections.Generic;
using Launcher.Extensions.Models;

namespace Launcher.Extensions
{
    public class DependencyChangeByUnloadEventArgs : System.EventArgs
    {
        public IEnumerable<ExtensionInfo> ExtensionsToUnload { get; private set; }

        public IEnumerable<ExtensionInfo> DependeciesAffected { get; private set; }

        public DependencyChangeByUnloadResolution Resolution { get; set; }

        public ICollection<ExtensionInfo> SelectedToUnload { get; set; }

        public DependencyChangeByUnloadEventArgs(IEnumerable<ExtensionInfo> extensionsToUnload, IEnumerable<ExtensionInfo> dependeciesAffected)
        {
            ExtensionsToUnload = extensionsToUnload;
            DependeciesAffected = dependeciesAffected;
            // Begins as an empty hash set, so the same extension added twice is kept once.
            SelectedToUnload = new HashSet<ExtensionInfo>();
        }
    }
}
