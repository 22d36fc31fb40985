/*
 * Turns a GameType value into its full display name for one-way WPF bindings, using one switch
 * that maps each listed enum member to a string from Strings. Input that is not a GameType yields
 * no value, NotSet yields a dash, and any value with no branch falls to the default, which shows
 * the generic unknown text with a trailing question mark. The abbreviation converter has the same
 * set of cases, so a new GameType member needs a branch in both.
 */
namespace Launcher.Components.Converters
{
    using Launcher.ViewModels.Servers;
    using System;
    using System.Windows;
    using System.Windows.Data;

    public class GameTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null or any non-GameType input returns DependencyProperty.UnsetValue, which WPF
            // treats as no value, so the binding falls back to its FallbackValue or the target's
            // default.
            if (!(value is GameType))
            {
                return DependencyProperty.UnsetValue;
            }

            var gameType = (GameType)value;
            switch (gameType)
            {
                // Unknown maps to the plain unknown text, and only values with no branch below get
                // the question-mark suffix, so the two cases read differently.
                case GameType.Unknown:
                    return Strings.GameType_Unknown;

                case GameType.CooperativeMission:
                    return Strings.GameType_Coop;
                case GameType.Deathmatch:
                    return Strings.GameType_DM;
                case GameType.TeamDeathmatch:
                    return Strings.GameType_TDM;
                case GameType.CaptureTheFlag:
                    return Strings.GameType_CTF;
                case GameType.SectorControl:
                    return Strings.GameType_SC;
                case GameType.CaptureTheIsland:
                    return Strings.GameType_CTI;
                case GameType.RolePlayingGame:
                    return Strings.GameType_RPG;
                case GameType.Sandbox:
                    return Strings.GameType_Sandbox;
                case GameType.Seize:
                    return Strings.GameType_Seize;
                case GameType.Defend:
                    return Strings.GameType_Defend;
                case GameType.Zeus:
                    return Strings.GameType_Zeus;
                case GameType.EndGame:
                    return Strings.GameType_EndGame;
                case GameType.Support:
                    return Strings.GameType_Support;
                case GameType.ApexProtocol:
                    return Strings.GameType_ApexProtocol;
                case GameType.KingOfTheHill:
                    return Strings.GameType_KingOfTheHill;
                case GameType.LastManStanding:
                    return Strings.GameType_LastManStanding;
                case GameType.Survival:
                    return Strings.GameType_Survival;
                case GameType.CombatPatrol:
                    return Strings.GameType_Patrol;
                case GameType.Escape:
                    return Strings.GameType_Escape;
                case GameType.Vanguard:
                    return Strings.GameType_Vanguard;

                // Zeus:
                case GameType.ZeusDeathMatch:
                    return Strings.GameType_ZDM;
                case GameType.ZeusCaptureTheFlag:
                    return Strings.GameType_CTF;
                case GameType.ZeusCooperativeMission:
                    return Strings.GameType_ZCoop;
                case GameType.ZeusSectorControl:
                    return Strings.GameType_ZSC;
                case GameType.ZeusCaptureTheIsland:
                    return Strings.GameType_ZCTI;
                case GameType.ZeusTeamDeathMatch:
                    return Strings.GameType_ZTDM;
                case GameType.ZeusRolePlayingGame:
                    return Strings.GameType_ZRPG;
                case GameType.ZeusGameMaster:
                    return Strings.GameType_ZGM;
                case GameType.ZeusVsZeus:
                    return Strings.GameType_ZvZ;
                case GameType.ZeusVsPlayers:
                    return Strings.GameType_ZvP;

                // NotSet shows a bare dash instead of text from Strings, so a type that was never
                // set reads differently from an unrecognized one.
                case GameType.NotSet:
                    return "-";
                    
                default:
                   
                    // Reached by enum values without a case, such as an integer cast to GameType
                    // that matches none of the members above; these show the unknown text followed
                    // by a space and a question mark.
                    return Strings.GameType_Unknown+" ?";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Conversion runs one way only, and a binding that pushes a value back from the target
            // reaches this throw.
            throw new NotImplementedException();
        }
    }
}
