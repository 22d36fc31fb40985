using Launcher.Extensions.Models;

namespace Launcher.ViewModels.Servers.Actions
{
    /// <summary>
    /// Loads a library extension whose files the server's keys do not sign.
    /// </summary>
    public class LoadFromLibrarySignatureMismatchAction : ServerModAction, ILoadModAction
    {
        public LoadFromLibrarySignatureMismatchAction(ExtensionInfo extension)
        {
            Extension = extension;
        }

        public ExtensionInfo Extension { get; private set; }

        protected override object Identity
        {
            get { return Extension; }
        }
    }
}
