using System;

namespace Launcher.ViewModels.Servers.Actions
{
    /// <summary>
    /// Opens the page a mod that is not on the workshop is downloaded from.
    /// </summary>
    public class ManualDownloadFromWebAction : ServerModAction
    {
        public ManualDownloadFromWebAction(string modName, string url)
        {
            ModName = modName;
            Url = new Uri(url);
        }

        public string ModName { get; private set; }

        public Uri Url { get; private set; }

        protected override object Identity
        {
            get { return Url; }
        }
    }
}
