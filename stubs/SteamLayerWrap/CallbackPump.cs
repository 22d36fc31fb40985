// Stand-in for the maker's SteamLayerWrap assembly, which wraps the Steam client (a host program
// that is not rebuilt here). This file holds the queue of pending callbacks: requests made to the
// stand-in post their answers here, and SteamAPIWrap.RunCallbacks (called by SteamAPIRunner on each
// tick) raises them. Answers are never raised inside the call that asked for them, because the
// launcher registers its waiters only after the call returns.
namespace SteamLayerWrap
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;

    internal sealed class CallbackPump
    {
        private readonly object _lock = new object();
        private readonly List<KeyValuePair<object, Action>> _pending = new List<KeyValuePair<object, Action>>();

        /// <summary>Queues an action; key lets it be removed before it runs.</summary>
        public void Post(object key, Action action)
        {
            lock (_lock)
            {
                _pending.Add(new KeyValuePair<object, Action>(key, action));
            }
        }

        /// <summary>Drops the pending actions whose key equals the given one.</summary>
        public void Remove(object key)
        {
            lock (_lock)
            {
                _pending.RemoveAll(t => Equals(t.Key, key));
            }
        }

        public bool HasPending(object key)
        {
            lock (_lock)
            {
                return _pending.Any(t => Equals(t.Key, key));
            }
        }

        /// <summary>
        /// Runs the actions that were pending when it was called. Actions posted while they run wait
        /// for the next call. An action that throws is traced and the rest still run.
        /// </summary>
        public void Run()
        {
            List<KeyValuePair<object, Action>> batch;
            lock (_lock)
            {
                if (_pending.Count == 0)
                {
                    return;
                }
                batch = _pending.ToList();
                _pending.Clear();
            }
            foreach (KeyValuePair<object, Action> item in batch)
            {
                try
                {
                    item.Value();
                }
                catch (Exception ex)
                {
                    Trace.TraceError("SteamLayerWrap stand-in callback failed: {0}", ex);
                }
            }
        }
    }
}
