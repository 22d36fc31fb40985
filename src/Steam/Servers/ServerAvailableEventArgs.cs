/*
 * Carries a server's key and its info together as the payload of a server-available event.
 */
using System;


namespace Launcher.Steam.Servers
{
    public class ServerAvailableEventArgs : EventArgs
    {
        public ServerKey ServerKey { get; set; }

        public IServerInfo ServerInfo { get; set; }

        public ServerAvailableEventArgs(ServerKey serverKey, IServerInfo serverInfo)
        {
            this.ServerKey = serverKey;
            this.ServerInfo = serverInfo;
        }
    }
}
