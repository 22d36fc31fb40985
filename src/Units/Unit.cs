/*
 * Player group model that UnitsService builds from the JSON group data, together with UnitServer,
 * a value type holding a server's address and port as strings.
 */
using System.Collections.Generic;

namespace Launcher.Units
{
    public class Unit
    {
        public string UnitName { get; set; }
        public string UnitId { get; set; }
        public string Size { get; set; }
        public string UnitPageUrl { get; set; }
        public string LogoImageUrl { get; set; }
        public string HeaderImageUrl { get; set; }
        /// <summary>
        /// A set, so duplicate servers collapse. UnitServer is a struct without its own Equals, and
        /// default struct equality compares IpAddress and Port.
        /// </summary>
        public HashSet<UnitServer> Servers { get; set; }
        public string WebsiteUrl { get; set; }
    }

    public struct UnitServer
    {
        public string IpAddress { get; set; }
        public string Port { get; set; }

        public UnitServer(string ipAddress, string port)
            : this()
        {
            IpAddress = ipAddress;
            Port = port;
        }

        public override string ToString()
        {
            return string.Format("IpAddress: {0}, Port: {1}", IpAddress, Port);
        }
    }
}
