/*
 * Internal contracts for refreshing the extension list. The updater works from a
 * ListProcessingResult, the game-running flag and the known Steam items. The operations interface
 * adds and removes extensions, matches one to a Steam file and gives the mod folder path.
 */
namespace Launcher.Extensions
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Models;
    using Steam;
    using Utils;

    internal interface IExtensionListUpdateOperations
    {
        void AddExtension([NotNull] ExtensionInfo extension);

        void RemoveExtension([NotNull] ExtensionInfo extension);

        /// <summary>
        /// Returns null when no extension matches the given Steam file.
        /// </summary>
        [CanBeNull]
        ExtensionInfo FindMatchingExtension([NotNull] SteamFileInfo steamFileInfo);

        string GetModFolderPath();
    }

    internal interface IExtensionListUpdater
    {
        Task UpdateExtensionListAsync(bool armaRunning, [NotNull] ListProcessingResult result, IList<SteamFileInfo> knownItems);

        event EventHandler<ExtensionEventArgs> RequestModRename;
    }
}
