using System;
using System.Collections;
using System.Collections.Generic;
using Launcher.Steam.Servers;

namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// Comparer for server rows, used as a non-generic IComparer. Both arguments are cast straight
    /// to ServerRowViewModel, so any other item type throws InvalidCastException.
    /// </summary>
    public class PingSorter : IComparer
    {
        public PingSorterMode Mode { get; set; }

        public bool IsReversed { get; set; }

        public PingSorter()
        {
            Mode = PingSorterMode.None;
        }

        /// <summary>
        /// Compares the server rows according to the current sorting mode.
        /// </summary>
        /// <param name="x">The first item.</param>
        /// <param name="y">The second item.</param>
        /// <returns>Value less than zero if item x preceedes item y, zero for equal
        /// and value greater than zero if item x follows item y.</returns>
        public int Compare(object x, object y)
        {
            var svmX = ((ServerRowViewModel) x);
            var svmY = ((ServerRowViewModel) y);

            // unreachable - put them at the end always
            var xunable = ((svmX.ServerState is IUnableToConnectState) ? 1 : -1);
            var yunable = ((svmY.ServerState is IUnableToConnectState) ? 1 : -1);
            if (xunable != yunable)
                return xunable.CompareTo(yunable);

            // official - put them first always
            if (svmX.IsOfficial != svmY.IsOfficial)
                return -svmX.IsOfficial.CompareTo(svmY.IsOfficial);

            int result;
            switch (Mode)
            {
                // With no mode every remaining pair compares equal, so the name tie-break below is
                // skipped as well.
                case PingSorterMode.None:
                    return 0;

                    // actual properties
                case PingSorterMode.ServerName:
                    result = string.Compare(svmX.Name, svmY.Name, StringComparison.InvariantCultureIgnoreCase);
                    break;
                case PingSorterMode.ServerState:
                    result = svmX.SessionState.CompareTo(svmY.SessionState);
                    break;
                case PingSorterMode.GameType:
                    result = svmX.GameType.CompareTo(svmY.GameType);
                    break;
                case PingSorterMode.MissionName:
                    result = string.Compare(svmX.Mission, svmY.Mission, StringComparison.InvariantCultureIgnoreCase);
                    break;
                case PingSorterMode.RelativeFullness:
                    var xPlayersRatio = svmX.PlayersRatio;
                    result = xPlayersRatio.CompareTo(svmY.PlayersRatio);
                    break;
                case PingSorterMode.CurrentPlayers:
                    var xCurrentPlayers = svmX.CurrentPlayers;
                    result = xCurrentPlayers.CompareTo(svmY.CurrentPlayers);
                    break;
                case PingSorterMode.MaxPlayers:
                    var xMaxPlayers = svmX.MaxPlayers;
                    result = xMaxPlayers.CompareTo(svmY.MaxPlayers);
                    break;
                // Any mode not listed above, including a ping mode, falls back to ordering by
                // ping.
                default:
                    result = svmX.Ping.CompareTo(svmY.Ping);
                    break;
            }

            // Reversal is applied only to the mode result; the name tie-break below always stays
            // ascending.
            if (IsReversed)
                result *= -1;

            // Equal results fall back to a case-insensitive name comparison so rows with equal
            // keys keep a stable relative order.
            return result != 0 ? result : string.Compare(svmX.Name, svmY.Name, StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
