/*
 * Builds an XDocument listing mods, optionally as a named preset. Mods has only a getter and is
 * filled through SetMods.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Launcher.Extensions.Models;

namespace Launcher.Extensions.ViewModels
{
    internal interface IHtmlModListBuilder
    {
        string PresetName { get; set; }

        IList<ExtensionInfo> Mods { get; }

        bool IsPreset { get; }

        void SetMods(IEnumerable<ExtensionInfo> value);

        XDocument BuildDocument();
    }
}
