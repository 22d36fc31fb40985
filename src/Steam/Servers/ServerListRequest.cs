/*
 * Collects the results of one server-list query and exposes them as events plus a Task. The queue
 * feeds it through AddServer for each responding server and through SetTotalServerCount when the
 * refresh ends. Either call can raise Complete and finish the Task. Results are keyed by server
 * index, so the count is of distinct indexes. Cancellation, from the token or called directly,
 * ends the Task as cancelled unless it has already finished.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SteamLayerWrap;
using log4net;
using Utils;

namespace Launcher.Steam.Servers
{    
    public class ServerListRequest
    {
        public event EventHandler<ServerListRequestServerAddedEventArgs> ServerFound;
        public event EventHandler Complete;
        /// <summary>
        /// Completed only through TrySetResult or TrySetCanceled, so the first completion wins and
        /// later calls are ignored.
        /// </summary>
        public TaskCompletionSource<object> _tcs;
        public Task Task { get {return _tcs.Task; } }

        private static readonly ILog Logger = LogManager.GetLogger("ServerBrowser.Service");
        /// <summary>
        /// Keyed by the service's server index. Reporting the same index again overwrites the entry
        /// instead of adding a new one.
        /// </summary>
        private readonly IDictionary<int, GameServerItemWrap> _innerDictionary = new Dictionary<int, GameServerItemWrap>();

        private int _totalServerCount;        

        /// <summary>
        /// This constructor leaves CancellationToken at its default value, which never cancels, and
        /// attaches no handlers.
        /// </summary>
        public ServerListRequest(ListType listType, bool requestDetails, ServerFilterWrap filter)
        {     
            _tcs = new TaskCompletionSource<Object>();
            ListType = listType;
            RequestDetails = requestDetails;
            ServerFilterWrap = filter;
        }

        public ServerListRequest(ServerListRequestOptions rr)
        {
            _tcs = new TaskCompletionSource<Object>();
            ListType = rr.ListType;
            RequestDetails = rr.RequestDetails;
            ServerFilterWrap = rr.ServerFilterWrap;
            Complete += rr.Complete;
            ServerFound += rr.ServerFound;
            CancellationToken = rr.CancellationToken;
            // Cancelling the caller's token ends the Task as cancelled. The queue registers its
            // own callback on the same token later.
            rr.CancellationToken.Register(Cancel);
        }
        #region MyRegion

        public int TotalServerCount
        {
            get { return _totalServerCount; }
        }

        public CancellationToken CancellationToken { get; set; }

        /// <summary>
        /// The number of servers in the request
        /// </summary>
        public int ComputedServerCount
        {
            get
            {
                return _innerDictionary.Count;
            }
        }

        #endregion
        /// <summary>
        /// Returns true once the number of distinct indexes equals TotalServerCount. For example,
        /// with a total of 3, the third distinct index raises Complete and finishes the Task. While
        /// the total is still 0 nothing matches, because the count is at least 1 after the add.
        /// </summary>
        public bool AddServer(int serverIndex, GameServerItemWrap serverInfo)
        {
            if (_innerDictionary.ContainsKey(serverIndex))
                _innerDictionary[serverIndex] = serverInfo;
            else
                _innerDictionary.Add(serverIndex, serverInfo);

            ServerFound.Raise(this, new ServerListRequestServerAddedEventArgs(serverIndex, serverInfo));
            Logger.DebugFormat("{0}/{1}", _innerDictionary.Count, TotalServerCount);
            if (_innerDictionary.Count == TotalServerCount)
            {
                RaiseComplete();
                _tcs.TrySetResult(null);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Records the final count and always completes the request, even if fewer servers have
        /// arrived than were counted, so the return value is always true.
        /// </summary>
        public bool SetTotalServerCount(int value)
        {
            _totalServerCount = value;
            Logger.DebugFormat("{0}/{1}", _innerDictionary.Count, TotalServerCount);
            RaiseComplete();
            _tcs.TrySetResult(null);
            return true;
        }

        private void RaiseComplete()
        {
            Logger.Info("RequestT Complete");
            this.Complete.Raise(this, EventArgs.Empty);
        }

        /// <summary>
        /// Builds a new list on each read. Null entries are skipped, and each remaining server
        /// gives one key from its IP and query port.
        /// </summary>
        public IReadOnlyCollection<ServerKey> Keys
        {
            get
            {
                return _innerDictionary.Values
                    .Where(t => t != null)                    
                    .Select(t => new ServerKey(t.IP, t.QueryPort))
                    .ToList();
            }
        }

        public void Cancel()
        {
            _tcs.TrySetCanceled();
        }

        public ListType ListType { get; set; }
        public bool RequestDetails { get; set; }

        public ServerFilterWrap ServerFilterWrap { get; set; }

        public void QueryInitiated()
        {
        }
    }
    
    public class ServerListRequestServerAddedEventArgs : EventArgs
    {
        public ServerListRequestServerAddedEventArgs(int serverIndex, GameServerItemWrap serverData)
        {
            ServerIndex = serverIndex;
            ServerData = serverData;
        }

        public int ServerIndex { get; set; }
        public GameServerItemWrap ServerData { get; set; }
    }
}
