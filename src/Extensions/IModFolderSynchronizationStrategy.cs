/*
 * Detects changes between an extension and the directory Steam installed it in, or synchronizes
 * the two. Each call returns a bool.
 */
using Launcher.Extensions.Models;

namespace Launcher.Extensions
{
    public interface IModFolderSynchronizationStrategy
    {
        bool DetectChanges(ExtensionInfo extension, string installDirectoryBySteam);

        bool SynchronizeMod(ExtensionInfo extension, string installDirectoryBySteam);
    }
}
