/*
 * Bundles a display name, candidate mod names and suggested-mod data with optional signature and
 * map filters, and gathers such masks in a set whose Add overloads build each mask from loose
 * arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utils;

namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// Wraps the required properties for comparing a mod against a piece
    /// of suggested mod data.
    /// </summary>
    class ModMatchMask
    {
        public string DisplayName { get; set; }
        public ISet<string> PossibleModNames { get; private set; }
        public SuggestedModsRegistryItemData Data { get; set; }
        public ISet<string> Signatures { get; set; }
        public ISet<string> Maps { get; set; }

        public ModMatchMask(string displayName, IEnumerable<string> possibleModNames, SuggestedModsRegistryItemData data, IEnumerable<string> signatures, IEnumerable<string> maps)
        {
            DisplayName = displayName;
            PossibleModNames = possibleModNames.ToHashSet();
            Data = data;
            // A null list gives an empty set, and lookups ignore case, so "ABC" and "abc" count as
            // one entry.
            Signatures = new HashSet<string>(signatures ?? Enumerable.Empty<string>(), StringComparer.InvariantCultureIgnoreCase);
            Maps = new HashSet<string>(maps ?? Enumerable.Empty<string>(), StringComparer.InvariantCultureIgnoreCase);
        }
    }

    /// <summary>
    /// ModMatchMask keeps reference equality, so each Add stores a new mask even when its arguments
    /// repeat an earlier one.
    /// </summary>
    class ModMatchMaskSet : HashSet<ModMatchMask>
    {
        public void Add(string displayName, IEnumerable<string> possibleModNames, SuggestedModsRegistryItemData data)
        {
            Add(new ModMatchMask(displayName, possibleModNames, data, null, null));
        }

        /// <summary>
        /// A three-argument call with no signatures binds to the overload above, not to this one,
        /// and both leave Signatures empty.
        /// </summary>
        public void Add(string displayName, IEnumerable<string> possibleModNames, SuggestedModsRegistryItemData data, params string[] signatures)
        {
            Add(new ModMatchMask(displayName, possibleModNames, data, signatures, null));
        }

        public void Add(string displayName, IEnumerable<string> possibleModNames, SuggestedModsRegistryItemData data, string[] signatures, string[] maps)
        {
            Add(new ModMatchMask(displayName, possibleModNames, data, signatures, maps));
        }
    }
}
