/*
 * Keeps server data in an in-process MemoryCache keyed by the ServerKey's string form. Each entry
 * expires a fixed Lifetime after it is stored, so Contains can turn false between two calls.
 */
using System;
using System.Runtime.Caching;
using SteamLayerWrap;

namespace Launcher.Steam.Servers
{
    public class MemoryRulesCache : IRulesCache
    {

        private TimeSpan Lifetime { get; set; }

        private readonly ObjectCache _cache = new MemoryCache("GlobalRulesCache");


        public MemoryRulesCache(TimeSpan lifetime)
        {
            Lifetime = lifetime;
        }

        public void Set(ServerKey key, ServerDataWrap data)
        {
            // ObjectCache.Add keeps an existing unexpired entry and returns false, so storing the
            // same key again leaves the older data and its expiry in place.
            _cache.Add(key.ToString(), data, DateTimeOffset.Now.Add(Lifetime));
        }

        public bool Contains(ServerKey key)
        {
            return _cache.Contains(key.ToString());
        }

        public ServerDataWrap Get(ServerKey key)
        {
            return (ServerDataWrap) _cache.Get(key.ToString());
        }
    }
}
