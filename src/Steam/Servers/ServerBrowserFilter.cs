/*
 * Holds the criteria of a server browser search. FilterField attributes tag most properties with
 * one or two query keywords, so several criteria accept two aliases. Nullable properties leave a
 * criterion unconstrained while null. Plain bools count as off while false. OnlyOfficials,
 * Difficulty and the free-text arrays carry no keyword. ServerBrowserFilterConverter writes
 * properties out by their property names, not by these keywords.
 */
using System.Collections.Generic;
using Launcher.ViewModels.Servers;

namespace Launcher.Steam.Servers
{
    public class ServerBrowserFilter
    {

        [FilterField("type")]
        public GameType? GameType { get; set; }

        [FilterField("server")]
        public string ServerName { get; set; }

        [FilterField("map")]
        public string MapName { get; set; }

        [FilterField("mission")]
        public string MissionName { get; set; }

        /// <summary>
        /// Each attribute adds one accepted keyword, so "be" and "battleye" both name this one
        /// property.
        /// </summary>
        [FilterField("be")]
        [FilterField("battleye")]
        public bool? BattlEyeEnabled { get; set; }

        [FilterField("ping")]
        [FilterField("maxping")]
        public int? MaxPing { get; set; }

        [FilterField("minplayers")]
        public int? MinPlayers { get; set; }

        [FilterField("maxplayers")]
        public int? MaxPlayers { get; set; }

        /// <summary>
        /// Non-nullable, so this has only on and off, with false meaning the criterion is not
        /// applied.
        /// </summary>
        [FilterField("joinable")]
        public bool Joinable { get; set; }

        [FilterField("noempty")]
        [FilterField("hideempty")]
        public bool HideEmpty { get; set; }

        [FilterField("hidefull")]
        [FilterField("nofull")]
        public bool HideFull { get; set; }

        [FilterField("hidemonetized")]
        [FilterField("nomonetized")]
        public bool HideMonetized { get; set; }

        /// <summary>
        /// No FilterField keyword is attached here, unlike most neighbouring criteria.
        /// </summary>
        public bool OnlyOfficials { get; set; }

        [FilterField("ai")]
        [FilterField("ailevel")]
        public AiLevel? AiLevel { get; set; }

        public Difficulty? Difficulty { get; set; }

        [FilterField("helicopter")]
        public HelicopterFlightModel? HelicopterFlightModel { get; set; }

        [FilterField("camera")]
        public bool? ThirdPersonCamera { get; set; }

        [FilterField("crosshair")]
        public bool? WeaponsCrosshair { get; set; }

        [FilterField("minemptyslots")]
        public int? MinimumOfServerEmptySlots { get; set; }

        /// <summary>
        /// A double, as opposed to the integer counts used for players, slots and ping.
        /// </summary>
        [FilterField("fullness")]
        public double? RelativeFullness { get; set; }

        [FilterField("dedicated")]
        public bool? DedicatedServer { get; set; }

        [FilterField("password")]
        public bool? PasswordRequired { get; set; }

        [FilterField("unowned")]
        public bool? UnownedContent { get; set; }

        [FilterField("mods")]
        public ModUsage? ModUsage { get; set; }

        [FilterField("modsfilter")]
        public ModFilter? ModFilter { get; set; }

        [FilterField("fullness")]
        public List<string> Mods { get; set; }    

        /// <summary>
        /// Plain word arrays with no keyword attribute, one for terms to search and one for terms
        /// to exclude.
        /// </summary>
        public string[] FreeTextSearch { get; set; }
        public string[] FreeTextSearchExclude { get; set; }

        /// <summary>
        /// Reports only the map and mission, so two filters that differ elsewhere can print the
        /// same text.
        /// </summary>
        public override string ToString()
        {
            return $"Filter: map:{MapName}, mission:{MissionName}";
        }
    }
}
