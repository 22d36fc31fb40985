/*
 * Tracks several ordering chains, each a queue of groups of addon ids, and exposes only the front
 * group of each chain. GetReachable returns the union of all front groups without duplicates. Take
 * removes one addon from every front group and dequeues groups that are empty, which advances
 * those chains. Alternating GetReachable and Take walks all chains forward together.
 */
using System.Collections.Generic;
using System.Linq;
using Launcher.Extensions.Models;

namespace Launcher.Extensions {
    public class Orderning {
        private readonly List<Queue<List<IAddonIdentifier>>> _queues = new List<Queue<List<IAddonIdentifier>>>();

        public Orderning() {
        }

        public Orderning(IEnumerable<IEnumerable<List<IAddonIdentifier>>> chains) {
            AddRange(chains);
        }

        public void Add(IEnumerable<List<IAddonIdentifier>> chain) {
            var q = new Queue<List<IAddonIdentifier>>();
            foreach(var e in chain) {
                q.Enqueue(e);
            }

            _queues.Add(q);
        }

        public void AddRange(IEnumerable<IEnumerable<List<IAddonIdentifier>>> chains) {
            foreach(var chain in chains) {
                Add(chain);
            }
        }

        public IEnumerable<IAddonIdentifier> GetReachable(IAddonIdentifier temp) {
            var extensions = new List<IAddonIdentifier>();

            // The first chain that contains temp anywhere, not only in its front group,
            // contributes its front group first.
            Queue<List<IAddonIdentifier>> firstQueue = _queues.FirstOrDefault(
                                                                              q => q.Any(
                                                                                         t => t.Contains(temp)));


            if(firstQueue != null && firstQueue.Count > 0) {
                foreach(var ext in firstQueue.Peek()) {
                    if(!extensions.Contains(ext)) {
                        extensions.Add(ext);
                    }
                }
            }

            List<Queue<List<IAddonIdentifier>>> otherQueues = _queues.Where(
                                                                            q => q != firstQueue).ToList();

            foreach(var queue in otherQueues) {
                if(queue.Count > 0) {
                    foreach(var ext in queue.Peek()) {
                        if(!extensions.Contains(ext)) {
                            extensions.Add(ext);
                        }
                    }
                }
            }

            // If temp is in the result, it is swapped to position 0; for example, [a,b,temp,c]
            // becomes [temp,b,a,c]. An absent temp gives -1, and nothing moves.
            var index = extensions.IndexOf(temp);
            if(index > 0) {
                var o = extensions[0];
                extensions[0] = extensions[index];
                extensions[index] = o;
            }

            return extensions;
        }

        public void Take(IAddonIdentifier e) {
            IEnumerable<Queue<List<IAddonIdentifier>>> filteredQueues =
                _queues.Where(q => q.Any());

            foreach(var queue in filteredQueues) {
                var peek = queue.Peek();
                if(peek != null) {
                    if(peek.Contains(e)) {
                        peek.Remove(e);
                    }
                    // The front group is dequeued whenever it is empty, even when e was not in it.
                    if(peek.Count == 0) {
                        queue.Dequeue();
                    }
                }
            }
        }
    }
}
