/*
 * Turns the mission class name a server reports into a GameType through a fixed table of short
 * names, telling a missing name apart from a name the table lacks.
 */
using System;
using System.Collections.Generic;

namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// Holds no state beyond the table, which is built once and only read afterwards.
    /// </summary>
    public static class GameTypesHelper
    {
        /// <summary>
        /// Keys match regardless of case, so "coop", "COOP" and "Coop" all find CooperativeMission;
        /// no key maps to NotSet or Unknown, which only the method's fallbacks return.
        /// </summary>
        private static readonly IDictionary<string, GameType> ClassNames =
            new Dictionary<string, GameType>(StringComparer.InvariantCultureIgnoreCase)
            {
                { "Coop", GameType.CooperativeMission },
                { "DM", GameType.Deathmatch },
                { "TDM", GameType.TeamDeathmatch },
                { "CTF", GameType.CaptureTheFlag },
                { "SC", GameType.SectorControl },
                { "CTI", GameType.CaptureTheIsland },
                { "RPG", GameType.RolePlayingGame },
                { "Sandbox", GameType.Sandbox },
                { "Seize", GameType.Seize },
                { "Defend", GameType.Defend },
                { "Zeus", GameType.Zeus },
                { "EndGame", GameType.EndGame },
                { "Support", GameType.Support },
                { "Apex", GameType.ApexProtocol },
                { "KOTH", GameType.KingOfTheHill },
                { "LastMan", GameType.LastManStanding },
                { "Survive", GameType.Survival },
                { "Patrol", GameType.CombatPatrol },
                { "Escape", GameType.Escape },
                { "Vanguard", GameType.Vanguard },
                { "ZCTF", GameType.ZeusCaptureTheFlag },
                { "ZCTI", GameType.ZeusCaptureTheIsland },
                { "ZCoop", GameType.ZeusCooperativeMission },
                { "ZDM", GameType.ZeusDeathMatch },
                { "ZGM", GameType.ZeusGameMaster },
                { "ZRPG", GameType.ZeusRolePlayingGame },
                { "ZSC", GameType.ZeusSectorControl },
                { "ZTDM", GameType.ZeusTeamDeathMatch },
                { "ZvP", GameType.ZeusVsPlayers },
                { "ZvZ", GameType.ZeusVsZeus }
            };

        /// <summary>
        /// The game type of a mission class name ("Coop", "TDM", "ZGM", …, any case): NotSet when
        /// the server gave none, Unknown when the name is not listed.
        /// </summary>
        public static GameType ToGameType(string className)
        {
            // Null, empty and all-space names count as not set rather than unknown.
            if (string.IsNullOrWhiteSpace(className))
            {
                return GameType.NotSet;
            }
            GameType result;
            // Spaces around the name are trimmed first, so " zgm " gives ZeusGameMaster, while
            // "Zeus GM" is still not a key and gives Unknown.
            return ClassNames.TryGetValue(className.Trim(), out result) ? result : GameType.Unknown;
        }
    }
}
