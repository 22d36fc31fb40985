/*
 * Serves server-list queries. Each GetList makes a future and a ListQuery and hands a request to
 * the linear queue. Found servers are filtered, then reported at once when their rules are cached,
 * or otherwise placed on _pendingRules. Only the head of that shared queue has a rules request
 * outstanding. Each rules answer or failure dequeues the head, asks for the next one, and reports
 * the finished server. A query's future completes once its list has ended and none of its servers
 * wait for rules. Favourites are passed straight through to the favourites service.
 */
namespace Launcher.Steam.Servers
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Net;
    using System.Threading;
    using Launcher.ViewModels.Servers;
    using log4net;
    using SteamLayerWrap;

    /// <summary>
    /// Runs server list queries one after another (LinearRequestQueue) and completes each server
    /// with its rules before reporting it. Rules are asked one server at a time, because an answer
    /// does not name its server, and kept in a rules cache so that a server listed again soon is
    /// not asked twice.
    /// </summary>
    public class ServerBrowserService : IServerBrowserService
    {
        private static readonly ILog Logger = LogManager.GetLogger("ServerBrowser.Service");

        private readonly LinearRequestQueue _requestQueue;
        private readonly ServerRulesServiceWrap _rulesService;
        private readonly ServerFavoritesServiceWrap _favoritesService;
        private readonly IRulesCache _rulesCache = new RulesCacheFactory().Create();

        /// <summary>
        /// Servers waiting for their rules, in the order asked; the first one is being asked.
        /// Guarded by itself.
        /// </summary>
        private readonly Queue<PendingServer> _pendingRules = new Queue<PendingServer>();

        public ServerBrowserService(MatchmakingServiceWrap matchmakingService, ServerRulesServiceWrap rulesService,
            Version gameVersion, ServerFavoritesServiceWrap favoritesService)
        {
            if (matchmakingService == null)
            {
                throw new ArgumentNullException("matchmakingService");
            }
            if (rulesService == null)
            {
                throw new ArgumentNullException("rulesService");
            }
            GameVersion = gameVersion;
            _favoritesService = favoritesService;
            _requestQueue = new LinearRequestQueue(matchmakingService);
            _rulesService = rulesService;
            // The handlers take each answer to belong to the head of _pendingRules, which holds
            // only while requests go out one at a time from this class.
            _rulesService.RefreshComplete += RulesServiceOnRefreshComplete;
            _rulesService.ServerRulesFailedToRespond += RulesServiceOnServerRulesFailedToRespond;
        }

        /// <summary>
        /// The version of the game the lists are shown for.
        /// </summary>
        public Version GameVersion { get; private set; }

        public IServerBrowserListFuture GetList(ListType listType, CancellationToken cancellationToken)
        {
            return GetList(listType, cancellationToken, null);
        }

        public IServerBrowserListFuture GetList(ListType listType, CancellationToken cancellationToken, IEnumerable<IPEndPoint> servers)
        {
            var future = new ServerBrowserListFuture(cancellationToken);
            // The endpoint filter is copied into a HashSet for the membership test in
            // OnServerFound. Null means every server is reported.
            var query = new ListQuery(future, servers == null ? null : new HashSet<IPEndPoint>(servers));
            var request = new ServerListRequestOptions(listType, true, new ServerFilterWrap(),
                (sender, e) => OnServerFound(query, e), cancellationToken);
            // Complete is assigned after construction, and its sender is cast to ServerListRequest
            // to read TotalServerCount when the list ends.
            request.Complete = (sender, e) => OnListComplete(query, (ServerListRequest) sender);
            Logger.InfoFormat("List requested: {0}", listType);
            _requestQueue.Query(request);
            return future;
        }

        public bool IsFavorite(ServerKey key)
        {
            return _favoritesService.IsFavorite(key.IpAddress, key.Port);
        }

        public void AddFavorite(ServerKey key)
        {
            _favoritesService.AddFavorite(key.IpAddress, key.Port);
        }

        public void RemoveFavorite(ServerKey key)
        {
            _favoritesService.RemoveFavorite(key.IpAddress, key.Port);
        }

        /// <summary>
        /// Reads a server's rules into its info. Rules (all optional): "difficulty" and "ailevel"
        /// (numbers), "thirdperson", "crosshair", "expansionterrain", "modsoverflow" and
        /// "signaturesoverflow" (true/false or 1/0), "flightmodel" (a HelicopterFlightModel name),
        /// "dlcs" (Dlcs names separated by commas), "signatures" (separated by ';') and "mods"
        /// (entries separated by ';', each "name|hash|publishedId" with an optional "|optional"
        /// and "|required").
        /// </summary>
        public static void ApplyServerDataToServerInfo(ServerDataWrap data, ServerInfo serverInfo)
        {
            if (data == null || data.Rules == null)
            {
                return;
            }
            // The copy uses a case-insensitive comparer, so "Difficulty" and "difficulty" are both
            // found.
            var rules = new Dictionary<string, string>(data.Rules, StringComparer.OrdinalIgnoreCase);
            string value;
            if (rules.TryGetValue("difficulty", out value))
            {
                // A value that ParseInt rejects yields null and leaves the existing difficulty in
                // place. ailevel below works the same way.
                serverInfo.Difficulty = ServerGameTags.ParseInt(value) ?? serverInfo.Difficulty;
            }
            if (rules.TryGetValue("ailevel", out value))
            {
                serverInfo.AiLevel = ServerGameTags.ParseInt(value) ?? serverInfo.AiLevel;
            }
            serverInfo.IsThirdPersonViewEnabled = ReadFlag(rules, "thirdperson", serverInfo.IsThirdPersonViewEnabled);
            serverInfo.IsWeaponCrosshairEnabled = ReadFlag(rules, "crosshair", serverInfo.IsWeaponCrosshairEnabled);
            serverInfo.RequiresExpansionTerrain = ReadFlag(rules, "expansionterrain", serverInfo.RequiresExpansionTerrain);
            serverInfo.IsModListOverflowed = ReadFlag(rules, "modsoverflow", serverInfo.IsModListOverflowed);
            serverInfo.IsSignatureListOverflowed = ReadFlag(rules, "signaturesoverflow", serverInfo.IsSignatureListOverflowed);
            HelicopterFlightModel flightModel;
            if (rules.TryGetValue("flightmodel", out value) && Enum.TryParse(value, true, out flightModel))
            {
                serverInfo.HelicopterFlightModel = flightModel;
            }
            Dlcs dlcs;
            // Enum.TryParse accepts comma-separated names for a flags enum, so "Zeus, Jets" gives
            // 8 | 32 = 40. A name that does not parse leaves DownloadableContent unchanged.
            if (rules.TryGetValue("dlcs", out value) && Enum.TryParse(value, true, out dlcs))
            {
                serverInfo.DownloadableContent = dlcs;
            }
            if (rules.TryGetValue("signatures", out value))
            {
                // For "a; ;b", RemoveEmptyEntries drops nothing, because " " is not empty. Trim
                // then turns it into "", which the Where removes, leaving ["a", "b"].
                serverInfo.SignatureList = value.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(t => t.Trim())
                    .Where(t => t.Length > 0)
                    .ToList();
            }
            if (rules.TryGetValue("mods", out value))
            {
                // Entries that ParseMod rejects are dropped one by one, so a single bad entry does
                // not discard the rest of the list.
                serverInfo.ModList = value.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(ParseMod)
                    .Where(t => t != null)
                    .ToList();
            }
        }

        private static bool ReadFlag(IDictionary<string, string> rules, string name, bool current)
        {
            string value;
            // Both a missing rule and a value ParseBool cannot read keep the current setting.
            return rules.TryGetValue(name, out value) ? ServerGameTags.ParseBool(value) ?? current : current;
        }

        private static ServerModInfo ParseMod(string entry)
        {
            string[] parts = entry.Split('|');
            uint hash;
            ulong publishedId;
            // "Mod|123|456|optional" gives hash 123, id 456 and IsOptionalOnServer. "Mod|abc|456"
            // or "Mod|123" returns null. A name containing '|' shifts the fields and fails.
            if (parts.Length < 3
                || !uint.TryParse(parts[1].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out hash)
                || !ulong.TryParse(parts[2].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out publishedId))
            {
                return null;
            }
            // Flags are trimmed and lowercased, so " Required " still counts. Any unknown flag is
            // ignored.
            var flags = parts.Skip(3).Select(t => t.Trim().ToLowerInvariant()).ToList();
            return new ServerModInfo
            {
                Name = parts[0].Trim(),
                Hash = hash,
                PublishedId = publishedId,
                IsOptionalOnServer = flags.Contains("optional"),
                IsRequiredByMission = flags.Contains("required")
            };
        }

        /// <summary>
        /// A server of an answer: reported at once when its rules are cached, otherwise after its
        /// rules arrive (or fail). Servers outside the query's endpoint set are skipped.
        /// </summary>
        private void OnServerFound(ListQuery query, ServerListRequestServerAddedEventArgs e)
        {
            if (e.ServerData == null)
            {
                return;
            }
            ServerInfo serverInfo = ServerInfo.FromWrap(e.ServerIndex, e.ServerData);
            // The filter compares the connection endpoint, not the query endpoint.
            if (query.Servers != null && !query.Servers.Contains(serverInfo.ConnectionEndPoint))
            {
                return;
            }
            // Get is null for a server not cached, or whose entry has expired.
            ServerDataWrap cached = _rulesCache.Get(serverInfo.Key);
            // A cache hit is reported right away and never touches PendingRules.
            if (cached != null)
            {
                ApplyServerDataToServerInfo(cached, serverInfo);
                Report(query, serverInfo);
                return;
            }
            bool askNow;
            lock (_pendingRules)
            {
                // The count rises inside the lock and before the enqueue, so no rules answer can
                // finish this server and decrement the count first.
                Interlocked.Increment(ref query.PendingRules);
                _pendingRules.Enqueue(new PendingServer(query, serverInfo));
                // A count of one means the queue was empty and no request is outstanding, so this
                // call starts the chain. Otherwise NextRules asks for this server when it reaches
                // the head.
                askNow = _pendingRules.Count == 1;
            }
            if (askNow)
            {
                AskRules(serverInfo);
            }
        }

        private void OnListComplete(ListQuery query, ServerListRequest request)
        {
            // ListComplete is set before TryComplete. If servers still wait for rules, the last
            // Finish completes the future instead.
            query.Future.NumberOfServers = request.TotalServerCount;
            query.ListComplete = true;
            TryComplete(query);
        }

        private void AskRules(ServerInfo serverInfo)
        {
            // The unchecked cast wraps addresses above int.MaxValue to negative values, for
            // example 0x80000000 to int.MinValue.
            _rulesService.RequestServerRules(unchecked((int) serverInfo.Key.IpAddress), serverInfo.Key.Port);
        }

        private void RulesServiceOnRefreshComplete(object sender, ServerRulesRefreshCompletedEventArgs e)
        {
            // Answers do not name their server, so the dequeued head is taken as the one answered.
            // Null means nothing was pending.
            PendingServer done = NextRules();
            if (done == null)
            {
                return;
            }
            // Without server data, the server is reported with its list data alone and nothing is
            // cached, so it is asked again the next time it is listed.
            if (e.ServerData != null)
            {
                _rulesCache.Set(done.ServerInfo.Key, e.ServerData);
                ApplyServerDataToServerInfo(e.ServerData, done.ServerInfo);
            }
            Finish(done);
        }

        private void RulesServiceOnServerRulesFailedToRespond(object sender, ServerRulesFailedToRespondEventArgs e)
        {
            PendingServer done = NextRules();
            if (done == null)
            {
                return;
            }
            // A server that failed is still reported, but it is not cached.
            Logger.DebugFormat("Rules failed: {0}", done.ServerInfo.Key);
            Finish(done);
        }

        /// <summary>
        /// Takes the answered server off the queue and asks for the next one's rules.
        /// </summary>
        private PendingServer NextRules()
        {
            PendingServer done;
            PendingServer next = null;
            lock (_pendingRules)
            {
                if (_pendingRules.Count == 0)
                {
                    return null;
                }
                done = _pendingRules.Dequeue();
                if (_pendingRules.Count > 0)
                {
                    next = _pendingRules.Peek();
                }
            }
            if (next != null)
            {
                AskRules(next.ServerInfo);
            }
            return done;
        }

        private void Finish(PendingServer done)
        {
            // Reporting before the decrement means the future cannot complete before this server
            // has been raised.
            Report(done.Query, done.ServerInfo);
            Interlocked.Decrement(ref done.Query.PendingRules);
            TryComplete(done.Query);
        }

        private static void Report(ListQuery query, ServerInfo serverInfo)
        {
            // A cancelled future drops the report, but Finish still decrements PendingRules
            // afterwards.
            if (query.Future.CompletionTask.IsCanceled)
            {
                return;
            }
            // Servers is keyed by ServerKey, so a server reported twice replaces its earlier
            // entry.
            query.Future.Servers[serverInfo.Key] = serverInfo;
            query.Future.RaiseNewServer(serverInfo);
        }

        /// <summary>
        /// The future completes once the list has ended and no server of it waits for rules.
        /// </summary>
        private static void TryComplete(ListQuery query)
        {
            // The exchange makes exactly one caller raise completion when OnListComplete and a
            // Finish both reach this point.
            if (query.ListComplete && Volatile.Read(ref query.PendingRules) == 0
                && Interlocked.Exchange(ref query.Completed, 1) == 0)
            {
                query.Future.RaiseFutureServerComplete();
            }
        }

        private sealed class ListQuery
        {
            public ListQuery(ServerBrowserListFuture future, HashSet<IPEndPoint> servers)
            {
                Future = future;
                Servers = servers;
            }

            public ServerBrowserListFuture Future { get; private set; }

            public HashSet<IPEndPoint> Servers { get; private set; }

            /// <summary>
            /// Volatile because it is written by the list callback and read by TryComplete calls
            /// coming from rules events.
            /// </summary>
            public volatile bool ListComplete;

            /// <summary>
            /// Counts this query's servers still in _pendingRules. It is changed only through
            /// Interlocked.
            /// </summary>
            public int PendingRules;

            /// <summary>
            /// Zero until completion has been raised, then one.
            /// </summary>
            public int Completed;
        }

        /// <summary>
        /// Ties a waiting server to its query, because one rules queue serves every query at once.
        /// </summary>
        private sealed class PendingServer
        {
            public PendingServer(ListQuery query, ServerInfo serverInfo)
            {
                Query = query;
                ServerInfo = serverInfo;
            }

            public ListQuery Query { get; private set; }

            public ServerInfo ServerInfo { get; private set; }
        }
    }
}
