/*
 * Describes a suggested-mods registry entry. Each item pairs a mask of server criteria (address,
 * port, name pattern, mission, map, signatures) with suggestion data made of an optional Steam id
 * and two download links.
 */
using System.Net;

namespace Launcher.ViewModels.Servers
{
    class SuggestedModsRegistryItem
    {
        public SuggestedModsRegistryItemMask Mask { get; set; }
        public SuggestedModsRegistryItemData Suggestions { get; set; }
    }

    class SuggestedModsRegistryItemMask
    {
        public IPAddress IpAddress { get; set; }
        /// <summary>
        /// Nullable, so an unset port stays null rather than reading as zero.
        /// </summary>
        public ushort? Port { get; set; }
        public string ServerNameRegex { get; set; }
        public string MissionName { get; set; }
        public string MapName { get; set; }
        public string[] Signatures { get; set; }
    }

    class SuggestedModsRegistryItemData
    {
        public ulong? SteamId { get; set; }
        public string MainUrl { get; set; }
        public string ManualDownloadUrl { get; set; }


        public SuggestedModsRegistryItemData()
        {
        }

        /// <summary>
        /// Builds a suggestion with no Steam id, leaving SteamId null.
        /// </summary>
        public SuggestedModsRegistryItemData(string manualDownloadUrl, string mainUrl = null)
        {
            this.MainUrl = mainUrl;
            this.ManualDownloadUrl = manualDownloadUrl;
        }

        /// <summary>
        /// Either link left out stays null.
        /// </summary>
        public SuggestedModsRegistryItemData(ulong? steamId, string manualDownloadUrl = null, string mainUrl = null)
        {
            this.SteamId = steamId;
            this.MainUrl = mainUrl;
            this.ManualDownloadUrl = manualDownloadUrl;
        }
    }
}
