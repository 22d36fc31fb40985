namespace Launcher.Extensions
{
    using System.Collections.Generic;
    using System.Linq;
    using Models;
    using Steam;
    using Utils;

    /// <summary>
    /// Merges the Steam subscription list with the registry to decide what to add, update or
    /// remove.
    /// </summary>
    internal interface ISubscribeContentListProcessor
    {
        /// <summary>
        /// Merges state of Steams' SteamUGC list and Launcher modregistry and generates operations
        /// over Launchers' extension list.
        /// </summary>
        /// <param name="freshAddonListFromSteam">Up to date list of subscribed content <b>only</b> from Steam.</param>
        /// <param name="armaRunning">Lock changes if game is running.</param>
        /// <param name="observableExtensionsFromSteam">Mods registry.</param>
        ListProcessingResult ListProcessingResultCore(
            IEnumerable<SteamFileInfo> freshAddonListFromSteam,
            bool armaRunning,
            ObservableExtensionsCollection observableExtensionsFromSteam);
    }
}
