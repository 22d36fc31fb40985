using System;
using System.Threading;
using SteamLayerWrap;

namespace Launcher.Steam.Servers
{
    /// <summary>
    /// Caller-side description of a query. LinearRequestQueue copies it into a ServerListRequest.
    /// </summary>
    public class ServerListRequestOptions
    {
        #region ctor
        public ServerListRequestOptions(ListType listType, bool requestDetails, ServerFilterWrap serverFilterWrap)
        {
            ListType = listType;
            RequestDetails = requestDetails;
            ServerFilterWrap = serverFilterWrap;
        }

        /// <summary>
        /// Only this overload sets ServerFound and the token. With the other one the token is
        /// CancellationToken.None, which never fires.
        /// </summary>
        public ServerListRequestOptions(ListType listType, bool requestDetails, ServerFilterWrap serverFilterWrap, EventHandler<ServerListRequestServerAddedEventArgs> serverFound, CancellationToken ct)
        {
            ServerFound += serverFound;            
            ListType = listType;
            RequestDetails = requestDetails;
            ServerFilterWrap = serverFilterWrap;
            CancellationToken = ct;
        }
        #endregion

        public EventHandler<ServerListRequestServerAddedEventArgs> ServerFound;
        /// <summary>
        /// Not set by either constructor; assign it before the request is queued, because
        /// ServerListRequest copies it once when it is built.
        /// </summary>
        public EventHandler Complete;

        public CancellationToken CancellationToken { get; set; }
        public ListType ListType { get; set; }
        public bool RequestDetails { get; set; }
        public ServerFilterWrap ServerFilterWrap { get; set; }
    }
}
