// Stand-in for the maker's SteamLayerWrap assembly, which wraps the Steam client (a host program
// that is not rebuilt here). The server browser: list requests are answered on the next tick from
// servers.json in the stand-in's state folder (no file: no servers), with the filters of
// ServerFilterWrap applied; the favorites list is the servers named in favorites.txt. A request for
// one server ("gameaddr") that servers.json does not hold fails to respond.
namespace SteamLayerWrap
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class MatchmakingServiceWrap : IDisposable
    {
        private readonly StandInState _state;
        private readonly CallbackPump _pump;

        internal MatchmakingServiceWrap(StandInState state, CallbackPump pump)
        {
            _state = state;
            _pump = pump;
        }

        /// <summary>Raised once per matching server, with its index in the answer.</summary>
        public event EventHandler<ServerRespondedEventArgs> ServerResponded;

        /// <summary>Raised with index 0 before RefreshComplete when a "gameaddr" request matches no server.</summary>
        public event EventHandler<ServerFailedToRespondEventArgs> ServerFailedToRespond;

        /// <summary>Raised after the last ServerResponded of a request, with the number of servers.</summary>
        public event EventHandler<RefreshCompletedEventArgs> RefreshComplete;

        /// <summary>All servers of servers.json.</summary>
        public void RequestInternetServerList(ServerFilterWrap filter)
        {
            Request(filter, t => true);
        }

        public void RequestInternetServerListWithDetails(ServerFilterWrap filter)
        {
            RequestInternetServerList(filter);
        }

        /// <summary>Servers whose "address:queryPort" is a line of favorites.txt.</summary>
        public void RequestFavoritesServerList(ServerFilterWrap filter)
        {
            HashSet<string> favorites = _state.ReadFavorites();
            Request(filter, t => favorites.Contains(StandInState.FavoriteKey(t.Ip, t.EffectiveQueryPort)));
        }

        public void RequestFavoritesServerListWithDetails(ServerFilterWrap filter)
        {
            RequestFavoritesServerList(filter);
        }

        /// <summary>Servers whose "lists" contain "friends".</summary>
        public void RequestFriendsServerList(ServerFilterWrap filter)
        {
            Request(filter, t => t.IsInList("friends"));
        }

        public void RequestFriendsServerListWithDetails(ServerFilterWrap filter)
        {
            RequestFriendsServerList(filter);
        }

        /// <summary>Servers whose "lists" contain "history".</summary>
        public void RequestHistoryServerList(ServerFilterWrap filter)
        {
            Request(filter, t => t.IsInList("history"));
        }

        public void RequestHistoryServerListWithDetails(ServerFilterWrap filter)
        {
            RequestHistoryServerList(filter);
        }

        /// <summary>Drops this service's answers that have not been raised yet.</summary>
        public void CancelRequest()
        {
            _pump.Remove(this);
        }

        public void Dispose()
        {
            CancelRequest();
        }

        private void Request(ServerFilterWrap filter, Func<ServerEntry, bool> inList)
        {
            _pump.Post(this, () =>
            {
                List<ServerEntry> servers = _state.ReadServers()
                    .Where(inList)
                    .Where(t => filter == null || filter.Matches(t))
                    .ToList();
                for (int i = 0; i < servers.Count; i++)
                {
                    ServerResponded?.Invoke(this, new ServerRespondedEventArgs(i, GameServerItemWrap.From(servers[i])));
                }
                if (servers.Count == 0 && filter != null && filter.HasGameAddress)
                {
                    ServerFailedToRespond?.Invoke(this, new ServerFailedToRespondEventArgs(0));
                }
                RefreshComplete?.Invoke(this, new RefreshCompletedEventArgs(servers.Count));
            });
        }
    }

    /// <summary>
    /// Key/value filters for a server list request. The stand-in applies "gameaddr"
    /// ("address:port", matching the game or the query port), "gamedir" and "map" (both ignoring
    /// case); other keys are accepted and ignored.
    /// </summary>
    public class ServerFilterWrap
    {
        private readonly List<KeyValuePair<string, string>> _filters = new List<KeyValuePair<string, string>>();

        public void AddFilter(string key, string value)
        {
            _filters.Add(new KeyValuePair<string, string>(key, value));
        }

        internal bool HasGameAddress
        {
            get { return _filters.Any(t => string.Equals(t.Key, "gameaddr", StringComparison.OrdinalIgnoreCase)); }
        }

        internal bool Matches(ServerEntry server)
        {
            foreach (KeyValuePair<string, string> filter in _filters)
            {
                string key = (filter.Key ?? string.Empty).ToLowerInvariant();
                string value = filter.Value ?? string.Empty;
                if (key == "gameaddr")
                {
                    string ip = StandInState.IpToString(server.Ip);
                    if (!string.Equals(value, ip + ":" + server.GamePort, StringComparison.OrdinalIgnoreCase)
                        && !string.Equals(value, ip + ":" + server.EffectiveQueryPort, StringComparison.OrdinalIgnoreCase))
                    {
                        return false;
                    }
                }
                else if (key == "gamedir")
                {
                    if (!string.Equals(value, server.GameDir ?? string.Empty, StringComparison.OrdinalIgnoreCase))
                    {
                        return false;
                    }
                }
                else if (key == "map")
                {
                    if (!string.Equals(value, server.Map ?? string.Empty, StringComparison.OrdinalIgnoreCase))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }

    /// <summary>One server of a list answer, taken from a servers.json entry.</summary>
    public class GameServerItemWrap
    {
        /// <summary>IPv4 address as a number, first byte highest (1.2.3.4 is 0x01020304).</summary>
        public uint IP { get; set; }

        public int QueryPort { get; set; }

        public int ConnectionPort { get; set; }

        public string Name { get; set; }

        public string Map { get; set; }

        /// <summary>The mission (servers.json "mission").</summary>
        public string GameDescription { get; set; }

        public string GameDir { get; set; }

        public int Players { get; set; }

        public int MaxPlayers { get; set; }

        public int Ping { get; set; }

        public bool HasPassword { get; set; }

        public string ServerVersion { get; set; }

        public string GameTags { get; set; }

        internal static GameServerItemWrap From(ServerEntry entry)
        {
            return new GameServerItemWrap
            {
                IP = entry.Ip,
                QueryPort = entry.EffectiveQueryPort,
                ConnectionPort = entry.GamePort,
                Name = entry.Name ?? string.Empty,
                Map = entry.Map ?? string.Empty,
                GameDescription = entry.Mission ?? string.Empty,
                GameDir = entry.GameDir ?? string.Empty,
                Players = entry.Players,
                MaxPlayers = entry.MaxPlayers,
                Ping = entry.Ping,
                HasPassword = entry.Password,
                ServerVersion = entry.Version ?? string.Empty,
                GameTags = entry.GameTags ?? string.Empty
            };
        }

        public override string ToString()
        {
            return StandInState.IpToString(IP) + ":" + QueryPort + " " + Name;
        }
    }

    public class ServerRespondedEventArgs : EventArgs
    {
        public ServerRespondedEventArgs(int serverIndex, GameServerItemWrap serverInfo)
        {
            ServerIndex = serverIndex;
            ServerInfo = serverInfo;
        }

        public int ServerIndex { get; private set; }

        public GameServerItemWrap ServerInfo { get; private set; }
    }

    public class ServerFailedToRespondEventArgs : EventArgs
    {
        public ServerFailedToRespondEventArgs(int serverIndex)
        {
            ServerIndex = serverIndex;
        }

        public int ServerIndex { get; private set; }
    }

    public class RefreshCompletedEventArgs : EventArgs
    {
        public RefreshCompletedEventArgs(int serverCount)
        {
            ServerCount = serverCount;
        }

        public int ServerCount { get; private set; }
    }

    /// <summary>
    /// The server's session state, as a number in its game tags. Only the values the launcher
    /// names are listed; the numbers are the stand-in's own.
    /// </summary>
    public enum SessionState
    {
        None = 0,
        SelectingMission = 1,
        EditingMission = 2
    }
}
