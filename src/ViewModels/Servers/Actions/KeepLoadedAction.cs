/*
 * Offers keeping an extension that is already loaded; actions whose extensions are equal are
 * equal.
 */
using Launcher.Extensions.Models;

namespace Launcher.ViewModels.Servers.Actions
{
    /// <summary>
    /// Keeps an extension that is loaded already.
    /// </summary>
    public class KeepLoadedAction : ServerModAction, ILoadModAction
    {
        public KeepLoadedAction(ExtensionInfo extension)
        {
            Extension = extension;
        }

        public ExtensionInfo Extension { get; private set; }

        protected override object Identity
        {
            // Compared by the extension's own Equals; null extensions match each other.
            get { return Extension; }
        }
    }
}
