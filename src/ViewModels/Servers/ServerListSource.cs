/*
 * A base class that turns servers reported by a browser future into row view models and publishes
 * them in batches. Once a future is attached through HookFuture, each added server is only queued.
 * A timer drains the queue every second, drops servers whose query endpoint was already seen,
 * builds rows through the factory and raises ExpandedRaw and then Expanded. The future's
 * completion raises Completed, and cancelling the refresh token raises Cancelled. The set of seen
 * servers is cleared on each RefreshAsync before RefreshAsyncCore runs.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using log4net;
using Launcher.Steam;
using Launcher.Steam.Servers;
using Utils;
using Utils.Collections.Concurrent;

namespace Launcher.ViewModels.Servers
{
    public abstract class ServerListSource : IServerListSource
    {
        public event EventHandler<ServerListSourceExtendedEventArgs> Expanded;
        public event EventHandler<ServerListSourceExtendedRawEventArgs> ExpandedRaw;
        public event EventHandler Completed;
        public event EventHandler Cancelled;

        private Func<IServerInfo, ServerRowViewModel> Factory { get; set; }
        protected IServerBrowserService ServerBrowserService { get; private set; }

        /// <summary>
        /// Holds servers already turned into rows, keyed by query endpoint. A server reported twice
        /// yields one row until the next refresh clears the set.
        /// </summary>
        private readonly ConcurrentSet<IServerInfo> _allServers = new ConcurrentSet<IServerInfo>(new KeyComparer());

        /// <summary>
        /// Filled from future events and replaced whole by the timer tick, which is why the field
        /// is not readonly.
        /// </summary>
        private ConcurrentBag<IServerInfo> _batchUpdateQueue = new ConcurrentBag<IServerInfo>();

        public ServerListSource(Func<IServerInfo, ServerRowViewModel> factory, IServerBrowserService ses)
        {
            ServerBrowserService = ses;
            Factory = factory;
            // The first tick comes after 500 ms and then every 1000 ms on a thread-pool thread.
            // The Expanded events are therefore raised off the UI thread.
            _batchUpdateTimer = new Timer(BatchUpdateTimerTick, null, TimeSpan.FromMilliseconds(500), TimeSpan.FromMilliseconds(1000));
        }

        protected virtual void OnExpanded(ServerListSourceExtendedEventArgs e)
        {
            var handler = Expanded;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void OnExpandedRaw(ServerListSourceExtendedRawEventArgs e)
        {
            var handler = ExpandedRaw;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected abstract void RefreshAsyncCore(CancellationToken cancellationToken);

        private Timer _batchUpdateTimer;

        private IServerBrowserListFuture _future;

        /// <summary>
        /// Attaching a future that has already finished raises Completed at once, since its
        /// completion event may have fired before the handlers were added.
        /// </summary>
        public void HookFuture(IServerBrowserListFuture future)
        {
            _future = future;
            if (_future != null)
            {
                _future.FutureServerAdded += FutureOnFutureServerAdded;
                _future.FutureServerComplete += FutureOnFutureServerComplete;

                if (_future.CompletionTask.IsCompleted)
                {
                    OnCompleted();
                }
            }
        }

        /// <summary>
        /// Removes both handlers but leaves the field set.
        /// </summary>
        public void UnhookFuture()
        {
            if (_future != null)
            {
                _future.FutureServerAdded -= FutureOnFutureServerAdded;
                _future.FutureServerComplete -= FutureOnFutureServerComplete;
            }
        }

        private void FutureOnFutureServerComplete(object sender, EventArgs eventArgs)
        {
            OnCompleted();
        }

        private void FutureOnFutureServerAdded(object sender, FutureServerAddedEventArgs e)
        {
            // Servers are only queued here; rows are built on the next timer tick.
            _batchUpdateQueue.Add(e.Server);
        }

        protected virtual void OnCompleted()
        {
            var handler = Completed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void BatchUpdateTimerTick(object state)
        {
            if (_batchUpdateQueue.IsEmpty)
            {
                return;
            }

            // An empty bag is swapped in atomically. Servers added while this batch is processed
            // land in the new bag and are neither lost nor handled twice.
            var queue = Interlocked.Exchange(ref _batchUpdateQueue, new ConcurrentBag<IServerInfo>());

            var items = new List<ServerRowViewModel>();
            foreach (var server in queue)
            {
                try
                {
                    // TryAdd fails for an endpoint already seen, which filters duplicates both
                    // within this batch and across ticks.
                    if (_allServers.TryAdd(server))
                    {
                        items.Add(Factory(server));
                    }
                }
                catch (Exception e)
                {
                    // If the factory throws, the server leaves the seen set so a later report can
                    // retry it.
                    Logger.Error(e);
                    _allServers.TryRemove(server);
                }
            }

            if (items.Any())
            {
                // The raw event carries the whole drained batch, including duplicates skipped
                // above, while Expanded carries only new rows. Neither event fires when no new row
                // was made.
                OnExpandedRaw(new ServerListSourceExtendedRawEventArgs(queue));
                OnExpanded(new ServerListSourceExtendedEventArgs(items));
            }
        }

        public void RefreshAsync(CancellationToken cancellationToken)
        {
            // Clearing first lets servers from an earlier refresh appear again.
            _allServers.Clear();
            // If the token is already cancelled, Register runs the callback immediately, so
            // Cancelled fires before RefreshAsyncCore starts.
            cancellationToken.Register(() => Cancelled.Raise(this, EventArgs.Empty));

            RefreshAsyncCore(cancellationToken);
        }

        protected static ILog Logger = Utils.LoggerUtils.CreateForCurrentClass();

        /// <summary>
        /// Two servers count as the same when their query endpoints are equal. A null server or
        /// null endpoint hashes to 0.
        /// </summary>
        private class KeyComparer : EqualityComparer<IServerInfo>
        {
            public override bool Equals([CanBeNull] IServerInfo x, [CanBeNull] IServerInfo y)
            {
                if (x == null && y == null) return true;
                if (x == null || y == null) return false;
                return Equals(x.QueryEndPoint, y.QueryEndPoint);
            }

            public override int GetHashCode([CanBeNull] IServerInfo obj)
            {
                if (obj == null || obj.QueryEndPoint == null) return 0;
                return obj.QueryEndPoint.GetHashCode();
            }
        }
    }
}
