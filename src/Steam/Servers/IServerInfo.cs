namespace Launcher.Steam.Servers
{
    using System.Collections.Generic;
    using System.Net;
    using Launcher.ViewModels.Servers;

    /// <summary>
    /// What the server browser knows of one server: its list entry, game tags and rules.
    /// </summary>
    public interface IServerInfo
    {
        ServerKey Key { get; }

        IPEndPoint QueryEndPoint { get; }

        IPEndPoint ConnectionEndPoint { get; }

        string Name { get; }

        string Map { get; }

        string Mission { get; }

        int CurrentPlayers { get; }

        int MaxPlayers { get; }

        int Ping { get; }

        bool RequirePassword { get; }

        int ServerVersion { get; }

        /// <summary>
        /// The game tags as the server sent them.
        /// </summary>
        string Tags { get; }

        ServerGameTags GameTags { get; }

        /// <summary>
        /// The number of the AI level (see <see cref="AiLevel"/>).
        /// </summary>
        int AiLevel { get; }

        /// <summary>
        /// The number of the difficulty (see <see cref="Servers.Difficulty"/>).
        /// </summary>
        int Difficulty { get; }

        bool IsThirdPersonViewEnabled { get; }

        bool IsWeaponCrosshairEnabled { get; }

        HelicopterFlightModel HelicopterFlightModel { get; }

        bool RequiresExpansionTerrain { get; }

        Dlcs DownloadableContent { get; }

        IList<ServerModInfo> ModList { get; }

        bool IsModListOverflowed { get; }

        IList<string> SignatureList { get; }

        bool IsSignatureListOverflowed { get; }
    }
}
