/*
 * Tracks one asynchronous server-list fetch. RaiseNewServer forwards each server to
 * FutureServerAdded handlers, and RaiseFutureServerComplete finishes CompletionTask and raises
 * FutureServerComplete. Cancelling the token passed to the constructor cancels the task instead,
 * and whichever of the two happens first fixes the task's final state.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using log4net;
using SteamLayerWrap;
using Utils;

namespace Launcher.Steam.Servers
{
    internal class ServerBrowserListFuture : IServerBrowserListFuture
    {
        private static readonly ILog Logger = LogManager.GetLogger("ServerBrowser.Service");
        private CancellationToken CancellationToken { get; set; }

        public event EventHandler<FutureServerAddedEventArgs> FutureServerAdded;
        public event EventHandler<EventArgs> FutureServerComplete;
        

        public bool IsRunning { get; private set; }
        public int NumberOfServers { get; set; }

        public IDictionary<ServerKey, IServerInfo> Servers { get; private set; }

        public Task CompletionTask { get { return TaskCompletionSource.Task; } }
        private TaskCompletionSource<object> TaskCompletionSource { get; set; }

        public ServerBrowserListFuture(CancellationToken ct)
        {
            TaskCompletionSource = new TaskCompletionSource<object>();
            this.Servers = new ConcurrentDictionary<ServerKey, IServerInfo>();

            // Starts at -1, a value no real server count can take.
            this.NumberOfServers = -1;
            this.CancellationToken = ct;
            // If the token is already cancelled, Register runs OnCancelled at once, so the task is
            // cancelled before construction ends.
            ct.Register(OnCancelled);
        }

        private void OnCancelled()
        {
            IsRunning = false;
            TaskCompletionSource.TrySetCanceled();
        }


        public void RaiseNewServer(IServerInfo server)
        {
            Logger.DebugFormat("Server added: {0}", server.QueryEndPoint);
            FutureServerAdded.Raise(this, new FutureServerAddedEventArgs(server));

        }
        public virtual void RaiseFutureServerComplete()
        {
            
            // The result is set before the event fires, so handlers see CompletionTask finished.
            // After cancellation TrySetResult does nothing, but the event still fires.
            TaskCompletionSource.TrySetResult(null);
            FutureServerComplete.Raise(this, EventArgs.Empty);
        }
    }
}
