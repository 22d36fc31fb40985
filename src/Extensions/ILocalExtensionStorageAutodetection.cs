/*
 * Manages FileSystemWatcher instances by path and exposes them as a read-only observable
 * collection. Paths passed in and the listed watcher paths are marked NotNull.
 */
using System.Collections.Generic;
using System.IO;
using Utils;
using Utils.Collections;

namespace Launcher.Extensions
{
    public interface ILocalExtensionStorageAutodetection
    {
        NotifyingReadOnlyObservableCollection<FileSystemWatcher> Watchers { get; }

        void AddWatcher([NotNull] string path);

        void RemoveWatcher([NotNull] string path);

        [NotNull]
        IEnumerable<DirectoryInfo> ListWatcherPaths();
    }
}
