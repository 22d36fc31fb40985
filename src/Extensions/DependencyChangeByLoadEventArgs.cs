/*
 * Event data for loading extensions that affects dependencies: the extensions to load, their
 * dependency nodes and the originating addons, plus ActionResponse and SelectedToLoad, the members
 * a handler can fill in.
 */
using System.Collections.Generic;
using Launcher.Extensions.Models;

namespace Launcher.Extensions
{
    public class DependencyChangeByLoadEventArgs : System.EventArgs
    {
        public IEnumerable<IAddonIdentifier> Originators { get; private set; }

        public IEnumerable<ExtensionInfo> ExtensionsToLoad { get; private set; }

        public IEnumerable<DependencyNode> DependencyNodes { get; private set; }

        public int ActionResponse { get; set; }

        public ISet<IAddonIdentifier> SelectedToLoad { get; private set; }

        public DependencyChangeByLoadEventArgs(IEnumerable<ExtensionInfo> extensionsToLoad, IEnumerable<DependencyNode> dependencyNodes, IEnumerable<IAddonIdentifier> originators)
        {
            ExtensionsToLoad = extensionsToLoad;
            DependencyNodes = dependencyNodes;
            Originators = originators;
            // Starts as an empty hash set, so a handler that adds the same addon twice leaves one
            // entry.
            SelectedToLoad = new HashSet<IAddonIdentifier>();
        }
    }
}
