/*
 * Keeps a directed dependency graph in which each node owns a set of the nodes that depend on it.
 * Nodes and edges are added through AddNode and its fluent builder, or through AddDependency.
 * SortTopologically then peels off layers of nodes that nothing left depends on and returns them
 * as buckets. A cycle stops the sort with CyclicDependencyException, and an edge to an
 * unregistered node stops it with MissingNodesException. Other methods find cycles and remove
 * chosen edges to break them, split the graph into connected pieces, walk dependency chains
 * transitively and count edges per node.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using Utils;

namespace Launcher.Extensions.Graphs
{
    /// <summary>
    /// The ordered node list and the matrix together describe the graph. Every registered node has
    /// a matrix entry, so indexing the matrix with a node from _nodes does not throw; keys may also
    /// include targets that were never registered.
    /// </summary>
    public class DependencyGraph<TNode> : ICloneable
        where TNode : IEquatable<TNode>
    {
        /// <summary>
        /// Read-only wrapper over the live _nodes list, so later additions show up through it.
        /// </summary>
        public IEnumerable<TNode> Nodes
        {
            get { return _readOnlyNodes; }
        }

        /// <summary>
        /// Keyed by the node being depended on; the value holds the nodes that depend on that key.
        /// For "a depends on b", the entry for b contains a.
        /// </summary>
        private readonly Dictionary<TNode, ISet<TNode>> _dependencyMatrix = new Dictionary<TNode, ISet<TNode>>();
        private readonly IReadOnlyCollection<TNode> _readOnlyNodes;
        private readonly IList<TNode> _nodes = new List<TNode>();

        public DependencyGraph()
        {
            _readOnlyNodes = new ReadOnlyCollection<TNode>(_nodes);
        }

        /// <summary>
        /// Uses the given list and dictionary as they are, so the new graph shares state with
        /// whoever supplied them.
        /// </summary>
        protected DependencyGraph(IList<TNode> nodes, Dictionary<TNode, ISet<TNode>> dependencyMatrix)
        {
            _nodes = nodes;
            _dependencyMatrix = dependencyMatrix;

            _readOnlyNodes = new ReadOnlyCollection<TNode>(_nodes);
        }

        /// <summary>
        /// Fluent helper bound to one node; each call adds an edge to the parent graph and returns
        /// the same builder.
        /// </summary>
        public class DependecyBuilder
        {
            private readonly DependencyGraph<TNode> _parent;
            private readonly TNode _node;

            public DependecyBuilder(DependencyGraph<TNode> parent, TNode node)
            {
                _parent = parent;
                _node = node;
            }

            /// <summary>
            /// Records that the bound node depends on dependsOn; dependsOn need not be registered
            /// yet, but the sort throws MissingNodesException if it never is.
            /// </summary>
            public DependecyBuilder DependsOn(TNode dependsOn)
            {
                _parent.AddDependency(_node, dependsOn);
                return this;
            }

            /// <summary>
            /// Records that node depends on the bound node; node must already be registered, or
            /// AddDependency throws ArgumentException.
            /// </summary>
            public DependecyBuilder IsDependencyFor(TNode node)
            {
                _parent.AddDependency(node, _node);
                return this;
            }
        }

        /// <summary>
        /// Add a node to the graph.
        /// </summary>
        public DependecyBuilder AddNode(TNode node)
        {
            // Duplicates are detected with a linear Contains that uses the node's equality, so
            // adding a node twice changes nothing but still returns a builder.
            if (!_nodes.Contains(node))
            {
                _nodes.Add(node);
                AddDependencyMatrix(node);
            }

            return new DependecyBuilder(this, node);
        }

        /// <summary>
        /// Add a dependency to the graph
        /// </summary>
        public void AddDependency(TNode node, TNode dependsOn)
        {
            // Only the dependent side must be registered; the target side is allowed to be unknown
            // at this point.
            if (!_nodes.Contains(node))
                throw new ArgumentException("Unknown node " + node, "node");

            // Creates an empty entry for the target when needed, so a target that is never
            // registered shows up as an extra matrix key.
            AddDependencyMatrix(dependsOn);

            // The set ignores a repeated edge.
            _dependencyMatrix[dependsOn].Add(node);
        }

        private void AddDependencyMatrix(TNode dependsOn)
        {
            if (!_dependencyMatrix.ContainsKey(dependsOn))
            {
                _dependencyMatrix.Add(dependsOn, new HashSet<TNode>());
            }
        }

        /// <summary>
        /// Break the dependency cycles by removing dependencies until no cyles are left.
        /// </summary>
        // c = cycle: O(|N|+|E|) per iteration, so O((|N|+|E|) * i)
        public void BreakCycles(Func<DependencyGraph<TNode>, IEnumerable<DirectedCycle<TNode>>, DirectedCycle<TNode>> selector, Func<DependencyGraph<TNode>, IEnumerable<DirectedEdge<TNode>>, DirectedEdge<TNode>> edgeSelector)
        {
            // Edges removed while breaking cycles, kept in removal order so they can be tried
            // again afterwards.
            var removeEdgeList = new List<DirectedEdge<TNode>>();
            List<DirectedCycle<TNode>> cycles;
            DirectedCycle<TNode> selected;
            // find all cycles then select one to break, repeat until no cycles are left
            while ((cycles = FindCycles(_nodes).OrderBy(t => t.Nodes.Count).ToList()).Any())
            {
                // o(1)
                selected = selector(this, cycles);
                // o(1)
                Console.WriteLine("Breaking cycle " + selected);

                // o(1)
                var victim = BreakCycle(selected, edgeSelector);
                // Each pass removes one edge, and all cycles are searched again from scratch,
                // smallest first, before the next pick.
                removeEdgeList.Add(victim);
            }

            // Tries to put back every removed edge now that the graph has no cycles; an edge stays
            // only if the graph remains acyclic with it.
            foreach (var directedEdge in removeEdgeList)
            {
                Console.WriteLine("Attempting to add {0} -> {1} back", directedEdge.StartNode, directedEdge.EndNode);

                // Start depends on End, the same direction in which it was removed.
                AddDependency(directedEdge.StartNode, directedEdge.EndNode);

                if (FindCycles(Nodes).Any())
                {
                    Console.WriteLine("{0} -> {1}, makes cyclic graph", directedEdge.StartNode, directedEdge.EndNode);
                    RemoveDependency(directedEdge.StartNode, directedEdge.EndNode);
                }
            }
        }

        /// <summary>
        /// Removes the edge chosen by edgeSelector from the given cycle and returns it so the
        /// caller can try to restore it later.
        /// </summary>
        private DirectedEdge<TNode> BreakCycle(DirectedCycle<TNode> directedCycle, Func<DependencyGraph<TNode>, IEnumerable<DirectedEdge<TNode>>, DirectedEdge<TNode>> edgeSelector)
        {
            var dumpedEdge = edgeSelector(this, directedCycle.Edges);
            Console.WriteLine("Victim: {0} -> {1}", dumpedEdge.StartNode, dumpedEdge.EndNode);
            // reduce the dependencies by one for the selected node
            RemoveDependency(dumpedEdge.StartNode, dumpedEdge.EndNode);

            return dumpedEdge;
        }

        /// <summary>
        /// Deletes "startNode depends on endNode" by removing startNode from endNode's dependent
        /// set; does nothing if endNode has no entry.
        /// </summary>
        private void RemoveDependency(TNode startNode, TNode endNode)
        {
            if (_dependencyMatrix.ContainsKey(endNode))
                _dependencyMatrix[endNode].Remove(startNode);
        }

        /// <summary>
        /// Do a topological sorting of the dependency list and return the parallel ready buckets
        /// throws MissingNodesException if nodes are in the dependency list but not the graph
        /// throws CyclicDependencyException if the graph has cyclic dependencies
        /// </summary>
        //o(n+e+e+n)
        public IList<HashSet<TNode>> SortTopologically()
        {
            // Nodes already placed in a bucket; each loop pass adds one layer of nodes that no
            // remaining node depends on.
            var removedNodes = new List<TNode>();
            var parallelNodes = new List<HashSet<TNode>>();

            while (removedNodes.Count < _nodes.Count)
            {
                // o(n)
                var leaves = FindLeaves(removedNodes);
                // No such node while some remain means every remaining node is depended on by
                // another remaining one, which only a cycle allows.
                if (leaves.Count == 0 && removedNodes.Count < _nodes.Count)
                {
                    var remainingNodes = _nodes.Except(removedNodes).ToList();
                    var cycles = FindCycles(remainingNodes);

                    throw new CyclicDependencyException(string.Format("cyclic dependecy in ({0}) with remaining ({1})", string.Join("; ", cycles), string.Join("; ", remainingNodes)));
                }

                removedNodes.AddRange(leaves);
                // o(1)
                parallelNodes.Add(new HashSet<TNode>(leaves));
            }

            /*
             * if the dependency list contains nodes which are not in the original list then the dependency
             * matrix has more keys than the graph has nodes, so some nodes require deps
             * which are not in the original list. for example a -> b (b is not in the original graph)
             * b gets a matrix entry but is never added as a node
             */
            if (_dependencyMatrix.Count > _nodes.Count)
            {
                // o(2n)
                var foreignNodes = FindMissingNodes(_dependencyMatrix.Keys);
                throw new MissingNodesException("missing nodes " + string.Join("; ", foreignNodes));
            }

            // Buckets were collected from the most dependent nodes down, so reversing puts nodes
            // with no outstanding dependencies first. Example: a depends on b gives [{a}], then
            // [{a},{b}], reversed to [{b},{a}].
            parallelNodes.Reverse();
            return parallelNodes;
        }

        // o(n+e) for everycall of find cycles
        private IEnumerable<DirectedCycle<TNode>> FindCycles(IEnumerable<TNode> list)
        {
            // o(n) for each node
            var result = new List<IEnumerable<TNode>>();
            // Starts a separate search from each node, so the same cycle is found once per member
            // and in different rotations.
            foreach (var node in list)
            {
                result.AddRange(FindCycles(node, new List<TNode>()));
            }

            // Each raw node path is wrapped as a DirectedCycle and passed through Distinct.
            return result.Select(t => new DirectedCycle<TNode>(t)).Distinct();
        }

        // c=cycle, dfs=o(|N|+|E|)
        private IEnumerable<IEnumerable<TNode>> FindCycles(TNode node, IList<TNode> visited)
        {
            // Nodes without a matrix entry (unregistered targets) end the path.
            if (!_dependencyMatrix.ContainsKey(node)) // 2 if's for each node in the dependency tree 2*o(1)
                return Enumerable.Empty<IEnumerable<TNode>>(); // leaf's break

            // o(|N|)
            var result = new List<IEnumerable<TNode>>();
            // o(e)
            foreach (var child in GetDependies(node)) // e <= |N| 
            {
                // The path holds the nodes reached so far, starting with the first neighbour, not
                // the start node. A repeat counts as a cycle only when it closes back on the
                // path's first node; other repeats are dropped so the search stays finite.
                if (visited.Contains(child)) //o(1) for each in-node
                {
                    // Example: a depends on b and b depends on a. Starting at a, the path [b]
                    // extends to [b,a], then reaches b again, which is first, so [b,a] is
                    // recorded.
                    if (Equals(visited.First(), child)) // o(n)
                        result.Add(new List<TNode>(visited));
                }
                else
                {
                    //o(1)
                    var copy = new List<TNode>(visited) { child };

                    // recursive call in for-loop so o(n*dfs) -> o(N^2+E)
                    var list = FindCycles(child, copy);
                    if (list != null)
                    {
                        result.AddRange(list);
                    }
                }
            }
            // |E| + |N^2+e*N|
            return result;
        }

        /// <summary>
        /// Returns the matrix keys that are not registered nodes, meaning targets referenced by
        /// some edge but never added.
        /// </summary>
        private ISet<TNode> FindMissingNodes(IEnumerable<TNode> skip)
        {
            return new HashSet<TNode>(skip.Where(node => !_nodes.Contains(node))); // o(n) -> n=|N|
        }

        // at least one node that has no dependencies
        private List<TNode> FindLeaves(ICollection<TNode> skipList)
        {
            // pick all nodes which have no dependencies
            var leaveNodes = _nodes.Where(node => !skipList.Contains(node))
                .Select(node => new { node, count = _dependencyMatrix[node].Except(skipList).Count() })
                .Where(a => a.count == 0)
                .Select(a => a.node); // only O(N) but x2

            // A node counts as a leaf when every node that depends on it is in skipList; already
            // skipped nodes are not returned.
            return leaveNodes.ToList();
        }

        /// <summary>
        /// Break Graph into components
        /// </summary>
        public IEnumerable<DependencyGraph<TNode>> BreakByComponents()
        {
            // Each component is a tuple of its node set and the nodes in it that nothing depends
            // on; only the first item is used here.
            var components = FindComponents();
            foreach (var component in components)
            {
                var g = new DependencyGraph<TNode>();
                foreach (var node in component.Item1)
                {
                    g.AddNode(node);
                    // Copies the dependent set so changes to the new graph leave this graph's sets
                    // untouched.
                    g._dependencyMatrix[node] = new HashSet<TNode>(_dependencyMatrix[node]);
                }

                yield return g;
            }
        }

        public IEnumerable<DependencyGraph<TNode>> BreakByComponentsUsed(Func<TNode, bool> nodesFilter)
        {
            // Builds one subgraph per merged group of filtered nodes plus everything they
            // transitively depend on.
            foreach (var component in BreakByComponentsUsed(_nodes.Where(nodesFilter)))
            {
                var g = new DependencyGraph<TNode>();
                foreach (var node in component)
                {
                    g.AddNode(node);
                    g._dependencyMatrix[node] = new HashSet<TNode>(_dependencyMatrix[node]);
                }
                foreach(var kvp in g._dependencyMatrix)
                {
                    // Drops dependents outside the subgraph, so each subgraph only refers to its
                    // own nodes.
                    kvp.Value.IntersectWith(g._nodes);
                }

                yield return g;
            }
        }

        public IEnumerable<ISet<TNode>> BreakByComponentsUsed(IEnumerable<TNode> availableNodes)
        {
            var results = new List<ISet<TNode>>();
            // For each starting node, collects it and every node it transitively depends on,
            // following edges in that direction only.
            foreach(var node in availableNodes)
            {
                var discovered = new HashSet<TNode>();

                var nodeStack = new Stack<TNode>();
                nodeStack.Push(node);
                while (nodeStack.Count > 0)
                {
                    var nodeToCheck = nodeStack.Pop();
                    if (!discovered.Contains(nodeToCheck))
                    {
                        discovered.Add(nodeToCheck);
                        var children = GetDependies(nodeToCheck).ToArray();
                        foreach (var child in children.Where(targetNode => !nodeStack.Contains(targetNode)))
                        {
                            nodeStack.Push(child);
                        }
                    }
                }
                results.Add(discovered);
            }

            // Merges overlapping groups. After a merge, resetting j to i rescans from i+1, because
            // the enlarged set may now overlap a group checked earlier. Example: {A,C}, {B,C}, {D}
            // become {A,B,C} and {D}.
            for (int i = 0; i < results.Count; ++i)
            {
                for (int j = i + 1; j < results.Count; ++j)
                {
                    if(results[i] != null && results[j] != null && results[i].Overlaps(results[j]))
                    {
                        results[i].UnionWith(results[j]);
                        results[j] = null;
                        j = i;
                    }
                }
            }

            return results.Where(t => t != null).ToList();
        }

        /// <summary>
        /// Finds weakly connected components by searching both ways from each node not already
        /// placed in a component.
        /// </summary>
        internal IEnumerable<Tuple<ISet<TNode>, ISet<TNode>>> FindComponents()
        {
            var components = new List<Tuple<ISet<TNode>, ISet<TNode>>>();
            foreach (var node in _nodes)
            {
                // Nodes reached in an earlier search already belong to that component, so each
                // component is built once.
                if (components.Any(t => t.Item1.Contains(node)))
                {
                    //this node is part of an existing component so we can skip
                    continue;
                }

                var discovered = new HashSet<TNode>();
                var nodeStack = new Stack<TNode>();
                nodeStack.Push(node);

                while (nodeStack.Count > 0)
                {
                    var nodeToCheck = nodeStack.Pop();
                    if (!discovered.Contains(nodeToCheck))
                    {
                        discovered.Add(nodeToCheck);
                        // Follows the nodes this node depends on.
                        foreach (var child in GetDependies(nodeToCheck))
                        {
                            nodeStack.Push(child);
                        }

                        // Also follows the nodes that depend on this node, so edge direction does
                        // not split a component.
                        var children = GetDependencies(nodeToCheck);
                        foreach (var child in children.Where(targetNode => !nodeStack.Contains(targetNode)))
                        {
                            nodeStack.Push(child);
                        }
                    }
                }
                // The second item holds the members that no node depends on.
                components.Add(Tuple.Create<ISet<TNode>, ISet<TNode>>(discovered, FindLeavesAmong(discovered)));
            }

            return components;
        }

        /// <summary>
        /// dependencies of n
        /// </summary>
        public ISet<TNode> GetDependencies(TNode n)
        {
            // Returns the live set of nodes that depend on n, not a copy; throws
            // KeyNotFoundException if n has no matrix entry.
            return _dependencyMatrix[n];
        }

        /// <summary>
        /// nodes that create a dependency to n
        /// </summary>
        private IEnumerable<TNode> GetDependies(TNode n)
        {
            // Returns the nodes n depends on by scanning every matrix entry for n, so the cost
            // grows with the number of keys.
            return _dependencyMatrix.Where(t => t.Value.Contains(n)).Select(t => t.Key).Distinct();
        }

        /// <summary>
        /// Collects every node n depends on directly or transitively, in depth-first order, without
        /// n itself even when a cycle leads back to it.
        /// </summary>
        public IEnumerable<TNode> GetDependiesAllTheWay(TNode n)
        {
            var nodeStack = new Stack<TNode>();
            nodeStack.Push(n);
            var result = new List<TNode>();
            while (nodeStack.Any())
            {
                var node = nodeStack.Pop();

                // Skips nodes already collected, and also nodes that still have a copy waiting on
                // the stack; that copy is handled later.
                if (result.Contains(node) || nodeStack.Contains(node))
                    continue;

                if (!Equals(node, n))
                    result.Add(node);

                var dependecies = GetDependies(node);
                dependecies.Apply(d => nodeStack.Push(d));
            }

            return result;
        }

        /// <summary>
        /// Same walk as GetDependiesAllTheWay, but follows dependents, so it collects every node
        /// that needs n directly or transitively; n must have a matrix entry.
        /// </summary>
        public IEnumerable<TNode> GetDependenciesAllTheWay(TNode n)
        {
            var nodeStack = new Stack<TNode>();
            nodeStack.Push(n);
            var result = new List<TNode>();
            while (nodeStack.Any())
            {
                var node = nodeStack.Pop();

                if (result.Contains(node) || nodeStack.Contains(node))
                    continue;

                if (!Equals(node, n))
                    result.Add(node);

                var dependecies = GetDependencies(node);
                dependecies.Apply(d => nodeStack.Push(d));
            }

            return result;
        }

        /// <summary>
        /// Members whose dependent set is empty, meaning no node depends on them.
        /// </summary>
        private ISet<TNode> FindLeavesAmong(ISet<TNode> discovered)
        {
            return new HashSet<TNode>(discovered.Where(n => _dependencyMatrix[n].Count == 0));
        }

        /// <summary>
        /// One line per registered node, with the node first and its dependents after the arrow.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            foreach (var node in _nodes)
            {
                sb.AppendFormat("{0} <- {1}", node, string.Join("; ", _dependencyMatrix[node])).AppendLine();
            }

            return sb.ToString();
        }

        object ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// The result wraps the same list and dictionary as this graph, so adding or removing
        /// through either graph changes both.
        /// </summary>
        public DependencyGraph<TNode> Clone()
        {
            return new DependencyGraph<TNode>(_nodes, _dependencyMatrix);
        }

        /// <summary>
        /// Counts the nodes that depend on n, read directly from n's matrix set.
        /// </summary>
        public int GetInCount(TNode n)
        {
            return GetDependencies(n).Count();
        }

        public int GetOutCount(TNode n)
        {
            return GetDependies(n).Count();
        }

        /// <summary>
        /// Dependents minus dependencies; a node with 3 dependents that depends on 1 node scores 2.
        /// </summary>
        public int GetNodeCost(TNode n)
        {
            return GetInCount(n) - GetOutCount(n);
        }

        /// <summary>
        /// Takes a snapshot of the node list and returns the cycles found from it.
        /// </summary>
        public IEnumerable<DirectedCycle<TNode>> GetCycles()
        {
            return FindCycles(Nodes.ToList());
        }
    }
}
