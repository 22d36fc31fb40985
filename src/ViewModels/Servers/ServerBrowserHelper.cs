/*
 * Pairs each server downloadable content flag with a record made from its Steam app id, so server
 * rows can look up their content by flag.
 */
using System.Collections.Generic;
using Launcher.Steam;
using Launcher.Steam.Servers;

namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// Holds only this map, which is built once on first use of the class; the Orange flag takes
    /// the LawsOfWar app id.
    /// </summary>
    internal static class ServerBrowserHelper
    {
        /// <summary>
        /// Each downloadable content flag of a server with its Steam app and name, in flag order.
        /// </summary>
        public static readonly IDictionary<Dlcs, DlcRecord> DlcMap = new Dictionary<Dlcs, DlcRecord>
        {
            { Dlcs.Karts, DlcRecord.Create(SteamDlcAppIds.Karts) },
            { Dlcs.Helicopters, DlcRecord.Create(SteamDlcAppIds.Helicopters) },
            { Dlcs.Marksmen, DlcRecord.Create(SteamDlcAppIds.Marksmen) },
            { Dlcs.Zeus, DlcRecord.Create(SteamDlcAppIds.Zeus) },
            { Dlcs.Apex, DlcRecord.Create(SteamDlcAppIds.Apex) },
            { Dlcs.Jets, DlcRecord.Create(SteamDlcAppIds.Jets) },
            { Dlcs.Argo, DlcRecord.Create(SteamDlcAppIds.Argo) },
            { Dlcs.Orange, DlcRecord.Create(SteamDlcAppIds.LawsOfWar) },
            { Dlcs.Tanks, DlcRecord.Create(SteamDlcAppIds.Tanks) }
        };
    }
}
