/*
 * Works out which installed extensions satisfy which declared dependencies, and exposes the result
 * as graphs and dependant counts. Recalculate pulls the extension list from the supplied delegate
 * and builds three lookup tables in local dictionaries. It swaps them into the fields together
 * under _dependencyKey and then raises Recalculated. Readers take a reference to the current table
 * under the same lock and read it afterwards without locking, because a committed dictionary is
 * never modified again. Until Recalculate has run, every query sees empty tables, and only Steam
 * dependencies are ever satisfied or followed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Launcher.Extensions.Graphs;
using Launcher.Extensions.Models;
using log4net;
using Utils;

namespace Launcher.Extensions
{
    public class DependencyMatrix
    {
        /// <summary>
        /// Guards only the swapping and reading of the table references, not the contents of the
        /// tables.
        /// </summary>
        private readonly object _dependencyKey = new object();

        private readonly Func<IEnumerable<ExtensionInfo>> _getExtensions;
        private readonly Func<IAddonIdentifier, bool> _isLoaded;

        /// <summary>
        /// Maps each node to the nodes it depends on; unresolved Steam dependency nodes are keys
        /// too, always with empty lists.
        /// </summary>
        private IDictionary<DependencyNode, List<DependencyNode>> _dependencyNodes =
            new Dictionary<DependencyNode, List<DependencyNode>>();

        /// <summary>
        /// Maps each distinct dependency definition to every extension that satisfies it, possibly
        /// none.
        /// </summary>
        private IDictionary<DependecyInfo, List<ExtensionInfo>> _dependencySatisfactions =
            new Dictionary<DependecyInfo, List<ExtensionInfo>>();

        /// <summary>
        /// Maps each extension to the first satisfier of each of its definitions; unsatisfied
        /// definitions add nothing.
        /// </summary>
        private IDictionary<ExtensionInfo, List<ExtensionInfo>> _extensionDependySatisfaction =
            new Dictionary<ExtensionInfo, List<ExtensionInfo>>();

        public DependencyMatrix([NotNull] Func<IEnumerable<ExtensionInfo>> getExtensions,
            [NotNull] Func<IAddonIdentifier, bool> isLoaded)
        {
            if (getExtensions == null) throw new ArgumentNullException(nameof(getExtensions));
            if (isLoaded == null) throw new ArgumentNullException(nameof(isLoaded));

            _getExtensions = getExtensions;
            _isLoaded = isLoaded;
        }

        /// <summary>
        /// Builds a one to one dependency graph of all extensions, where every extensions required dependencies are dependants of the extension node.
        /// </summary>
        public DependencyGraph<ExtensionInfo> GetGraph()
        {
            IDictionary<ExtensionInfo, List<ExtensionInfo>> extensionDependencySatisfaction;
            DependencyGraph<ExtensionInfo> graph;
            lock (_dependencyKey)
            {
                // Takes a snapshot reference; a concurrent Recalculate replaces the field but
                // never changes this dictionary.
                extensionDependencySatisfaction = _extensionDependySatisfaction;
            }

            graph = new DependencyGraph<ExtensionInfo>();
            // Iterates the live extension list rather than the one last recalculated, so an
            // extension added since then becomes a node with no dependencies.
            foreach (var extension in _getExtensions())
            {
                graph.AddNode(extension);
                if (extensionDependencySatisfaction.ContainsKey(extension))
                {
                    foreach (var ext2 in extensionDependencySatisfaction[extension])
                    {
                        graph.AddDependency(extension, ext2);
                    }
                }
            }
            return graph;
        }

        /// <summary>
        /// Builds a complete dependency graph of all extensions and their dependant extensions.
        /// </summary>
        public DependencyGraph<DependencyNode> GetDependencyGraph()
        {
            IDictionary<DependencyNode, List<DependencyNode>> dependencyNodes;
            DependencyGraph<DependencyNode> graph;
            lock (_dependencyKey)
            {
                dependencyNodes = _dependencyNodes;
            }

            graph = new DependencyGraph<DependencyNode>();
            // All nodes are added in a first pass, so no dependency is added before both of its
            // ends are in the graph.
            foreach (var tuple in dependencyNodes)
            {
                graph.AddNode(tuple.Key);
            }
            foreach (var tuple in dependencyNodes)
            {
                foreach (var ext in dependencyNodes[tuple.Key])
                {
                    graph.AddDependency(tuple.Key, ext);
                }
            }
            return graph;
        }

        public void Recalculate()
        {
            Recalculate(_getExtensions().ToList());
        }

        private void Recalculate(List<ExtensionInfo> extensions)
        {
            Logger.Debug("Recalculate...");
            // Distinct and the dictionary both use the definitions' default equality, so every
            // definition of every extension is later found as a key.
            var dependecies = extensions.SelectMany(t => t.DependencyDefinitions).Distinct();
            var tempDependencySatisfactions = new Dictionary<DependecyInfo, List<ExtensionInfo>>();

            foreach (var dd in dependecies)
            {
                // Non-Steam definitions get an empty list, because the static IsSatisfied rejects
                // them.
                var satisfactionExtensions = extensions.Where(ext => IsSatisfied(ext, dd)).ToList();
                tempDependencySatisfactions.Add(dd, satisfactionExtensions);
            }

            var tempExtensionDependySatisfaction = new Dictionary<ExtensionInfo, List<ExtensionInfo>>();
            foreach (var extension in extensions)
            {
                // Dictionary.Add throws if the same extension appears twice in the list.
                tempExtensionDependySatisfaction.Add(extension, new List<ExtensionInfo>());

                foreach (var dependecy in extension.DependencyDefinitions)
                {
                    // When several extensions carry the same published id, only the first in list
                    // order counts.
                    var dep = tempDependencySatisfactions[dependecy].FirstOrDefault();
                    if (dep != null)
                        tempExtensionDependySatisfaction[extension].Add(dep);
                }
            }
            var tempDependecyNodes = new Dictionary<DependencyNode, List<DependencyNode>>();
            tempDependecyNodes.Clear();

            foreach (var extension in extensions)
            {
                var dependencyNode = DependencyNode.FromExtension(extension);
                // Nodes compare by Identifier, so two extensions with equal identifiers make this
                // Add throw.
                tempDependecyNodes.Add(dependencyNode, new List<DependencyNode>());
            }
            var openList = tempDependecyNodes.Select(t => t.Key).ToList();
            // Breadth-first walk seeded with every extension node; a node is queued only when
            // first inserted, so each node is processed once and the loop ends.
            var q = new Queue<DependencyNode>(openList);

            while (q.Any())
            {
                var currentNode = q.Dequeue();
                // Fallback nodes have no extension, so the walk stops on their branch.
                if (currentNode.Extension != null)
                {
                    var steamDependencies = currentNode.Extension.DependencyDefinitions.OfType<SteamDependencyInfo>();

                    // For example, if A declares a Steam dependency on published id 42 and B's
                    // Steam storage has PublishedId 42, A gets B's node, which is already a key;
                    // if no extension has 42, a new unknown node for 42 is added and queued, and
                    // it adds no further edges.
                    foreach (var extensionOrFallback in steamDependencies
                        .Select(dd => new { dd, extension = tempDependencySatisfactions[dd].FirstOrDefault() })
                        .Select(a => a.extension != null ? DependencyNode.FromExtension(a.extension) : DependencyNode.From(a.dd)))
                    {

                        if (!tempDependecyNodes.ContainsKey(extensionOrFallback))
                        {
                            tempDependecyNodes.Add(extensionOrFallback, new List<DependencyNode>());
                            q.Enqueue(extensionOrFallback);
                        }

                        // The edge is recorded whether the target node was new or already present.
                        tempDependecyNodes[currentNode].Add(extensionOrFallback);
                    }
                }
            }

            // All three tables are replaced together, so a reader never mixes the results of two
            // recalculations.
            lock (_dependencyKey)
            {
                //commit
                _dependencySatisfactions = tempDependencySatisfactions;
                _extensionDependySatisfaction = tempExtensionDependySatisfaction;
                _dependencyNodes = tempDependecyNodes;
            }
            // Raised after the lock is released, so handlers can query the new tables.
            Recalculated.Raise(this, EventArgs.Empty);
        }

        public event EventHandler Recalculated;

        private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();

        /// <summary>
        /// True only when the definition is a Steam dependency and the extension is stored on Steam
        /// under the same published id.
        /// </summary>
        private static bool IsSatisfied(ExtensionInfo extension, DependecyInfo dependecy)
        {
            if (!(dependecy is SteamDependencyInfo))
                return false;
            var steamDependecy = (SteamDependencyInfo)dependecy;
            if (!(extension.StorageInfo is SteamStorageInfo))
                return false;
            var steamStorage = (SteamStorageInfo)extension.StorageInfo;
            return steamStorage.PublishedId == steamDependecy.ItemPublishedId;
        }

        public bool IsSatisfied(DependecyInfo dd)
        {
            // Returns false both for definitions not seen at the last recalculation and for those
            // no extension satisfies.
            return _dependencySatisfactions.ContainsKey(dd) && _dependencySatisfactions[dd].Any();
        }

        public int GetDependenciesCount(ExtensionInfo extension)
        {
            IDictionary<DependencyNode, List<DependencyNode>> dependencyNodes;
            lock (_dependencyKey)
            {
                dependencyNodes = _dependencyNodes;
            }

            // Counts direct dependencies, unresolved ones included; returns 0 for an extension
            // absent at the last recalculation.
            if (!dependencyNodes.ContainsKey(DependencyNode.FromExtension(extension))) return 0;
            return dependencyNodes[DependencyNode.FromExtension(extension)].Count;
        }

        internal int GetDependies(ExtensionInfo extensionInfo)
        {
            IDictionary<DependencyNode, List<DependencyNode>> dependencyNodes;
            lock (_dependencyKey)
            {
                dependencyNodes = _dependencyNodes;
            }

            // Counts dependants, meaning keys whose dependency list contains this extension's
            // node, keeping only those the delegate reports as loaded.
            var deps = dependencyNodes
                .Where(t => t.Value.Contains(DependencyNode.FromExtension(extensionInfo)))
                .Where(t => _isLoaded(t.Key.Identifier))
                .Select(t => t.Key)
                .ToList();
            return deps.Count;
        }

        internal int GetKnownDependies(ExtensionInfo extensionInfo)
        {
            IDictionary<DependencyNode, List<DependencyNode>> dependencyNodes;
            lock (_dependencyKey)
            {
                dependencyNodes = _dependencyNodes;
            }

            // Same as GetDependies but without the loaded filter.
            var deps = dependencyNodes
                .Where(t => t.Value.Contains(DependencyNode.FromExtension(extensionInfo)))
                .Select(t => t.Key)
                .ToList();
            return deps.Count;
        }

        public IEnumerable<DependencyNode> GetKnownDependiesList(ExtensionInfo extensionInfo)
        {
            IDictionary<DependencyNode, List<DependencyNode>> dependencyNodes;
            lock (_dependencyKey)
            {
                dependencyNodes = _dependencyNodes;
            }

            // Returns the dependant nodes themselves; the list is materialised, so later
            // recalculations do not change it.
            var extensionNode = DependencyNode.FromExtension(extensionInfo);
            var deps = dependencyNodes
                .Where(t => t.Value.Contains(extensionNode))
                .Select(t => t.Key)
                .ToList();
            return deps;
        }
    }
}
