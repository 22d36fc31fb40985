namespace Launcher.Steam.Servers
{
    using System.Collections.Generic;
    using System.Net;
    using System.Threading;

    /// <summary>
    /// Server list queries and the favourite servers.
    /// </summary>
    public interface IServerBrowserService
    {
        IServerBrowserListFuture GetList(ListType listType, CancellationToken cancellationToken);

        /// <summary>
        /// Only the servers whose game address is one of <paramref name="servers"/> are reported.
        /// </summary>
        IServerBrowserListFuture GetList(ListType listType, CancellationToken cancellationToken, IEnumerable<IPEndPoint> servers);

        bool IsFavorite(ServerKey key);

        void AddFavorite(ServerKey key);

        void RemoveFavorite(ServerKey key);
    }
}
