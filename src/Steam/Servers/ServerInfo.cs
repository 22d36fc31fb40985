/*
 * Holds one server of a Steam server list answer in the form the launcher shows. FromWrap turns a
 * list entry into a ServerInfo: it splits the packed IPv4 number into four address bytes and
 * builds both endpoints and a ServerKey from them. It also reads the version string and parses the
 * raw tag string into ServerGameTags. The fields that come from the server's rules (difficulty,
 * view options, DLCs, mods, signatures) stay at their defaults after FromWrap.
 */
namespace Launcher.Steam.Servers
{
    using System.Collections.Generic;
    using System.Net;
    using Launcher.ViewModels.Servers;
    using SteamLayerWrap;

    /// <summary>
    /// A server of a list answer. <see cref="FromWrap"/> fills the list entry and game tags;
    /// ServerBrowserService.ApplyServerDataToServerInfo adds what the server's rules tell.
    /// </summary>
    public class ServerInfo : IServerInfo
    {
        public ServerInfo()
        {
            // Empty lists instead of null let callers enumerate ModList and SignatureList for a
            // server whose rules were never applied. FromWrap's object initializer runs after this
            // constructor, so it keeps these lists and replaces only GameTags.
            ModList = new List<ServerModInfo>();
            SignatureList = new List<string>();
            GameTags = new ServerGameTags();
        }

        /// <summary>
        /// The position of the server in its list answer.
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// Built from the address number and the query port, not the connection port, so two
        /// servers on one address are told apart by their query ports.
        /// </summary>
        public ServerKey Key { get; set; }

        public IPEndPoint QueryEndPoint { get; set; }

        public IPEndPoint ConnectionEndPoint { get; set; }

        public string Name { get; set; }

        public string Map { get; set; }

        public string Mission { get; set; }

        public int CurrentPlayers { get; set; }

        public int MaxPlayers { get; set; }

        public int Ping { get; set; }

        public bool RequirePassword { get; set; }

        public int ServerVersion { get; set; }

        public string Tags { get; set; }

        public ServerGameTags GameTags { get; set; }

        public int AiLevel { get; set; }

        public int Difficulty { get; set; }

        public bool IsThirdPersonViewEnabled { get; set; }

        public bool IsWeaponCrosshairEnabled { get; set; }

        public HelicopterFlightModel HelicopterFlightModel { get; set; }

        public bool RequiresExpansionTerrain { get; set; }

        public Dlcs DownloadableContent { get; set; }

        public IList<ServerModInfo> ModList { get; set; }

        public bool IsModListOverflowed { get; set; }

        public IList<string> SignatureList { get; set; }

        public bool IsSignatureListOverflowed { get; set; }

        /// <summary>
        /// Builds the server from its list entry; its address is a number with the first byte
        /// highest.
        /// </summary>
        public static ServerInfo FromWrap(int index, GameServerItemWrap wrap)
        {
            // Shifts take the bytes highest first, and each byte cast keeps only the lowest 8
            // bits. For example, IP 0xC0A80105 gives 192, 168, 1, 5.
            var address = new IPAddress(new[]
            {
                (byte) (wrap.IP >> 24), (byte) (wrap.IP >> 16), (byte) (wrap.IP >> 8), (byte) wrap.IP
            });
            // ServerVersion falls back to 0 when the version string is not an integer. Tags keeps
            // the raw tag string beside its parsed form.
            return new ServerInfo
            {
                Index = index,
                Key = new ServerKey(wrap.IP, wrap.QueryPort),
                QueryEndPoint = new IPEndPoint(address, wrap.QueryPort),
                ConnectionEndPoint = new IPEndPoint(address, wrap.ConnectionPort),
                Name = wrap.Name,
                Map = wrap.Map,
                Mission = wrap.GameDescription,
                CurrentPlayers = wrap.Players,
                MaxPlayers = wrap.MaxPlayers,
                Ping = wrap.Ping,
                RequirePassword = wrap.HasPassword,
                ServerVersion = ServerGameTags.ParseInt(wrap.ServerVersion) ?? 0,
                Tags = wrap.GameTags,
                GameTags = ServerGameTags.Parse(wrap.GameTags)
            };
        }

        public override string ToString()
        {
            return Key + " " + Name;
        }
    }
}
