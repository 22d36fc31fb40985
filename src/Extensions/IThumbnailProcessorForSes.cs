/*
 * Processes a downloaded thumbnail for an extension, given its path and file handle.
 */
using Launcher.Extensions.Models;

namespace Launcher.Extensions
{
    internal interface IThumbnailProcessorForSes
    {
        void ProcessDownloadedThumbnail(ExtensionInfo extension, string downloadedFileSystemObjectPath, ulong fileHandle);
    }
}
