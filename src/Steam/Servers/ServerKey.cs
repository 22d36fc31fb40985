/*
 * Value-type identity of a server. Two keys are equal only when both the address number and the
 * port match, and the hash mixes both, so the key works in dictionaries and sets.
 */
namespace Launcher.Steam.Servers
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Identifies a server by its IPv4 address (a number, first byte highest) and query port.
    /// </summary>
    public struct ServerKey : IEquatable<ServerKey>
    {
        public ServerKey(uint ipAddress, int port) : this()
        {
            IpAddress = ipAddress;
            Port = port;
        }

        public uint IpAddress { get; private set; }

        public int Port { get; private set; }

        public bool Equals(ServerKey other)
        {
            return IpAddress == other.IpAddress && Port == other.Port;
        }

        public override bool Equals(object obj)
        {
            return obj is ServerKey && Equals((ServerKey) obj);
        }

        public override int GetHashCode()
        {
            // The address is reinterpreted as int before the multiply by 397, and unchecked lets
            // large values wrap instead of throwing. XOR then folds in the port.
            return unchecked((int) IpAddress * 397) ^ Port;
        }

        /// <summary>
        /// "a.b.c.d:port".
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}.{3}:{4}",
                (IpAddress >> 24) & 0xFF, (IpAddress >> 16) & 0xFF, (IpAddress >> 8) & 0xFF, IpAddress & 0xFF, Port);
        }
    }
}
