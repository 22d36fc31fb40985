/*
 * Keeps an extension's mod folder in step with the folder Steam installed it to, using
 * DirectorySynchronization both to detect and to copy differences. The destination is the
 * extension's existing directory when it has one, otherwise a path built from its display name and
 * the mod folder. Both methods do nothing unless the source folder exists and has at least one
 * entry. Both also log and swallow exceptions, reporting false.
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
    public class UgcModSynchronizationStrategy : IModFolderSynchronizationStrategy
    {
        private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();

        private readonly IFileSystemServicesContainer _fsContainer;

        private readonly string _modFolder;

        public UgcModSynchronizationStrategy(IFileSystemServicesContainer fsContainer, string modFolder)
        {
            this._modFolder = modFolder;
            this._fsContainer = fsContainer;
        }

        public bool DetectChanges(ExtensionInfo extension, string installDirectoryBySteam)
        {
            var destinationPath = this.ModDestinationPath(extension);
            try
            {
                if (Directory.Exists(installDirectoryBySteam) && Directory.EnumerateFileSystemEntries(installDirectoryBySteam).Any())
                {
                    Logger.DebugFormat("Detecting sync: {0} -> {1}.", installDirectoryBySteam, destinationPath);
                    var sync = new DirectorySynchronization(this._fsContainer, installDirectoryBySteam, destinationPath);
                    sync.DetectChanges();
                    Logger.DebugFormat("Detecting sync: {0} -> {1} complete: {2}", installDirectoryBySteam, destinationPath, sync.NeedsSynchronization);
                    return sync.NeedsSynchronization;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return false;
        }

        /// <summary>
        /// Detection is repeated here, so callers need not call DetectChanges first. The result is
        /// true only when a sync actually ran.
        /// </summary>
        public bool SynchronizeMod(ExtensionInfo extension, string installDirectoryBySteam)
        {
            var destinationPath = this.ModDestinationPath(extension);
            try
            {
                // A storage info of another type makes this cast throw, which the catch turns into
                // a false result.
                var sSI = (SteamStorageInfo)extension.StorageInfo;
                if (Directory.Exists(installDirectoryBySteam) && Directory.EnumerateFileSystemEntries(installDirectoryBySteam).Any())
                {
                    Logger.DebugFormat("Synchronizing: {0} -> {1}.", installDirectoryBySteam, destinationPath);
                    var sync = new DirectorySynchronization(this._fsContainer, installDirectoryBySteam, destinationPath);
                    sync.DetectChanges();
                    if (sync.NeedsSynchronization)
                    {
                        sync.Synchronize();
                        // After copying, the publish timestamp is zeroed and InSitu is cleared.
                        // The extension is then pointed at the destination with its size
                        // recomputed, 0 when unknown.
                        sSI.PublishTimestamp = 0;
                        sSI.InSitu = false;
                        extension.SetFileSystemObject(destinationPath);
                        extension.FileSystemSpaceRequired = FileSystemUtils.GetFileSystemObjectSize(extension.FileSystemObject) ?? 0;
                        return true;
                    }
                }
                else
                {
                    Logger.DebugFormat("Synchronizing: {0} Synchronization ignored. Source is empty or doesn't exists.", installDirectoryBySteam);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            return false;
        }

        /// <summary>
        /// An extension whose object is already a DirectoryInfo keeps that folder even if its
        /// display name changes; otherwise the path comes from CombineDirSteamAddonDownloadPath.
        /// </summary>
        private string ModDestinationPath(ExtensionInfo extension)
        {
            return extension.FileSystemObject is DirectoryInfo ? extension.FileSystemObject.As<DirectoryInfo>().FullName : Steam.SteamDownloadManagerExtensions.CombineDirSteamAddonDownloadPath(extension.DisplayName, this._modFolder);
        }
    }
}
