/*
 * Mirrors a single Steam-downloaded file into a folder that DetectChanges and SynchronizeMod both
 * derive from the extension's display name and the mod folder. The copy counts as present when
 * that folder holds a top-level .pbo with the source's exact length and last-write UTC time.
 * SynchronizeMod otherwise deletes and recreates the folder and copies the file in. Whenever a
 * copy is found or made, it points the extension at the folder's parent and refreshes the required
 * size. A folder that cannot be cleared raises an exception to the caller.
 */
using System;
using System.IO;
using System.Linq;
using Launcher.Extensions.Models;
using log4net;
using Utils;
using Utils.IO;

namespace Launcher.Extensions
{
    public class LegacyModSynchronizationStrategy : IModFolderSynchronizationStrategy
    {
        private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();

        private readonly string _modFolder;

        private readonly IFileSystemServicesContainer _fsContainer;

        public LegacyModSynchronizationStrategy(IFileSystemServicesContainer container, string modFolder)
        {
            _modFolder = modFolder;
            _fsContainer = container;
        }

        /// <summary>
        /// Returns null when no top-level .pbo matches. Only size and UTC last-write time are
        /// compared, so a copy with another name but the same size and time still counts.
        /// </summary>
        [CanBeNull]
        private SmartFileInfo LocateLegacyPbo(string modFolder, SmartFileInfo toCompareWith)
        {
            var modDir = this._fsContainer.GetSmartDirectory(modFolder);

            var pbos = modDir.EnumerateFiles("*.pbo", SearchOption.TopDirectoryOnly).ToHashSet();

            return pbos.FirstOrDefault(pboFile => pboFile.GetLength() == toCompareWith.GetLength() && pboFile.LastWriteTimeUtc == toCompareWith.LastWriteTimeUtc);
        }

        /// <summary>
        /// True means a copy is needed: no file system object yet, no destination folder, or no
        /// matching .pbo in it. The object check runs first, so it gives true even when the Steam
        /// source file is missing, which otherwise gives false.
        /// </summary>
        public bool DetectChanges(ExtensionInfo extension, string installDirectoryBySteam)
        {
            var destinationPath = Steam.SteamDownloadManagerExtensions.CombineSteamAddonDownloadPath(extension.DisplayName, this._modFolder);

            if (extension.FileSystemObject == null)
            {
                return true;
            }

            if (!this._fsContainer.FileService.Exists(installDirectoryBySteam))
            {
                return false;
            }

            if (!_fsContainer.DirectoryService.Exists(destinationPath))
            {
                return true;
            }

            var pbo = this.LocateLegacyPbo(destinationPath, this._fsContainer.GetSmartFile(installDirectoryBySteam));

            return pbo == null || !pbo.Exists;
        }

        public bool SynchronizeMod(ExtensionInfo extension, string installDirectoryBySteam)
        {
            var destinationPath = Steam.SteamDownloadManagerExtensions.CombineSteamAddonDownloadPath(extension.DisplayName, this._modFolder);

            if (!this._fsContainer.FileService.Exists(installDirectoryBySteam))
            {
                return false;
            }

            if (_fsContainer.DirectoryService.Exists(destinationPath))
            {
                var smartFile = this.LocateLegacyPbo(destinationPath, this._fsContainer.GetSmartFile(installDirectoryBySteam));

                // A matching copy is already in place, so only the extension's object and size are
                // refreshed, and false reports that nothing was copied.
                if (smartFile != null && smartFile.Exists)
                {
                    extension.SetFileSystemObject(Path.Combine(destinationPath, ".."));
                    extension.FileSystemSpaceRequired = FileSystemUtils.GetFileSystemObjectSize(extension.FileSystemObject) ?? 0;

                    return false;
                }
            }

            // Wait blocks until the delete finishes, so the existence check below sees its result.
            FileSystemUtils.TryDeleteDirectoryAsync(destinationPath, true).Wait();

            if (Directory.Exists(destinationPath))
            {
                throw new InvalidOperationException("Unable to clear mod directory.");
            }
            Directory.CreateDirectory(destinationPath);

            var sSI = extension.StorageInfo as SteamStorageInfo;

            // Without Steam storage info or a non-blank legacy name, the copy is named
            // 'addon.pbo'.
            var fileName = sSI == null || string.IsNullOrWhiteSpace(sSI.LegacyFileName)
                ? "addon.pbo"
                : sSI.LegacyFileName;

            var destinationFileWithLegacyName = this._fsContainer.PathService.Combine(destinationPath, fileName);

            Logger.InfoFormat("Copying legacy file: {0} -> {1}", installDirectoryBySteam, destinationFileWithLegacyName);
            this._fsContainer.FileService.Copy(installDirectoryBySteam, destinationFileWithLegacyName, true);

            extension.SetFileSystemObject(Path.Combine(destinationPath, ".."));
            extension.FileSystemSpaceRequired = FileSystemUtils.GetFileSystemObjectSize(extension.FileSystemObject) ?? 0;

            return true;
        }
    }
}
