using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;

namespace Launcher.Extensions.Graphs
{
    /// <summary>
    /// Represents a directed edge between two nodes.
    /// </summary>
    public class DirectedEdge<TNode>
    {
        /// <summary>
        /// The start node of the edge.
        /// </summary>
        public TNode StartNode
        {
            get;
            set;
        }

        /// <summary>
        /// The end node of the edge.
        /// </summary>
        public TNode EndNode
        {
            get;
            set;
        }

        /// <summary>
        /// Creates a new DirectedEdge instance.
        /// </summary>
        public DirectedEdge(TNode startNode, TNode endNode)
        {
            StartNode = startNode;
            EndNode = endNode;
        }

        /// <summary>
        /// Used for debugging purposes.
        /// </summary>
        public override string ToString()
        {
            return String.Format("({0} -> {1})", StartNode, EndNode);
        }
        
    }

    /// <summary>
    /// Represents a directed graph cycle.
    /// </summary>
    public class DirectedCycle<TNode> where TNode : IEquatable<TNode>
    {
        /// <summary>
        /// The  nodes that make up the cycle.
        /// </summary>
        public IList<TNode> Nodes
        {
            get;
            set;
        }

        /// <summary>
        /// Generates a collection of edges that this graph cycle represents.
        /// </summary>
        public IEnumerable<DirectedEdge<TNode>> Edges
        {
            get
            {
                for(int i = 0; i < Nodes.Count - 1; i++)
                {
                    yield return new DirectedEdge<TNode>(Nodes[i], Nodes[i + 1]);
                }

                // This closing edge leads from the last node back to the first, so N nodes always
                // give N edges. At least one node is required, or the index here is out of range.
                yield return new DirectedEdge<TNode>(Nodes[Nodes.Count - 1], Nodes[0]);
            }
        }

        /// <summary>
        /// Used for debugging purposes.  Displays a directed graph cycle in the form "A -> B -> C -> A"
        /// </summary>
        public override string ToString()
        {
            return String.Join(" -> ", Nodes);
        }

        /// <summary>
        /// Creates a new directed graph cycle instance.
        /// </summary>
        public DirectedCycle(IEnumerable<TNode> nodes)
        {
            // The nodes are copied into a new list, so the caller's sequence is read only once.
            Nodes = nodes.ToList();
        }

        protected bool Equals(DirectedCycle<TNode> other)
        {
            return Equals(Nodes, other.Nodes);
        }

        /// <summary>
        /// Determines whether the given object is the same cycle, possibly starting at another node.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;

            var other = (DirectedCycle<TNode>) obj;

            if (other.Nodes.Count != Nodes.Count) return false;

            // Same-order lists match without looking for a rotation. This check also covers two
            // empty cycles before First would throw.
            if (other.Nodes.SequenceEqual(Nodes))
                return true;

            var firstNode = Nodes.First();

            // If the other cycle is a rotation, it must contain this cycle's first node. Its index
            // there is the rotation offset. When a node repeats, only its first occurrence is
            // tried.
            var position = other.Nodes.IndexOf(firstNode);

            if (position == -1)
                return false;

            for (var i = 0; i < Nodes.Count; i++)
            {
                // Each node i is compared with the node `position` steps further round in the
                // other cycle. For example, A,B,C against C,A,B gives position 1, so A, B and C
                // are checked against other[1], other[2] and other[0].
                if (!Equals(Nodes[i], other.Nodes[(i + position)%other.Nodes.Count]))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Generates the hashcode for this directed graph cycle, which is based upon its node count.
        /// </summary>
        public override int GetHashCode()
        {
            if (Nodes == null) return 0;

            // The hash is the node count alone, because the same cycle started at another node
            // must hash equally to match Equals. Cycles of the same length therefore share a hash.
            return Nodes.Count;
        }
    }

    [Serializable]
    public class MissingNodesException : Exception
    {
        public MissingNodesException()
        { }

        public MissingNodesException(string message) : base(message)
        { }

        public MissingNodesException(string message, Exception inner) : base(message, inner)
        { }

        protected MissingNodesException(

          SerializationInfo info,

          StreamingContext context)

            : base(info, context)
        { }
    }
}
