namespace Launcher.Steam.Servers
{
    using SteamLayerWrap;

    /// <summary>
    /// Keeps the rules last received from each server for a while.
    /// </summary>
    public interface IRulesCache
    {
        void Set(ServerKey key, ServerDataWrap data);

        bool Contains(ServerKey key);

        ServerDataWrap Get(ServerKey key);
    }
}
