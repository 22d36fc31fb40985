/*
 * Extension storage backed by local directories. It adds watcher-based autodetection, a directory
 * set, excluded folder paths, adding single paths, and suppressing and resuming change
 * notifications.
 */
namespace Launcher.Extensions
{
    using System.Collections.Generic;
    using System.IO;

    public interface ILocalExtensionStorage : IExtensionStorage, ILocalExtensionStorageAutodetection
    {
        ISet<DirectoryInfo> Directories { get; }

        void SuppressChangeNotification();

        void ResumeChangeNotification(bool clearNotifications = false);

        void UpdateExcludedFiles(string[] excludedFolderPaths);

        void AddDirectory(string directory);

        void AddFileSystemObject(string path);
    }
}
