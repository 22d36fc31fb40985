/*
 * Runs server-list queries one after another on a single MatchmakingServiceWrap. Query either
 * starts a request at once or adds it to the SpecialQueue. InitQuery picks the service call for
 * the list type and details flag and starts it. The service's events then feed whichever request
 * is _current: each responding server is added to it, and refresh-complete passes the total count
 * before MoveToNext starts the next queued request or clears _current. Cancelling through a
 * request's token stops the service if that request is current, or takes it out of the queue
 * otherwise.
 */
using System;
using System.Collections.Generic;
using SteamLayerWrap;
using log4net;

namespace Launcher.Steam.Servers
{
    /// <summary>
    /// A queue of requests that runs the requests in sequence.
    /// </summary>
    public class LinearRequestQueue
    {
        #region fields

        /// <summary>
        /// Logger name is shared with ServerListRequest, so both classes log under one category.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger("ServerBrowser.Service");
        /// <summary>
        /// The request whose results the service events are feeding. Null means idle, and in that
        /// case Query starts a new request at once instead of queuing it.
        /// </summary>
        private ServerListRequest _current;

        /// <summary>
        /// Contains a type classification for the request parameters
        /// </summary>
        private struct RequestActionKey
        {
            /// <summary>
            /// Initializes a new instance of the RequestActionKey structure.
            /// </summary>
            public RequestActionKey(ListType listType, bool details) : this()
            {
                ListType = listType;
                Details = details;
            }

            /// <summary>
            /// Get or set ListType
            /// </summary>
            public ListType ListType { get; set; }
            /// <summary>
            /// Get or set Details
            /// </summary>
            public bool Details { get; set; }
        }

        /// <summary>
        /// Dictionary that maps the parameters to a single request to a delegate that can execute it
        /// </summary>
        private static readonly IDictionary<RequestActionKey, Action<MatchmakingServiceWrap, ServerFilterWrap>>
            ActionForDetails = new Dictionary<RequestActionKey, Action<MatchmakingServiceWrap, ServerFilterWrap>>
            {
                {
                    new RequestActionKey(ListType.Internet, true),
                    (m, f) => m.RequestInternetServerListWithDetails(f)
                },
                {
                    new RequestActionKey(ListType.Favorite, true),
                    (m, f) => m.RequestFavoritesServerListWithDetails(f)
                },
                {
                    new RequestActionKey(ListType.Friends, true),
                    (m, f) => m.RequestFriendsServerListWithDetails(f)
                },
                {
                    new RequestActionKey(ListType.Recent, true),
                    (m, f) => m.RequestHistoryServerListWithDetails(f)
                },
                {
                    new RequestActionKey(ListType.Internet, false),
                    (m, f) => m.RequestInternetServerList(f)
                },
                {
                    new RequestActionKey(ListType.Favorite, false),
                    (m, f) => m.RequestFavoritesServerList(f)
                },
                {
                    new RequestActionKey(ListType.Friends, false),
                    (m, f) => m.RequestFriendsServerList(f)
                },
                {
                    new RequestActionKey(ListType.Recent, false),
                    (m, f) => m.RequestHistoryServerList(f)
                }
            };

        /// <summary>
        /// Lock object for _current and _queue, taken by Query, Cancel and MoveToNext. MoveToNext
        /// takes it again when Cancel or InitQuery already hold it, which a C# lock allows on the
        /// same thread.
        /// </summary>
        private readonly object key = new object();
        /// <summary>
        /// Pending requests in arrival order. A linked list is used so that a cancelled request can
        /// be removed from the middle.
        /// </summary>
        private readonly SpecialQueue<ServerListRequest> _queue = new SpecialQueue<ServerListRequest>();
        #endregion

        #region ctor
        /// <summary>
        /// Initializes a new instance of the LinearRequestQueue class.
        /// </summary>
        public LinearRequestQueue(MatchmakingServiceWrap matchmakingService)
        {
            // The service is stored before any Query can run, because InitQuery calls it through
            // this property. The three subscriptions route every service callback to the current
            // request, and nothing here detaches them.
            MatchmakingServiceWrap = matchmakingService;
            matchmakingService.ServerResponded += MatchmakingServiceOnServerResponded;
            matchmakingService.ServerFailedToRespond += MatchmakingServiceOnServerFailedToRespond;
            matchmakingService.RefreshComplete += MatchmakingServiceOnRefreshComplete;
        }
        #endregion

        MatchmakingServiceWrap MatchmakingServiceWrap { get; set; }
        #region public methods
        /// <summary>
        /// Adds a query to the queue.
        /// </summary>        
        public ServerListRequest Query(ServerListRequestOptions rr)
        {            
            Logger.DebugFormat("Query");

            // The options are copied into a new request, which also attaches the options' Complete
            // and ServerFound handlers and registers on their cancellation token.
            var request = new ServerListRequest(rr);

            lock (key)
            {
                // The idle check and the start happen under one lock, so two concurrent calls
                // cannot both see an idle queue and start two requests.
                if (_current == null)
                {
                    _current = request;
                    InitQuery(request);
                }
                else
                {
                    _queue.Enqueue(request);
                }
                // The request is returned whether it started or was queued, so callers can await
                // its Task or listen to its events either way.
                return request;
            }
        }

        /// <summary>
        /// Starts one request on the service. Both callers, Query and MoveToNext, hold the lock
        /// while they call it.
        /// </summary>
        private void InitQuery(ServerListRequest request)
        {
            Action<MatchmakingServiceWrap, ServerFilterWrap> steamRequest;
            // Any request still running on the service is cancelled first, because the service
            // feeds a single result stream into _current.
            MatchmakingServiceWrap.CancelRequest();

            Logger.InfoFormat("Init query {0}", request.ListType);
            try
            {
                // Looks up the service call for the pair. For example, (Recent, false) maps to
                // RequestHistoryServerList. A pair missing from the table throws
                // KeyNotFoundException, which the catch below handles.
                steamRequest = ActionForDetails[
                    new RequestActionKey(request.ListType, request.RequestDetails)];
                // If the token is already cancelled, Register runs Cancel right away on this
                // thread. Cancel can then move _current on to the next request, and the identity
                // check that follows stops the old request from being started.
                request.CancellationToken.Register(t => Cancel((ServerListRequest) t), request);
                if (!ReferenceEquals(_current, request))
                    return;
                request.QueryInitiated();
                // Results come back through the service events, not as a return value.
                steamRequest(MatchmakingServiceWrap, request.ServerFilterWrap);
                Logger.InfoFormat("Query initiated {0}", request.ListType);
            } catch (Exception e)
            {
                Logger.Error(e);
                // On failure, only a request that is still current moves the queue on and is
                // cancelled. A request that a cancellation has already replaced is left alone.
                if (ReferenceEquals(_current, request))
                {
                    MoveToNext();
                    request.Cancel();
                }
            }
        }
        
        /// <summary>
        /// Runs from the token callback. If the request is current, it stops the service and moves
        /// the queue on. If it is queued, it is only removed, so it never starts.
        /// </summary>
        private void Cancel(ServerListRequest t)
        {
            lock (key)
            {
                if (ReferenceEquals(_current, t))
                {
                    MatchmakingServiceWrap.CancelRequest();
                    MoveToNext();
                } else
                {
                    _queue.Remove(t);
                }
            }
            // This runs outside the lock. ServerListRequest.Cancel uses TrySetCanceled, so when
            // the request's own token registration also fires, the second cancellation has no
            // further effect.
            t.Cancel();
        }
        #endregion

        #region private members

        /// <summary>
        /// Handles the end of a service refresh. SetTotalServerCount as written always returns
        /// true, so every refresh-complete moves the queue on to the next request.
        /// </summary>
        private void MatchmakingServiceOnRefreshComplete(object sender, RefreshCompletedEventArgs e)
        {
            Logger.InfoFormat("LQ Refresh complete");
            // With no current request, the event has no request to update and is ignored.
            if (_current == null)
                return;
            if (_current.SetTotalServerCount(e.ServerCount))
            {   
                MoveToNext();
            }
        }

        private void MatchmakingServiceOnServerResponded(object sender, ServerRespondedEventArgs e)
        {
            Logger.DebugFormat("LQ Server responded");
            if (_current == null)
                return;
            // Each responding server is stored under its index in the current request. An index
            // reported twice replaces the earlier entry.
            _current.AddServer(e.ServerIndex, e.ServerInfo);
        }

        /// <summary>
        /// Promotes the oldest queued request and starts it, or marks the queue idle when nothing
        /// is waiting. The next InitQuery runs while the lock is still held.
        /// </summary>
        private void MoveToNext()
        {
            Logger.DebugFormat("MoveToNext");
            lock (key)
            {
                if (_queue.IsEmpty)
                {
                    _current = null;
                }
                else
                {
                    _current = _queue.Dequeue();
                    InitQuery(_current);
                }
            }
        }

        private void MatchmakingServiceOnServerFailedToRespond(object sender, ServerFailedToRespondEventArgs e)
        {
        }
        #endregion private members

        #region nested

        /// <summary>
        /// A ubiquitous queue that can remove arbitrary items
        /// </summary>
        public class SpecialQueue<T>
        {
            /// <summary>
            /// Backs FIFO order. Dequeue and Peek read First.Value, and First is null on an empty
            /// LinkedList, so callers must check IsEmpty first, as MoveToNext does.
            /// </summary>
            private readonly LinkedList<T> _list = new LinkedList<T>();

            /// <summary>
            /// returns true if Count == 0;
            /// </summary>
            public bool IsEmpty
            {
                get { return _list.Count == 0; }
            }

            public void Enqueue(T t)
            {                
                _list.AddLast(t);
            }

            public T Dequeue()
            {                
                var result = _list.First.Value;
                _list.RemoveFirst();
                return result;
            }

            public T Peek()
            {                
                return _list.First.Value;
            }

            /// <summary>
            /// Removes the first occurence of value.
            /// </summary>
            public bool Remove(T t)
            {
                // Linear search using default equality; for ServerListRequest that is reference identity.
                return _list.Remove(t);
            }

            public int Count
            {
                get { return _list.Count; }
            }            
        }
        #endregion
    }
}
