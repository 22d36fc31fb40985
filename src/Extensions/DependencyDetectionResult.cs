/*
 * Outcome of a dependency check: the nodes found missing, the addons that can be loaded and every
 * dependency node seen. It holds the given references without copying them, and its setters are
 * private.
 */
using System.Collections.Generic;
using Launcher.Extensions.Models;

namespace Launcher.Extensions
{
    public class DependencyDetectionResult
    {
        public List<DependencyNode> MissingNodes { get; private set; }

        public List<IAddonIdentifier> AvailableForLoad { get; private set; }

        public ISet<DependencyNode> AllDependencies { get; private set; }

        public DependencyDetectionResult(List<DependencyNode> missingNodes, List<IAddonIdentifier> availableForLoad, ISet<DependencyNode> allDependencies)
        {
            MissingNodes = missingNodes;
            AvailableForLoad = availableForLoad;
            AllDependencies = allDependencies;
        }
    }
}
