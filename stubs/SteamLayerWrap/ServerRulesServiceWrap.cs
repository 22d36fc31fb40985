// Stand-in for the maker's SteamLayerWrap assembly, which wraps the Steam client (a host program
// that is not rebuilt here). Server rules are answered on the next tick from the "rules" of the
// matching servers.json entry in the stand-in's state folder; favorites live in favorites.txt there.
namespace SteamLayerWrap
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class ServerRulesServiceWrap : IDisposable
    {
        private readonly StandInState _state;
        private readonly CallbackPump _pump;

        internal ServerRulesServiceWrap(StandInState state, CallbackPump pump)
        {
            _state = state;
            _pump = pump;
        }

        public event EventHandler<ServerRulesRefreshCompletedEventArgs> RefreshComplete;

        public event EventHandler<ServerRulesFailedToRespondEventArgs> ServerRulesFailedToRespond;

        /// <summary>
        /// ip is the address as a number, first byte highest. The server answering is the
        /// servers.json entry with that address whose query port (or else game port) is port;
        /// without one ServerRulesFailedToRespond is raised.
        /// </summary>
        public void RequestServerRules(int ip, int port)
        {
            _pump.Post(this, () =>
            {
                uint address = unchecked((uint) ip);
                List<ServerEntry> servers = _state.ReadServers().Where(t => t.Ip == address).ToList();
                ServerEntry server = servers.FirstOrDefault(t => t.EffectiveQueryPort == port)
                    ?? servers.FirstOrDefault(t => t.GamePort == port);
                if (server == null)
                {
                    ServerRulesFailedToRespond?.Invoke(this, new ServerRulesFailedToRespondEventArgs(ip, port));
                    return;
                }
                var data = new ServerDataWrap(server.Rules ?? new Dictionary<string, string>());
                RefreshComplete?.Invoke(this, new ServerRulesRefreshCompletedEventArgs(data));
            });
        }

        public void CancelRequest()
        {
            _pump.Remove(this);
        }

        public void Dispose()
        {
            CancelRequest();
        }
    }

    /// <summary>A server's rules: name to value.</summary>
    public class ServerDataWrap
    {
        public ServerDataWrap(IDictionary<string, string> rules)
        {
            Rules = new Dictionary<string, string>(rules);
        }

        public IDictionary<string, string> Rules { get; private set; }
    }

    public class ServerRulesRefreshCompletedEventArgs : EventArgs
    {
        public ServerRulesRefreshCompletedEventArgs(ServerDataWrap serverData)
        {
            ServerData = serverData;
        }

        public ServerDataWrap ServerData { get; private set; }
    }

    public class ServerRulesFailedToRespondEventArgs : EventArgs
    {
        public ServerRulesFailedToRespondEventArgs(int ip, int port)
        {
            IP = ip;
            Port = port;
        }

        public int IP { get; private set; }

        public int Port { get; private set; }
    }

    /// <summary>Favorite servers, kept as "address:queryPort" lines of favorites.txt.</summary>
    public class ServerFavoritesServiceWrap
    {
        private readonly StandInState _state;

        internal ServerFavoritesServiceWrap(StandInState state)
        {
            _state = state;
        }

        public bool IsFavorite(uint ip, int queryPort)
        {
            return _state.ReadFavorites().Contains(StandInState.FavoriteKey(ip, queryPort));
        }

        public void AddFavorite(uint ip, int queryPort)
        {
            _state.SetFavorite(StandInState.FavoriteKey(ip, queryPort), true);
        }

        public void RemoveFavorite(uint ip, int queryPort)
        {
            _state.SetFavorite(StandInState.FavoriteKey(ip, queryPort), false);
        }
    }
}
