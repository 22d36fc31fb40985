using System;
using System.Collections.Generic;
using System.Linq;
using Launcher.Extensions.Graphs;
using Launcher.Extensions.Models;
using log4net;
using Utils;

namespace Launcher.Extensions
{
    /// <summary>
    /// Wraps DependencyMatrix. Initialize must be called before any other member, because until
    /// then the matrix is null.
    /// </summary>
    public class DependencyManager : IDependencyManager
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(DependencyManager));
        public event EventHandler DependencyChanged;
        public event EventHandler<DependencyChangeByUnloadEventArgs> DependencyChangeByUnload;
        public event EventHandler<DependencyChangeByLoadEventArgs> DependencyChangeByLoad;

        private DependencyMatrix _dependencyMatrix;
        private IExtensionManager _extensionManager;

        /*
         * Method: Is satisfied
         * if the Dependency is satisfied based on its dependencies
         */
        public bool IsSatisfied(DependecyInfo di)
        {
            return _dependencyMatrix.IsSatisfied(di);
        }

        /*
         * Method: GetDependiesCount
         * gets number of dependencies AND dependencies of the dependencies
         */
        public int GetDependiesCount(ExtensionInfo extensionInfo)
        {
            return _dependencyMatrix.GetDependies(extensionInfo);
        }

        /*
         * Method: GetKnownDependiesCount
         * gets number of dependencies in general
         */
        public int GetKnownDependiesCount(ExtensionInfo extensionInfo)
        {
            return _dependencyMatrix.GetKnownDependies(extensionInfo);
        }

        /*
         * Method: GetKnownDependies
         * gets list of dependencies in general
         */
        public IEnumerable<DependencyNode> GetKnownDependies(ExtensionInfo extensionInfo)
        {
            return _dependencyMatrix.GetKnownDependiesList(extensionInfo);
        }

        /*
         * Method: Recalculate
         * forced recalculation of dependency state
         */
        public void Recalculate()
        {
            _dependencyMatrix.Recalculate();
        }

        /*
         * Method: GetDependenciesCount
         * gets list dependency (all the way down - dependencies of dependencies...)
         */
        public int GetDependenciesCount(ExtensionInfo extensionInfo)
        {
            return _dependencyMatrix.GetDependenciesCount(extensionInfo);
        }

        /*
         * Method: Initialize
         * Creates new dependency matrix
         */
        public void Initialize([NotNull] IExtensionManager extensionManager, [NotNull] ILoadedExtensionsManager loadManager)
        {
            if (extensionManager == null) throw new ArgumentNullException("extensionManager");

            if (loadManager == null) throw new ArgumentNullException("loadManager");

            _extensionManager = extensionManager;
            // The extension list is passed as a delegate, so every recalculation reads the
            // manager's current collection and never a snapshot taken here.
            _dependencyMatrix = new DependencyMatrix(() => _extensionManager.ObservableExtensions,
                                                     loadManager.IsLoaded);
            // Every recalculation of the matrix, including one triggered by Recalculate or Notify,
            // is forwarded as DependencyChanged.
            _dependencyMatrix.Recalculated += DependencyMatrixOnRecalculated;
        }

        private void DependencyMatrixOnRecalculated(object sender, EventArgs eventArgs)
        {
            Logger.Debug("DependencyMatrixOnRecalculated");
            DependencyChanged.Raise(this, EventArgs.Empty);
        }

        /*
         * Method: PreviewDependencyChain
         * Creates dependency order - chain - and returns list missing and unloaded nodes in Dependecy Result object
         * 
         * Args:
         *  changeOriginators - List of nodes causing dependecy resolve (it can be loading or unloading) - for unloading this is list of unloaded components
         *  mode - mode(Add or LoadBatch) as of now does not matter, but it will 
         *  baseExtensionList - List of dependencies resolved so far - this LIST IS UPDATED BY THE CHAIN - list should be initially empty
         *  
         * Returns: DependecyResult object with diffenrent lists
         */
        public DependencyDetectionResult PreviewDependencyChain(
            ICollection<IAddonIdentifier> changeOriginators,
            ChangeType mode,
            IList<IAddonIdentifier> baseExtensionList,
            IList<IAddonIdentifier> currentlyLoadedExtensions)
        {
            if (changeOriginators == null) throw new ArgumentNullException("changeOriginators");

            // The matrix is recalculated before the graph is taken, so the preview uses the
            // current load state.
            _dependencyMatrix.Recalculate();
            DependencyGraph<DependencyNode> tempGraph = _dependencyMatrix.GetDependencyGraph();

            // The loaded add-ons plus the originators act as the working set. A copy is made so
            // that neither the caller's list nor the originators are changed.
            var tempList = new List<IAddonIdentifier>(currentlyLoadedExtensions);
            tempList.AddRange(changeOriginators);

            return DetectMissingAndUnloadedDepenencies(changeOriginators, mode, tempList, tempGraph);
        }

        /*
         * Method: SolveOrphanedDependencies
         * Checks if there will be orphaned dependencies after unload and asks what for to do if there are:
         * 
         * Args:
         *  Extentions - the extensions to unload
         *  tempList - tempList 
         *  currentlyLoadedExtensions
         *  
         * Returns: bool - false if unload should be cancelled
         */
        public bool SolveOrphanedDependencies(
            ICollection<ExtensionInfo> extensions, 
            out List<IAddonIdentifier> tempList,
            IList<IAddonIdentifier> currentlyLoadedExtensions)
        {
            // tempList starts as a copy of the loaded list and ends up as the list that stays
            // loaded after the unload. On Cancel it is still returned with nothing removed.
            tempList = new List<IAddonIdentifier>(currentlyLoadedExtensions);
            _dependencyMatrix.Recalculate();
            // Recalculate runs first so that the dependency graph matches the current load state
            // before dependents are searched.
            ISet<ExtensionInfo> toBeUnloaded = FindOrphandedDependencies(extensions, currentlyLoadedExtensions);
            if (toBeUnloaded.Any())
            {
                //Prompt user for input;
                var args = new DependencyChangeByUnloadEventArgs(extensions, toBeUnloaded);
                DependencyChangeByUnload.Raise(this, args);

                // Cancel returns before anything is removed. Callers must check the return value
                // and not use tempList when it is false.
                if (args.Resolution == DependencyChangeByUnloadResolution.Cancel)
                {
                    return false;
                }

                // remove all CHANGE ORIGINATORS
                foreach (ExtensionInfo extension in extensions)
                {
                    tempList.Remove(extension.Identifier);
                }

                if (args.Resolution == DependencyChangeByUnloadResolution.UnloadAll)
                {
                    // Removes every dependent that was found. A resolution other than Cancel,
                    // UnloadAll or UnloadSelected keeps all dependents loaded.
                    tempList.RemoveAll(a => toBeUnloaded.Select(t => t.Identifier).Contains(a));
                }
                else if (args.Resolution == DependencyChangeByUnloadResolution.UnloadSelected 
                    && args.SelectedToUnload.Any())
                {
                    tempList.RemoveAll(a => args.SelectedToUnload.Select(t => t.Identifier).Contains(a));
                }
            }
            else
            {
                foreach (ExtensionInfo extension in extensions)
                {
                    tempList.Remove(extension.Identifier);
                }
            }

            return true;
        }

        /*
         * Method: Notify
         * Force notification as to bring up relations with implicit dependecies
         */
        public void Notify()
        {
            Recalculate();
        }
        /*
         * Method: FindOrphandedDependencies
         * Find the orphaned extensions in the case of unloading 
         */
        private ISet<ExtensionInfo> FindOrphandedDependencies(
            [NotNull] IEnumerable<ExtensionInfo> extensions,
            IList<IAddonIdentifier> currentlyLoadedExtensions)
        {
            if (extensions == null) throw new ArgumentNullException("extensions");

            // Collects, for each add-on being unloaded, everything reached from it through the
            // graph at any depth, so indirect dependents are included as well as direct ones.
            IEnumerable<ExtensionInfo> allTheDown = 
                extensions.SelectMany(extension=> _dependencyMatrix.GetGraph()
                                                    .GetDependenciesAllTheWay(extension));

            // Only the add-ons that are currently loaded count, since unloaded ones cannot be left
            // without what they need. The set removes duplicates that are reached through more
            // than one path.
            ISet<ExtensionInfo> toBeUnloaded = 
                allTheDown.Where(t => currentlyLoadedExtensions.Contains(t.Identifier)).ToHashSet();
            return toBeUnloaded;
        }

        /*
         * Method: CreateDependencyChain
         * Creates dependency order - chain
         * 
         * Args:
         *  BaseExtensionList - List of dependencies resolved so far - this LIST IS UPDATED BY THE CHAIN - list should be empty
         *  MissingCollection - List of dependencies that are NOT currently LOADED but NOT AVAILABLE for loading
         *  IdentifierThatCausedLoad - Extension that is causing chain to be resolved - THIS PROPERTY IS DEPRECATED
         *  mode - mode(Add or LoadBatch) as of now does not matter, but it will 
         *  
         * Returns: This is newly created chain, in a no particular order
         */
        public IList<IAddonIdentifier> CreateDependencyChain(
            IAddonIdentifier identifierThatCausedLoad, ChangeType mode, List<IAddonIdentifier> baseExtensionList)
        {
            // A null identifier gives an empty originator list. The chain is then built from
            // baseExtensionList alone, and the mode switch in the detection is skipped.
            var list = identifierThatCausedLoad == null 
                ? new IAddonIdentifier[] {} 
                : new[] {identifierThatCausedLoad} as IAddonIdentifier[];
            return CreateDependencyChain(list, mode, baseExtensionList);
        }

        private IList<IAddonIdentifier> CreateDependencyChain(
            [NotNull] ICollection<IAddonIdentifier> changeOriginators,
            ChangeType mode,
            IList<IAddonIdentifier> baseExtensionList)
        {
            if (changeOriginators == null) throw new ArgumentNullException("changeOriginators");

            if (baseExtensionList == null) throw new ArgumentNullException("baseExtensionList");

            // Recalculate runs before the graph is read so that the missing and loadable sets
            // reflect the current state.
            _dependencyMatrix.Recalculate();

            DependencyGraph<DependencyNode> dependencyGraph = _dependencyMatrix.GetDependencyGraph();
            DependencyDetectionResult dependencyDetectionResult =
                DetectMissingAndUnloadedDepenencies(changeOriginators, mode, baseExtensionList, dependencyGraph);

            List<IAddonIdentifier> availableForLoadResult = dependencyDetectionResult.AvailableForLoad;
            List<DependencyNode> missingNodesResult = dependencyDetectionResult.MissingNodes;

            // event for UI.
            if (missingNodesResult.Any() || availableForLoadResult.Any())
            {
                DependencyChangeByLoad.Raise(
                        this,
                        new DependencyChangeByLoadEventArgs(
                            null,
                            dependencyDetectionResult.AllDependencies,
                            changeOriginators));
            }

            return HandleDependenciesInAvailableExtensions(baseExtensionList);
        }

        /*
         * Method: HandleDependenciesInAvailableExtensions
         * Calculates the order of dependencies and eters it to the existing list
         * This method also handles cyclic graphs and dependencies
         * 
         * Args:
         *  baseExtensionList - newly created dependency list
         *  resultList - in this case this list shhould only contain element that caused the load (noramlly master)
         *  
         * Returns: same as baseExtensionList but ordered and enlighted with cyclic dependencies, most importantly baseExtensionList
         */
        public IList<IAddonIdentifier> HandleDependenciesInAvailableExtensions(
            IList<IAddonIdentifier> baseExtensionList, List<IAddonIdentifier> resultList)
        {
            List<DependencyGraph<ExtensionInfo>> breaked = // breaked
                _dependencyMatrix.GetGraph().BreakByComponentsUsed(x => baseExtensionList.ToList().Contains(x.Identifier))
                .Where(t => t.Nodes.Select(n => n.Identifier).ToHashSet().Any(baseExtensionList.Contains))
                .ToList();

            foreach (DependencyGraph<ExtensionInfo> breakedGraph in breaked)
            {
                // Cycles are broken by dropping the first candidate edge, so that the topological
                // sort below can finish. Which edge is dropped follows only from enumeration
                // order, not from any priority.
                breakedGraph.BreakCycles((g, l) => l.FirstOrDefault(), (g, e) => e.FirstOrDefault());
            }

            IEnumerable<IAddonIdentifier> currentGranted = breaked.SelectMany(t => t.Nodes).Select(t => t.Identifier);
            // The identifiers in the chosen subgraphs that are not in the list yet, for example
            // the dependencies of the requested add-ons. Adding them lets the ordering walk
            // through them. This overload keeps them in the result.
            IEnumerable<IAddonIdentifier> diff = currentGranted.Except(baseExtensionList);

            // This changes the caller's list, and the loop below then empties it.
            baseExtensionList.AddRange(diff);

            // Each subgraph is sorted into layers, where the add-ons in one HashSet have no order
            // among themselves. Each subgraph's layers become one chain of Orderning.
            Dictionary<DependencyGraph<ExtensionInfo>, IList<HashSet<ExtensionInfo>>> orders =
                breaked.ToDictionary(c => c, c => c.SortTopologically());

            var orderning = new Orderning(
                orders.Select(
                    order =>
                    order.Value.Select(t => new List<IAddonIdentifier>(t.Select(s => s.Identifier)))));

            int i = 0;
            // Takes one entry at a time in dependency order. After each take, i resets to 0 so the
            // scan starts again from the front of the shrinking list. When nothing can be taken at
            // position i, i moves on to the next entry.
            while (baseExtensionList.Any())
            {
                // This is mayby a bit overkill but i wanted to to make sure that nothing is missed
                if (i >= baseExtensionList.Count)
                {
                    resultList.AddRange(baseExtensionList);

                    return resultList;
                }

                List<IAddonIdentifier> reachable = orderning.GetReachable(baseExtensionList[i]).ToList();
                // With nothing reachable from this entry, the rest is appended in its current
                // order and the method returns at once.
                if (!reachable.Any())
                {
                    // resultList is the caller's list, so its earlier contents stay in front of
                    // everything added here.
                    resultList.AddRange(baseExtensionList);

                    return resultList;
                }

                IAddonIdentifier next = reachable.FirstOrDefault();
                // Prefers the first reachable identifier if it is still waiting in the list.
                // Otherwise it takes the i-th waiting entry that is reachable. Null means nothing
                // at this position can be taken yet.
                IAddonIdentifier bselem = next != null && baseExtensionList.Contains(next)
                                             ? next
                                             : baseExtensionList.Where(r => reachable.Contains(r)).Skip(
                                                 i).FirstOrDefault();
                if (bselem != null)
                {
                    resultList.Add(bselem);
                    baseExtensionList.Remove(bselem);
                    // Tells the ordering that this identifier is placed, which can make the
                    // identifiers that depend on it reachable.
                    orderning.Take(bselem);
                    i = 0;
                }
                else
                {
                    i++;
                }
            }

            return resultList;
        }

        /*
         * Method: HandleDependenciesInAvailableExtensions
         * Calculates the order of dependencies and eters it to the existing list
         * This method also handles cyclic graphs and dependencies
         * 
         * Args:
         *  baseExtensionList - newly created dependency list
         *  
         * Returns: same as baseExtensionList but ordered and enlighted with cyclic dependencies, most importantly baseExtensionList
         */
        public IList<IAddonIdentifier> HandleDependenciesInAvailableExtensions(IList<IAddonIdentifier> baseExtensionList)
        {
            var resultList = new List<IAddonIdentifier>();

            // A copy taken before the list is extended and emptied below. It is what defines the
            // contents of the returned list.
            var beCopy = new List<IAddonIdentifier>(baseExtensionList);

            List<DependencyGraph<ExtensionInfo>> breaked = // breaked
                _dependencyMatrix.GetGraph().BreakByComponentsUsed(
                    x => baseExtensionList.Contains(x.Identifier))
                    .Where(
                        t => t.Nodes.Select(n => n.Identifier).ToHashSet().Any(baseExtensionList.Contains))
                    .ToList();

            foreach (DependencyGraph<ExtensionInfo> breakedGraph in breaked)
            {
                breakedGraph.BreakCycles((g, l) => l.FirstOrDefault(), (g, e) => e.FirstOrDefault());
            }

            IEnumerable<IAddonIdentifier> currentGranted = breaked.SelectMany(t => t.Nodes).Select(t => t.Identifier);
            IEnumerable<IAddonIdentifier> diff = currentGranted.Except(baseExtensionList);

            baseExtensionList.AddRange(diff);

            Dictionary<DependencyGraph<ExtensionInfo>, IList<HashSet<ExtensionInfo>>> orders =
                breaked.ToDictionary(c => c, c => c.SortTopologically());

            var orderning = new Orderning(
                orders.Select(
                    order =>
                    order.Value.Select(t => new List<IAddonIdentifier>(t.Select(s => s.Identifier)))));

            // Any exception from the ordering is logged and swallowed. The method still returns a
            // complete list, only less ordered.
            try
            {
                int i = 0;
                while (baseExtensionList.Any())
                {
                    // Stops when i has moved past every remaining entry without finding one to
                    // take, so the loop cannot index out of range. The entries left over are then
                    // added by the step after the catch.
                    if (i >= baseExtensionList.Count)
                        break;

                    // This is mayby a bit overkill but i wanted to to make sure that nothing is missed
                    List<IAddonIdentifier> reachable = orderning.GetReachable(baseExtensionList[i]).ToList();
                    if (!reachable.Any())
                    {
                        resultList.AddRange(baseExtensionList);

                        break;
                    }

                    IAddonIdentifier next = reachable.FirstOrDefault();
                    IAddonIdentifier bselem = next != null && baseExtensionList.Contains(next)
                                                 ? next
                                                 : baseExtensionList.Where(r => reachable.Contains(r)).Skip(
                                                     i).FirstOrDefault();
                    if (bselem != null)
                    {
                        resultList.Add(bselem);
                        baseExtensionList.Remove(bselem);
                        orderning.Take(bselem);
                        i = 0;
                    }
                    else
                    {
                        i++;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            // Drops every entry that was not in the caller's original list, so identifiers added
            // from the subgraphs only guide the ordering and are never returned. beCopy is taken
            // before baseExtensionList is emptied, which is why this filter still works.
            resultList.RemoveAll(t => !beCopy.Any(s => object.Equals(s, t)));

            // resultlist does not contain all elements? lets add it, probably glitch somewhere
            resultList.AddRange(beCopy.Except(resultList));

            return resultList;
        }

        /*
         * Method: DetectMissingAndUnloadedDepenencies
         * detects unloaded and missing dependencies based on changeOriginators and baseExtensionList
         * 
         * Args:
         *  changeOriginators - List of nodes causing dependecy resolve (it can be loading or unloading) - for unloading this is list of unloaded components
         *  mode - mode(Add or LoadBatch) as of now does not matter, but it will 
         *  baseExtensionList - List of dependencies resolved so far - this LIST IS UPDATED BY THE CHAIN - list should be initially empty
         *  dependencyGraph - dependency graph to search in
         *  
         * Returns: DependecyResult object with diffenrent lists
         */
        private DependencyDetectionResult DetectMissingAndUnloadedDepenencies(
            ICollection<IAddonIdentifier> changeOriginators,
            ChangeType mode,
            IList<IAddonIdentifier> baseExtensionList,
            DependencyGraph<DependencyNode> dependencyGraph)
        {
            List<DependencyGraph<DependencyNode>> breaked = // breaked
                dependencyGraph.BreakByComponentsUsed(
                    x => baseExtensionList.ToList().Contains(x.Identifier)).ToList();

            // explication: here we are looking for subgraphs that contains node that was caused load
            // only then it is added to mmissing expansion, otherwise we just ommit it, however if we do not do this 
            // the missing dependencies chain will contain more dependencies then NEEDED

            /* Example:
             *      
             * We are going to break downn graph in sub graph that only containns baseExtensionList!
             * (masterlist is superlist for everything)
             *      
             *      Graph nodes:
             *          nodes:   A, B, C, D, E, F
             *              edges:   A->B,
             *                       B->C,
             *                       D->E,
             *                       A->F,
             *      baseExtensionList: A, B, C
             *      
             * So we are almost 100% sure that of those nodes, A, B, C, are NOT available
             * from here lets just find which nodes node per subgraph get appended to missing dependencies
             *      E. g.
             *          orderedNodes (it does not contains cyclic dependencies, those will be broken by another method)
             *              subGraph1:
             *                      nodes:   A, B, C
             *                      edges : A->B,
             *                              B->C
             *                      expansion of subGraph1:  A, B, C
             *                              
             *              subGraph2:
             *                      nodes:   A, F
             *                      edges : A->F
             *                      expansion of subGraph2:  F
             *                              
             *                              
             *              subGraph3:
             *                      nodes:   C, D
             *                      edges : D->E
             *                      expansion of subGraph3:  null
             *                              
             *          missingSubGraph items: 
             *              SubGraph2 appended to missing expansion
             *              expansion of subGraph1 ommited due to NO O NE(!) node is missing (all the baseExtensionList are not loaded, see above)
             *              SubGraph3 completely ommited but is one of the reason for
             *              
             * Conclusion: There is a high change we will miss node F, (!!) if there was node F in the missing expansion, we would append it
             *              we ommit F, cuz we are missing (probably) A,B,C and this cannot happen, hence the E node from subgraph 3
             */
            var graphsWithMissingNodes =
                breaked.Where(t => t.Nodes.Select(n => n.Identifier).ToHashSet().Any(baseExtensionList.Contains)).ToList();

            // For Add and LoadBatch with at least one originator, the subgraph filter is narrowed
            // from the whole list to the subgraphs that contain an originator. This is what keeps
            // unrelated missing nodes out of the result. Other modes keep the wider filter.
            if (changeOriginators.Any())
            {
                switch (mode)
                {
                    case ChangeType.Add:
                    case ChangeType.LoadBatch:
                        graphsWithMissingNodes = breaked.Where(t => t.Nodes.Select(n => n.Identifier).ToHashSet().Any(changeOriginators.Contains)).ToList();
                        break;
                }
            }

            // node is UNKNOWN if it was not added at the execution of LocalSchanningProvider
            bool unknownNodeExists =
                graphsWithMissingNodes.SelectMany(t => t.Nodes).Any(t => t.IsUnknown);
            var unknownNodesList = new List<DependencyNode>();

            if (unknownNodeExists)
            {
                unknownNodesList.AddRange(
                    graphsWithMissingNodes.SelectMany(t => t.Nodes).Where(t => t.IsUnknown));
            }

            // we broke missing extension list here since we may have missing nodes that we do not want, eg:
            /* we are gonna check which graph nodes contains orphaned nodes
             * since baseExtensionList contains A, B, C node group in breaked is added to missingNodes
             * due to its dependency from orphaned node E
             * Conclusion: We do not want to ave this component load (ALONE), we want it ti load within other components
             *              we may should add AvailableForTheLoad indent
             * other group is never added cuz A, B, C does not contain orphaned nodes (and we do not wanna add E also - 
             *                                                          otherwise we will add random orphanew nodes in 
             *                                                          missingNodes we are searching in this code property)
             */
            // Graph nodes:
            //  nodes: A E D
            //  edges: A->E,
            //         D->E
            
            // BaseExtensionList = A B C(max)
            // BreakedGraph1:
            //                  nodes = A E
            //                  edges = A->E
            // BreakedGraph2:
            //                  nodes = E D
            //                  edges = D->E
            List<DependencyGraph<ExtensionInfo>> breakedMissingExtensionGraph =
                _dependencyMatrix.GetGraph().BreakByComponentsUsed(
                    x => baseExtensionList.ToList().Contains(x.Identifier))
                    .Where(
                        t => t.Nodes.Select(n => n.Identifier).ToHashSet().Any(baseExtensionList.Contains))
                    .ToList();

            // we need to to remove cycles not to end with endless loops
            // we do not need to add specific edge since we only want to have the nodes (identifier)
            breakedMissingExtensionGraph.Apply(
                subGraph =>
                subGraph.BreakCycles((g, l) => l.FirstOrDefault(), (g, e) => e.FirstOrDefault()));

            IEnumerable<IAddonIdentifier> missingExtensionNodes =
                breakedMissingExtensionGraph.SelectMany(t => t.Nodes).Select(t => t.Identifier);
            // The nodes reachable in the subgraphs but not already in the list, meaning the
            // dependencies still to be loaded.
            List<IAddonIdentifier> missingExtensionNodesResult =
                missingExtensionNodes.Except(baseExtensionList).ToList();
            // The graph nodes matching the originators. Their full dependency closure is reported
            // as AllDependencies, and the set removes duplicates shared between originators.
            ISet<DependencyNode> originatorNodes =
                dependencyGraph.Nodes.Where(
                    t =>
                    changeOriginators.Any(
                        c =>
                        object.Equals(t.Identifier, c))).ToHashSet();

            return new DependencyDetectionResult(unknownNodesList, missingExtensionNodesResult,
                                                 originatorNodes.SelectMany(dependencyGraph.GetDependiesAllTheWay)
                                                     .ToHashSet());
        }
    }
}
