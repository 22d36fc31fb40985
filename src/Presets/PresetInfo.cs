/*
 * Holds one preset: its name, its last save time and its addon identifiers. Every constructor
 * gives Addons its own new list, so callers add to it directly. The ids-only constructor treats
 * null as empty, while the name-and-ids constructor copies the sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Launcher.Extensions.Models;

namespace Launcher.Presets
{
    public class PresetInfo
    {
        public string PresetName { get; set; }
        public DateTime LastUpdate { get; set; }
        public IList<IAddonIdentifier> Addons { get; private set; }

        public PresetInfo()
        {
            Addons = new List<IAddonIdentifier>();
        }

        public PresetInfo(string presetName)
        {
            PresetName = presetName;
            Addons = new List<IAddonIdentifier>();
        }

        public PresetInfo(string presetName, IEnumerable<IAddonIdentifier> publishedIds)
        {
            PresetName = presetName;
            Addons = new List<IAddonIdentifier>(publishedIds);
        }

        public PresetInfo(IEnumerable<IAddonIdentifier> publishedIds)
        {
            Addons = (publishedIds ?? Enumerable.Empty<IAddonIdentifier>()).ToList();
        }
    }
}
