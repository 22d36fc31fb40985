using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Launcher.Extensions.Models;

namespace Launcher.Extensions.ViewModels
{
    /// <summary>
    /// Writes a mod list or preset as an XHTML page that a person can read and that
    /// ExtensionListSharer.LoadPresetFromFile reads back: the preset name in the meta tag
    /// "arma:PresetName", one element per mod marked data-type="ModContainer", holding a
    /// data-type="Link" element: a Workshop link for Workshop mods, a data-meta descriptor for local
    /// ones.
    /// </summary>
    internal class HtmlModListBuilder : IHtmlModListBuilder
    {
        private const string WorkshopItemUrl = "https://steamcommunity.com/sharedfiles/filedetails/?id={0}";

        public string PresetName { get; set; }

        /// <summary>
        /// Null until SetMods is called; a document built before that lists no mods.
        /// </summary>
        public IList<ExtensionInfo> Mods { get; private set; }

        public bool IsPreset
        {
            get { return PresetName != null; }
        }

        public void SetMods(IEnumerable<ExtensionInfo> value)
        {
            Mods = value.ToList();
        }

        public XDocument BuildDocument()
        {
            var head = new XElement("head",
                new XElement("meta", new XAttribute("http-equiv", "Content-Type"), new XAttribute("content", "text/html; charset=utf-8")),
                new XElement("meta", new XAttribute("name", "arma:Type"), new XAttribute("content", IsPreset ? "preset" : "list")));
            if (IsPreset)
            {
                head.Add(new XElement("meta", new XAttribute("name", "arma:PresetName"), new XAttribute("content", PresetName)));
            }
            head.Add(new XElement("title", IsPreset ? PresetName : "Mods"));

            var table = new XElement("table");
            if (Mods != null)
            {
                foreach (var mod in Mods)
                {
                    table.Add(BuildModContainer(mod));
                }
            }

            var body = new XElement("body");
            if (IsPreset)
            {
                body.Add(new XElement("h1", PresetName));
            }
            body.Add(new XElement("div", new XAttribute("class", "mod-list"), table));

            return new XDocument(new XDeclaration("1.0", "utf-8", null), new XElement("html", head, body));
        }

        private static XElement BuildModContainer(ExtensionInfo mod)
        {
            var row = new XElement("tr", new XAttribute("data-type", "ModContainer"),
                new XElement("td", new XAttribute("data-type", "DisplayName"), mod.DisplayName ?? ""));

            var steamIdentifier = mod.Identifier as SteamAddonIdentifier;
            if (steamIdentifier != null)
            {
                var url = string.Format(WorkshopItemUrl, steamIdentifier.PublishId);
                row.Add(new XElement("td", new XElement("span", new XAttribute("class", "from-steam"), "Steam")));
                row.Add(new XElement("td", new XElement("a", new XAttribute("href", url), new XAttribute("data-type", "Link"), url)));
            }
            else
            {
                var descriptor = new LocalModDescriptor(mod.ModMetadataName ?? mod.DisplayName, mod.LocalName, mod.Url);
                row.Add(new XElement("td", new XElement("span", new XAttribute("class", "from-local"), "Local")));
                row.Add(new XElement("td", new XElement("span", new XAttribute("data-type", "Link"), new XAttribute("data-meta", descriptor.ToString()), mod.LocalName ?? "")));
            }

            return row;
        }
    }
}
