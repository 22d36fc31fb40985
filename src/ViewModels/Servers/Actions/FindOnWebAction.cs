/*
 * Builds a web search link for a mod by name; actions with the same name are equal.
 */
using System;

namespace Launcher.ViewModels.Servers.Actions
{
    /// <summary>
    /// Searches the web for the mod by its name.
    /// </summary>
    public class FindOnWebAction : ServerModAction
    {
        public FindOnWebAction(string modName)
        {
            ModName = modName;
        }

        public string ModName { get; private set; }

        public Uri Url
        {
            // The link is escaped on each read, so "My Mod" gives q=My%20Mod, and a null name
            // gives an empty query.
            get { return new Uri("https://www.google.com/search?q=" + Uri.EscapeDataString(ModName ?? "")); }
        }

        protected override object Identity
        {
            get { return ModName; }
        }
    }
}
