/*
 * Keeps a Steam-downloaded mod usable straight from its Steam install directory rather than from a
 * copy. SynchronizeMod first removes an older in-game copy when neither customization nor in-situ
 * is set, and refreshes a junction in the mod folder. It then exposes the mod under the game root,
 * through a junction when both volumes are NTFS and through the Steam path itself otherwise, and
 * records the publish timestamp, size and mod name. DetectChanges reports that a sync is needed
 * when the meta.cpp timestamp differs or the install is missing. It also reports one when the
 * recorded path no longer matches what SynchronizeMod would produce. Both methods cast StorageInfo
 * to SteamStorageInfo.
 */
using Launcher.Extensions.Models;
using Launcher.Steam;
using log4net;
using System;
using System.Linq;
using System.IO;
using Utils;
using Utils.GameData;
using Utils.IO;

namespace Launcher.Extensions
{
    public class InsituUgcModSynchronizationStrategy : IModFolderSynchronizationStrategy
    {
        private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();
        private readonly string _appDataFolder;
        private readonly string _gameRootFolder;
        private readonly IFileSystemServicesContainer _fsContainer;
        private readonly string _modFolder;

        public InsituUgcModSynchronizationStrategy(IFileSystemServicesContainer fsContainer, string modFolder, string appDataFolder, string gameRootFolder)
        {
            _fsContainer = fsContainer;
            _modFolder = modFolder;
            _appDataFolder = appDataFolder;
            _gameRootFolder = gameRootFolder;
        }

        private string ModDestinationPath(ExtensionInfo extension)
        {
            // A mod already backed by a directory keeps that directory's path; otherwise the path
            // is built from DisplayName under the mod folder.
            var destination = extension.FileSystemObject is DirectoryInfo
                                  ? extension.FileSystemObject.As<DirectoryInfo>().FullName
                                  : Steam.SteamDownloadManagerExtensions.CombineDirSteamAddonDownloadPath(extension.DisplayName, _modFolder);
            return destination;
        }

        /// <summary>
        /// Returns true when a sync is needed. A meta.cpp read error is logged and ignored so the
        /// remaining checks still run.
        /// </summary>
        public bool DetectChanges(ExtensionInfo extension, string installDirectoryBySteam)
        {
            var ssi = (SteamStorageInfo)extension.StorageInfo;
            try
            {
                var metaCppPath = Path.Combine(installDirectoryBySteam, "meta.cpp");
                if (File.Exists(metaCppPath))
                {
                    var reader = new MetaCppReader();
                    var info = reader.Load(metaCppPath);
                    // Compared with the value UpdateInfoFromMetaCpp stored during the last sync,
                    // so any differing timestamp asks for a new one.
                    if (info.Timestamp != ssi.PublishTimestamp)
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
            }

            if (!extension.IsInstalled || extension.FileSystemObject == null)
            {
                return true;
            }

            // Without a game root a sync is always requested; SynchronizeMod stops early and
            // returns false in the same case.
            if (_gameRootFolder == null)
            {
                return true;
            }

            var destinationJuncPath = SteamExtensionStorage.InnerSyncHelper.GetModJunctionPath(extension, _gameRootFolder);
            // The same test as the sync, so detection expects a junction exactly when one is made.
            if (IsJunctionToGameRootPossible(installDirectoryBySteam))
            {
                if (!Junctions.Exists(destinationJuncPath))
                {
                    return true;
                }

                var jtarget = Junctions.GetTarget(destinationJuncPath);

                // Both must match: the extension must point at the junction itself, and the
                // junction must lead to the current Steam install directory; either mismatch asks
                // for a sync.
                var a = extension.FileSystemObject.FullName.NormalizePath();
                var b = destinationJuncPath.NormalizePath();
                return !string.Equals(a, b, StringComparison.InvariantCultureIgnoreCase) ||
                       !string.Equals(jtarget, installDirectoryBySteam, StringComparison.InvariantCultureIgnoreCase);
            }
            else
            {
                // Without a junction, the extension must point straight at the Steam install
                // directory, as CreateJunctionOrFallback leaves it.
                var a = extension.FileSystemObject.FullName.NormalizePath();
                var b = installDirectoryBySteam.NormalizePath();
                return !string.Equals(a, b, StringComparison.InvariantCultureIgnoreCase);
            }
        }

        /// <summary>
        /// Returns false only when there is no game root, after the legacy cleanup and mod-folder
        /// junction have already run; otherwise it marks the mod in-situ and returns true.
        /// </summary>
        public bool SynchronizeMod(ExtensionInfo extension, string installDirectoryBySteam)
        {
            var copy = false;
            var inSitu = false;
            var ssi = (SteamStorageInfo) extension.StorageInfo;
            // Both flags are read before InSitu is set to true below, so RemoveLegacyModCopy sees
            // the state from before this sync, and after one successful sync it no longer deletes
            // anything.
            copy = ssi.ModCustomizationEnabled;
            inSitu = ssi.InSitu;

            var destination = ModDestinationPath(extension);

            RemoveLegacyModCopy(extension, installDirectoryBySteam, copy, inSitu, destination);

            // The mod-folder junction is made only when the Steam directory and the mod folder are
            // both on NTFS; otherwise this step is just logged.
            var isCacheNtfs = FileSystemUtils.IsNtfs(installDirectoryBySteam);
            var isTargetNtfs = FileSystemUtils.IsNtfs(_modFolder);
            if (isCacheNtfs && isTargetNtfs != false)
            {
                SteamExtensionStorage.InnerSyncHelper.UpdateJunction(extension, installDirectoryBySteam, _modFolder);
            }
            else
            {
                Logger.InfoFormat("Target drive or drive with legacy mods is not NTFS. The legacy junction point can't be created.");
            }

            if (_gameRootFolder == null)
            {
                return false;
            }

            // link is the game-root junction or, off NTFS, the Steam directory itself; it becomes
            // FileSystemObject, which DetectChanges later compares.
            var link = CreateJunctionOrFallback(extension, installDirectoryBySteam);
            UpdateInfoFromMetaCpp(ssi, installDirectoryBySteam);
            ssi.InSitu = true;
            extension.SetFileSystemObject(link);
            // Size is 0 when there is no file-system object or when GetFileSystemObjectSize
            // returns null.
            extension.FileSystemSpaceRequired = (ulong)(extension.FileSystemObject == null ? 0 : FileSystemUtils.GetFileSystemObjectSize(extension.FileSystemObject) ?? 0);

            UpdateInfoFromModCpp(extension, installDirectoryBySteam);
            
            return true;
        }

        private string CreateJunctionOrFallback(ExtensionInfo extension, string installDirectoryBySteam)
        {
            string link;
            if (IsJunctionToGameRootPossible(installDirectoryBySteam))
            {
                link = SteamExtensionStorage.InnerSyncHelper.UpdateJunction(extension, installDirectoryBySteam, _gameRootFolder);
            }
            else
            {
                Logger.InfoFormat("Target drive is not NTFS. Passing the full path to Steam cache instead of junction.");
                link = installDirectoryBySteam;
            }

            return link;
        }

        private bool IsJunctionToGameRootPossible(string installDirectoryBySteam)
        {
            var isCacheNtfs = FileSystemUtils.IsNtfs(installDirectoryBySteam);
            var isTargetNtfs = FileSystemUtils.IsNtfs(_gameRootFolder);
            return isCacheNtfs && isTargetNtfs != false;
        }

        private static void UpdateInfoFromModCpp(ExtensionInfo extension, string destination)
        {
            // Sets ModMetadataName only when mod.cpp exists; on an error it is logged and the
            // previous name stays.
            try
            {
                var modCpPath = Path.Combine(destination, "mod.cpp");
                if (File.Exists(modCpPath))
                {
                    extension.ModMetadataName = ExtensionFactory.GetModNameFromPath(destination);
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
            }
        }

        private static void UpdateInfoFromMetaCpp(SteamStorageInfo ssi, string destination)
        {
            // A missing meta.cpp leaves PublishTimestamp unchanged; a read error is logged and
            // also leaves it unchanged.
            var metaCppPath = Path.Combine(destination, "meta.cpp");
            if (File.Exists(metaCppPath))
            {
                try
                {
                    var reader = new MetaCppReader();
                    var info = reader.Load(metaCppPath);
                    ssi.PublishTimestamp = info.Timestamp;
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }
        }

        private static void RemoveLegacyModCopy(ExtensionInfo extension, string destination, bool copy, bool inSitu, string modDestinationPath)
        {
            // Here destination is the Steam install directory and modDestinationPath the in-game
            // copy. The copy is touched only when neither flag is set, it exists, and the two
            // paths differ ignoring case.
            if (!copy && !inSitu && Directory.Exists(modDestinationPath) && !string.Equals(modDestinationPath, destination, StringComparison.InvariantCultureIgnoreCase))
            {
                var dirInfo = new DirectoryInfo(modDestinationPath);

                Logger.InfoFormat("Deleting in-game mod data, switching to Steam Workshop Cache data. (path: '{0}')", modDestinationPath);
                // When the Steam directory is missing or empty, the copy's contents are first
                // moved into it so they survive the delete below; any failure during the move
                // returns before deleting.
                if (!Directory.Exists(destination) || !Directory.EnumerateFileSystemEntries(destination).Any())
                {
                    Logger.WarnFormat(
                        "Steam Workshop Cache data not found for '{0}' in '{1}. Restoring from in game mod data.", extension.Identifier, destination);

                    try
                    {
                        Directory.CreateDirectory(destination);

                        foreach (var dirPath in Directory.GetDirectories(modDestinationPath, "*", SearchOption.AllDirectories))
                        {
                            // Paths map by plain prefix replacement, e.g. X:\mods\@a\addons
                            // becomes Y:\cache\a\addons when modDestinationPath is X:\mods\@a and
                            // destination is Y:\cache\a.
                            Directory.CreateDirectory(dirPath.Replace(modDestinationPath, destination));
                        }

                        foreach (var filePath in Directory.GetFiles(modDestinationPath, "*.*", SearchOption.AllDirectories))
                        {
                            var t = filePath.Replace(modDestinationPath, destination);
                            // File.Move is used only when both paths share a drive root; across
                            // roots each file is copied and then deleted.
                            if (string.Equals(Path.GetPathRoot(filePath), Path.GetPathRoot(t), StringComparison.InvariantCultureIgnoreCase)) {
                                File.Move(filePath, t);
                            }
                            else
                            {
                                File.Copy(filePath, t);
                                File.Delete(filePath);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Warn(ex);
                        return;
                    }
                }

                // The copy is deleted only if it is a real directory, not a reparse point such as
                // a junction, and WorkshopCacheHelper does not place it in the workshop cache.
                if (!dirInfo.Attributes.HasFlag(FileAttributes.ReparsePoint) &&
                    !Launcher.ViewModels.WorkshopCacheHelper.IsPathInWorkshopCache(modDestinationPath))
                {
                    Directory.Delete(modDestinationPath, true);
                }
            }
        }
    }
}
