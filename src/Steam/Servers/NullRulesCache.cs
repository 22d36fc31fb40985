/*
 * Rules cache that keeps nothing: Set is ignored, Contains always returns false and Get returns
 * null, so every lookup misses.
 */
using SteamLayerWrap;

namespace Launcher.Steam.Servers
{
    public class NullRulesCache : IRulesCache
    {
        public void Set(ServerKey key, ServerDataWrap data)
        {
        }

        public bool Contains(ServerKey key)
        {
            return false;
        }

        public ServerDataWrap Get(ServerKey key)
        {
            return null;
        }
    }
}
