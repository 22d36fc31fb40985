/*
 * Builds a workshop search link for a mod by name; two such actions are equal when their names are
 * equal.
 */
using System;

namespace Launcher.ViewModels.Servers.Actions
{
    /// <summary>
    /// Searches the workshop for the mod by its name.
    /// </summary>
    public class FindOnWorkshopAction : ServerModAction
    {
        public FindOnWorkshopAction(string modName)
        {
            ModName = modName;
        }

        public string ModName { get; private set; }

        public Uri Url
        {
            get
            {
                // The escaped name is the search text, so "My Mod" becomes searchtext=My%20Mod,
                // and a null name searches with empty text.
                return new Uri("https://steamcommunity.com/workshop/browse/?appid=107410&searchtext="
                    + Uri.EscapeDataString(ModName ?? ""));
            }
        }

        protected override object Identity
        {
            get { return ModName; }
        }
    }
}
