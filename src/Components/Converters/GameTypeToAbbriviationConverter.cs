/*
 * Maps a GameType to its short label for WPF bindings, with the same branches and fallbacks as the
 * full-name converter but reading the _Abbr strings. Input that is not a GameType produces no
 * value, NotSet produces a dash, and any member without a branch shows the unknown abbreviation
 * with a trailing question mark. Each call reads only its argument and keeps no state, so one
 * instance can serve many bindings.
 */
namespace Launcher.Components.Converters
{
    using Launcher.ViewModels.Servers;
    using System;
    using System.Windows;
    using System.Windows.Data;

    public class GameTypeToAbbriviationConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null or an object of another type gives DependencyProperty.UnsetValue, so the target
            // falls back to its FallbackValue or default instead of showing a label.
            if (!(value is GameType))
            {
                return DependencyProperty.UnsetValue;
            }

            var gameType = (GameType)value;
            switch (gameType)
            {
                // The Unknown member returns the abbreviation without the suffix, and the suffix
                // below marks only values this switch does not list.
                case GameType.Unknown:
                    return Strings.GameType_Unknown_Abbr;

                case GameType.CooperativeMission:
                    return Strings.GameType_Coop_Abbr;
                case GameType.Deathmatch:
                    return Strings.GameType_DM_Abbr;
                case GameType.TeamDeathmatch:
                    return Strings.GameType_TDM_Abbr;
                case GameType.CaptureTheFlag:
                    return Strings.GameType_CTF_Abbr;
                case GameType.SectorControl:
                    return Strings.GameType_SC_Abbr;
                case GameType.CaptureTheIsland:
                    return Strings.GameType_CTI_Abbr;
                case GameType.RolePlayingGame:
                    return Strings.GameType_RPG_Abbr;
                case GameType.Sandbox:
                    return Strings.GameType_Sandbox_Abbr;
                case GameType.Seize:
                    return Strings.GameType_Seize_Abbr;
                case GameType.Defend:
                    return Strings.GameType_Defend_Abbr;
                case GameType.Zeus:
                    return Strings.GameType_Zeus_Abbr;
                case GameType.EndGame:
                    return Strings.GameType_EndGame_Abbr;
                case GameType.Support:
                    return Strings.GameType_Support_Abbr;
                case GameType.ApexProtocol:
                    return Strings.GameType_ApexProtocol_Abbr;
                case GameType.KingOfTheHill:
                    return Strings.GameType_KingOfTheHill_Abbr;
                case GameType.LastManStanding:
                    return Strings.GameType_LastManStanding_Abbr;
                case GameType.Survival:
                    return Strings.GameType_Survival_Abbr;
                case GameType.CombatPatrol:
                    return Strings.GameType_Patrol_Abbr;
                case GameType.Escape:
                    return Strings.GameType_Escape_Abbr;
                case GameType.Vanguard:
                    return Strings.GameType_Vanguard_Abbr;

                // Zeus:
                case GameType.ZeusDeathMatch:
                    return Strings.GameType_ZDM_Abbr;
                case GameType.ZeusCaptureTheFlag:
                    return Strings.GameType_CTF_Abbr;
                case GameType.ZeusCooperativeMission:
                    return Strings.GameType_ZCoop_Abbr;
                case GameType.ZeusSectorControl:
                    return Strings.GameType_ZSC_Abbr;
                case GameType.ZeusCaptureTheIsland:
                    return Strings.GameType_ZCTI_Abbr;
                case GameType.ZeusTeamDeathMatch:
                    return Strings.GameType_ZTDM_Abbr;
                case GameType.ZeusRolePlayingGame:
                    return Strings.GameType_ZRPG_Abbr;
                case GameType.ZeusGameMaster:
                    return Strings.GameType_ZGM_Abbr;
                case GameType.ZeusVsZeus:
                    return Strings.GameType_ZvZ_Abbr;
                case GameType.ZeusVsPlayers:
                    return Strings.GameType_ZvP_Abbr;

                // A dash stands for a type that was never set and is kept apart from the unknown
                // label.
                case GameType.NotSet:
                    return "-";

                default:
                    // For example, an integer cast to GameType that matches none of the cases
                    // shows the unknown abbreviation followed by a space and a question mark.
                    return Strings.GameType_Unknown_Abbr+" ?";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Writing a value back from the target throws here, so bindings that use this
            // converter must stay one-way.
            throw new NotImplementedException();
        }
    }
}
