using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Launcher.Steam.Servers;
using Utils;
using Utils.Collections;

namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// Contains associations between listed servers, mods and mod signatures.
    /// </summary>
    public class ServerModRegistry
    {
        #region Structs
        /// <summary>
        /// Identifies a mod by both its Workshop ID and its short hash. As a struct with default
        /// equality, two keys match only when both fields are equal.
        /// </summary>
        public struct ModHashKey
        {
            public ulong PublishedId;
            public uint ShortHash;

            public ModHashKey(ulong publishedId, uint shortHash)
            {
                PublishedId = publishedId;
                ShortHash = shortHash;
            }
        }
        #endregion

        #region Fields
        #region Dictionaries/Collections/Sets
        #region Server<->Mods
        /// <summary>
        /// Associates hashes with server keys.
        /// </summary>
        private readonly HashSetDictionary<ModHashKey, ServerRegistrationInfo> _modToServer;

        /// <summary>
        /// Associates hashes with server keys.
        /// </summary>
        private readonly HashSetDictionary<uint, ServerRegistrationInfo> _modToServerByHash;

        /// <summary>
        /// Associates Published Workshop IDs with server keys.
        /// </summary>
        private readonly HashSetDictionary<ulong, ServerRegistrationInfo> _modToServerById;
        #endregion

        /// <summary>
        /// Associates signatures with server keys.
        /// </summary>
        private readonly HashSetDictionary<string, ServerRegistrationInfo> _signatureToServer;

        /// <summary>
        /// Tracks registered servers.
        /// </summary>
        private readonly IDictionary<ServerKey, ServerRegistrationInfo> _servers;

        /// <summary>
        /// Tracks servers which appear on specific tabs.
        /// </summary>
        private readonly IDictionary<ServerBrowserTab, HashSet<ServerKey>> _tabServers;
        #endregion

        /// <summary>
        /// Thread synchronization locker.
        /// </summary>
        private readonly ReaderWriterLockSlim _lock = new ReaderWriterLockSlim();

        /// <summary>
        /// Responsible for constructing view models.
        /// </summary>
        private readonly Func<IServerInfo, ServerRowViewModel> _viewModelFactory;
        #endregion

        #region Constructors
        /// <summary>
        /// Creates a new instance of ServerModRegistry.
        /// </summary>
        /// <param name="viewModelFactory">A delegate which is responsible for 
        /// invoking constructors of server view models.</param>
        public ServerModRegistry(Func<IServerInfo, ServerRowViewModel> viewModelFactory)
        {
            // The factory runs on every RegisterServer call, even for servers already registered.
            _viewModelFactory = viewModelFactory;

            _modToServer = new HashSetDictionary<ModHashKey, ServerRegistrationInfo>();
            _modToServerById = new HashSetDictionary<ulong, ServerRegistrationInfo>();
            _modToServerByHash = new HashSetDictionary<uint, ServerRegistrationInfo>();

            _servers = new Dictionary<ServerKey, ServerRegistrationInfo>();
            // Only these five tabs are seeded; passing any other tab to register, unregister or
            // list throws KeyNotFoundException.
            _tabServers = new Dictionary<ServerBrowserTab, HashSet<ServerKey>>()
            {
                { ServerBrowserTab.Internet, new HashSet<ServerKey>() },
                { ServerBrowserTab.Favorites, new HashSet<ServerKey>() },
                { ServerBrowserTab.Recent, new HashSet<ServerKey>() },
                { ServerBrowserTab.Friends, new HashSet<ServerKey>() },
                { ServerBrowserTab.Units, new HashSet<ServerKey>() }
            };
        } 
        #endregion

        #region Methods
        /// <summary>
        /// Registers a server in the registry. This must be done before attempting
        /// to associate mod keys with the server.
        /// </summary>
        /// <param name="si">The server information for which to create the view model.</param>
        /// <param name="tab">The ID of the server browser tab in which the server was found.</param>
        public ServerRegistrationInfo RegisterServer(IServerInfo si, ServerBrowserTab tab)
        {
            // The view model is built outside the lock. If the key is already registered, the new
            // view model is discarded and the existing entry is kept.
            var svm = _viewModelFactory.Invoke(si);
            var key = svm.ServerKey;
            ServerRegistrationInfo info = null;

            _lock.Write(() =>
            {
                _tabServers[tab].Add(key);
                // A server found on several tabs shares one registration entry, which records
                // every tab it appears on.
                if (!_servers.ContainsKey(key))
                    _servers[key] = new ServerRegistrationInfo(key, svm);
                info = _servers[key];
                info.AddToTab(tab);
            });

            // The entry is captured inside the lock, so a concurrent unregister from the last tab
            // cannot make this throw.
            return info;
        }

        /// <summary>
        /// Unregisters the server from the registry.
        /// </summary>
        /// <param name="server">The server to remove from the registry.</param>
        /// <param name="tab">The tab upon which the server was found.</param>
        public bool UnregisterServer(ServerKey server, ServerBrowserTab tab)
        {
            // Nothing ever sets this, so the method always returns false.
            bool result = false;

            _lock.Write(() =>
            {
                _tabServers[tab].Remove(server);

                // the server could not have been registered but it's not a problem
                if (_servers.ContainsKey(server))
                {
                    _servers[server].RemoveFromTab(tab);
                    // An entry lives only while it is on at least one tab. Its mod index entries
                    // are removed with it.
                    var info = _servers[server];
                    if (!info.IsOnAnyTab)
                    {
                        foreach (var mod in info.Mods)
                        {
                            _modToServer.Remove(mod, info);
                            _modToServerByHash.Remove(mod.ShortHash, info);
                            _modToServerById.Remove(mod.PublishedId, info);
                        }
                        _servers.Remove(server);
                    }
                }
            });

            return result;
        }

        /// <summary>
        /// Associates the specified mods with a server addressed by specified address and port.
        /// </summary>
        /// <param name="server">The key of the server with which to associate the mods.</param>
        /// <param name="mods">The mod keys to associate.</param>
        /// <exception cref="System.InvalidOperationException">The specified server key is not
        /// registered in this instance of the registry.</exception>
        public void RegisterMods(ServerKey server, IEnumerable<ModHashKey> mods)
        {
            // The upgradable read lets the existence check and the writes happen without another
            // writer getting in between.
            _lock.ReadUpgradable(() =>
            {
                if (!_servers.ContainsKey(server))
                    throw new InvalidOperationException("Server not found in registry.");

                _lock.Write(() =>
                {
                    // The mods sequence is enumerated while the write lock is held.
                    foreach (var mod in mods)
                        RegisterModCore(server, mod);
                });
            });
        }

        private void RegisterModCore(ServerKey serverKey, ModHashKey mod)
        {
            // Expects the server to be registered; RegisterMods checks this before calling.
            _servers[serverKey].AddMod(mod);
            var server = _servers[serverKey];

            _modToServer.Add(mod, server);
            _modToServerByHash.Add(mod.ShortHash, server);
            _modToServerById.Add(mod.PublishedId, server);
        }

        /// <summary>
        /// Gets a list of all registered servers.
        /// </summary>
        /// <returns>The list of registered servers.</returns>
        public IEnumerable<ServerKey> GetAllServers()
        {
            // Returns a snapshot of the keys taken under the lock.
            return _lock.Read(() => _servers.Keys.ToList());
        }

        /// <summary>
        /// Gets a list of all registered servers appearing on a specific tab.
        /// </summary>
        /// <returns>The list of servers appearing on the specified tab.</returns>
        public IEnumerable<ServerKey> GetAllServers(ServerBrowserTab tab)
        {
            // Also a snapshot taken under the lock.
            return _lock.Read(() => _tabServers[tab].ToList());
        }

        /// <summary>
        /// Gets a read-only collection of all servers requiring a mod defined by the specified key.
        /// </summary>
        /// <param name="key">A mod key uniquely identifying the mod in question.</param>
        /// <returns>
        /// The collection of all servers requiring the specified mod.
        /// </returns>
        public IEnumerable<ServerRegistrationInfo> GetAllServersWithMod(ModHashKey key)
        {
            return _lock.Read(() => _modToServer.GetSetOrEmpty(key));
        }

        /// <summary>
        /// Gets a read-only collection of all servers requiring a mod defined by the specified Workshop ID.
        /// </summary>
        /// <param name="publishedId">The Workshop Published ID of the mod in question.</param>
        /// <returns>
        /// The collection of all servers requiring the specified mod.
        /// </returns>
        public IEnumerable<ServerRegistrationInfo> GetAllServersWithModId(ulong publishedId)
        {
            return _lock.Read(() => _modToServerById.GetSetOrEmpty(publishedId));
        }

        /// <summary>
        /// Gets a read-only collection of all servers requiring a mod defined by the specified mod hash.
        /// </summary>
        /// <param name="hash">The 32-bit hash of the mod in question.</param>
        /// <returns>
        /// The collection of all servers requiring the specified mod.
        /// </returns>
        public IEnumerable<ServerRegistrationInfo> GetAllServersWithModHash(uint hash)
        {
            return _lock.Read(() => _modToServerByHash.GetSetOrEmpty(hash));
        }

        public void UnregisterMods(ServerKey server, IEnumerable<ModHashKey> mods)
        {
            _lock.ReadUpgradable(() =>
            {
                if (!_servers.ContainsKey(server))
                    throw new InvalidOperationException("Server not found in registry.");

                _lock.Write(() =>
                {
                    // Removal is global: each mod is removed from every server that lists it, not
                    // only from the given server.
                    foreach (var mod in mods)
                        UnregisterModCore(mod);
                });
            });
        }

        private void UnregisterModCore(ModHashKey mod)
        {
            // A mod that was never registered is skipped.
            var curSrv = _modToServer.GetSetOrEmpty(mod);

            foreach (var srv in curSrv)
            {
                // Servers that have already been unregistered are skipped.
                ServerRegistrationInfo target;
                if (_servers.TryGetValue(srv.Key, out target))
                    target.RemoveMod(mod);
            }

            _modToServer.Remove(mod);
            // Servers that still list another mod with the same short hash or Workshop ID stay
            // in those indexes.
            RemoveFromIndex(_modToServerByHash, mod.ShortHash, s => s.Mods.Any(m => m.ShortHash == mod.ShortHash));
            RemoveFromIndex(_modToServerById, mod.PublishedId, s => s.Mods.Any(m => m.PublishedId == mod.PublishedId));
        }

        private static void RemoveFromIndex<TKey>(HashSetDictionary<TKey, ServerRegistrationInfo> index, TKey key, Func<ServerRegistrationInfo, bool> keep)
        {
            foreach (var info in index.GetSetOrEmpty(key))
            {
                if (!keep(info))
                    index.Remove(key, info);
            }
        }
        #endregion
    }

    #region Helper Classes
    /// <summary>
    /// Per-server record of the tabs it appears on, its view model and the mods it requires.
    /// </summary>
    public class ServerRegistrationInfo
    {
        public ServerKey Key { get; set; }
        public HashSet<ServerBrowserTab> ServerBrowserTabs { get; set; }
        public ServerRowViewModel ViewModel { get; set; }

        public HashSet<ServerModRegistry.ModHashKey> Mods { get; set; }
        public HashSet<string> Signatures { get; set; }

        public bool IsOnAnyTab
        {
            get
            {
                return ServerBrowserTabs.Any();
            }
        }

        public ServerRegistrationInfo(ServerKey key, ServerRowViewModel viewModel)
        {
            Key = key;
            ViewModel = viewModel;
            ServerBrowserTabs = new HashSet<ServerBrowserTab>();
            Mods = new HashSet<ServerModRegistry.ModHashKey>();
            Signatures = new HashSet<string>();
        }

        public void AddToTab(ServerBrowserTab tab)
        {
            ServerBrowserTabs.Add(tab);
        }

        public void RemoveFromTab(ServerBrowserTab tab)
        {
            ServerBrowserTabs.Remove(tab);
        }

        public void AddMod(ServerModRegistry.ModHashKey modKey)
        {
            Mods.Add(modKey);
        }

        public void RemoveMod(ServerModRegistry.ModHashKey modKey)
        {
            Mods.Remove(modKey);
        }
    } 
    #endregion
}
