/*
 * Offers loading an extension from the library, which is exposed through ILoadModAction so code
 * that loads mods can read it.
 */
using Launcher.Extensions.Models;

namespace Launcher.ViewModels.Servers.Actions
{
    /// <summary>
    /// Loads the matching extension of the library.
    /// </summary>
    public class LoadFromLibraryAction : ServerModAction, ILoadModAction
    {
        public LoadFromLibraryAction(ExtensionInfo extension)
        {
            Extension = extension;
        }

        public ExtensionInfo Extension { get; private set; }

        protected override object Identity
        {
            // Equal extensions make equal actions.
            get { return Extension; }
        }
    }
}
