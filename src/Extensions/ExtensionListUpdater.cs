using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Launcher.Extensions.Models;
using Launcher.Steam;
using log4net;
using Utils;

namespace Launcher.Extensions
{
    internal class ExtensionListUpdater : IExtensionListUpdater
    {
        private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();

        private readonly IExtensionListUpdateOperations _operations;
        private readonly ILauncherSteamFacade _facade;
        private readonly ISteamUgcDownloadManager _ugcDownloadManager;
        private readonly ILoadedExtensionsManager _loadManager;

        public event EventHandler<ExtensionEventArgs> RequestModRename;

        internal protected ExtensionListUpdater()
        {
        }

        public ExtensionListUpdater(
            [NotNull] IExtensionListUpdateOperations operations,
            [NotNull] ILauncherSteamFacade facade,
            [NotNull] ISteamUgcDownloadManager ugcDownloadManager,
            [NotNull] ILoadedExtensionsManager loadManager)
        {
            if (operations == null) throw new ArgumentNullException("operations");
            if (facade == null) throw new ArgumentNullException("facade");
            if (ugcDownloadManager == null) throw new ArgumentNullException("ugcDownloadManager");
            if (loadManager == null) throw new ArgumentNullException("loadManager");

            _operations = operations;
            _facade = facade;
            _ugcDownloadManager = ugcDownloadManager;
            _loadManager = loadManager;
        }

        public async Task UpdateExtensionListAsync(bool armaRunning, ListProcessingResult result, IList<SteamFileInfo> knownItems)
        {
            if (result == null) throw new ArgumentNullException("result");

            // Removals go first and are applied per item, so a failure on one removed mod does not
            // stop the others.
            result.RemovedAddons.TryForEach(UpdateExtensionListAsyncHandleRemovedExtension);

            ISet<SteamFileInfo> dependencies = new HashSet<SteamFileInfo>();

            foreach (var info in result.AddedAddons)
            {
                try
                {
                    Logger.InfoFormat("Processing (Added):   {0} - {1}", info.PublishedId, info.Title);

                    ExtensionInfo extension = ExtensionFactory.CreateFromSteamFileInfo(info, _operations.GetModFolderPath());

                    // ConfigureAwait(false) means the rest of this method may run off the UI
                    // thread, so the operations and the download manager must accept calls from
                    // any thread.
                    var updateResult = await UpdateExtensionFromSteamFileInfo(extension, info)
                        .ConfigureAwait(false);

                    // Only mods that list children are collected here; their dependency lists are
                    // resolved once all added and updated mods are done.
                    if (updateResult.RequiresDependencyUpdate)
                        dependencies.Add(info);

                    // The extension is added only after its fields are filled from the Steam info,
                    // and a failure on one mod is logged and skipped, so the loop goes on with the
                    // next.
                    _operations.AddExtension(extension);

                    _ugcDownloadManager.ForceRefreshItemState(info.PublishedId, extension);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }

            var updateQueue = new List<SteamFileInfo>();

            foreach (var info in result.UpdatedAddons)
            {
                try
                {
                    var extension = _operations.FindMatchingExtension(info);

                    // A mod that is loaded while the game runs is left untouched, and it is not
                    // put back into the unchanged list either.
                    if (extension == null || (armaRunning && _loadManager.IsLoaded(extension.Identifier)))
                        continue;

                    var updateResult = await UpdateExtensionFromSteamFileInfo(extension, info)
                        .ConfigureAwait(false);

                    // Updated mods whose data show no change are returned to the caller as
                    // unchanged.
                    if (!updateResult.WasUpdated)
                    {
                        updateQueue.Add(info);
                    }
                    else
                    {
                        Logger.InfoFormat("Processing (Updated): {0} - {1}", info.PublishedId, info.Title);
                    }

                    if (updateResult.RequiresDependencyUpdate)
                        dependencies.Add(info);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }

            Logger.InfoFormat("Processing (Dependencies):");

            Logger.InfoFormat(" - requesting info for unknown items");

            // Only child ids that are not already known are asked for from Steam, so with children
            // {1,2,3} and known {2}, ids 1 and 3 are requested.
            var dependencyIds = dependencies
                .SelectMany(t => t.ChildrenIds)
                .ToHashSet()
                .Except(knownItems.Select(t => t.PublishedId))
                .ToHashSet();

            var requestedMods = new List<SteamFileInfo>();

            if (dependencyIds.Count > 0)
            {
                var request = await _facade.RequestUgcDetailAsync(dependencyIds.ToArray(), UgcDetailRequestFlags.None)
                    .ConfigureAwait(false);

                requestedMods.AddRange(request.List);
            }

            // A dependency counts only if it has a title and a "Mod" tag in any letter case;
            // children that fail this are dropped from every dependency list.
            var allMods = requestedMods
                .Union(knownItems)
                .Where(t => !string.IsNullOrEmpty(t.Title))
                .Where(t => t.Tags.Contains("Mod", StringComparer.InvariantCultureIgnoreCase))
                .Select(t => t.PublishedId).ToHashSet();

            Logger.InfoFormat(" - updating existing items");

            foreach (var info in dependencies)
            {
                var extension = _operations.FindMatchingExtension(info);

                if (extension == null)
                    continue;

                UpdateDependencies(extension, info, allMods);
            }

            Logger.InfoFormat(" - done");

            // This replaces the caller's unchanged list instead of adding to it.
            result.UnchangedAddons = updateQueue;
        }

        private async Task<UpdateResult> UpdateExtensionFromSteamFileInfo(
            [NotNull] ExtensionInfo extension, [NotNull] SteamFileInfo info)
        {
            if (extension == null) throw new ArgumentNullException("extension");
            // Only Steam-backed extensions can be updated here; any other storage type throws, and
            // the caller's loop logs it.
            if (extension.StorageInfo.IsNull() || !(extension.StorageInfo is SteamStorageInfo))
                throw new InvalidOperationException("Extension has invalid storage specific date type.");

            bool hasInfoChanged = false;
            
            bool requriesDependecyUpdate = false;

            var storageInfo = (SteamStorageInfo)extension.StorageInfo;

            // The mod is marked fresh whenever it is processed, even if nothing about it changed.
            extension.IsFresh = true;

            // Updates  _any_ item
            if (extension.LastUpdateDate != info.TimeUpdated)
            {
                extension.LastUpdateDate = info.TimeUpdated;
                hasInfoChanged = true;
            }

            if (extension.FileSystemSpaceRequired != info.FileSize)
            {
                extension.FileSystemSpaceRequired = info.FileSize;
                hasInfoChanged = true;
            }

            // Title changes that differ only in letter case are not treated as renames.
            if (!string.Equals(extension.DisplayName, info.Title, StringComparison.InvariantCultureIgnoreCase))
            {
                extension.DisplayName = info.Title;

                RequestModRename.Raise(
                    this, new ExtensionEventArgs(extension));

                hasInfoChanged = true;
            }

            // A null child list leaves the stored dependencies as they are, while an empty list
            // clears them.
            if (info.ChildrenIds != null)
            {
                if (info.ChildrenIds.Any())
                {
                    requriesDependecyUpdate = true;
                }
                else
                {
                    hasInfoChanged |= extension.SetDependencies(new List<ulong>());
                }
            }

            // Updates _only_ steam specific items
            storageInfo.LastUpdate = (UInt32)info.TimeUpdated.ToUnixTime();
            storageInfo.FileHandle = info.FileHandle;
            storageInfo.FileSystemSize = info.FileSize;
            storageInfo.DisplayName = info.Title;
            storageInfo.IsUgcContent = !info.IsLegacyWorkshopItem;
            storageInfo.LegacyFileName = info.Filename;

            if (storageInfo.OwnerUserId != info.AuthorId)
            {
                storageInfo.OwnerUserId = info.AuthorId;

                // The author name is looked up only when the author service is ready; otherwise
                // the owner id is stored but the name is left as it was.
                if (_facade.AuthorService.IsNotNull() && _facade.AuthorService.IsInitialized)
                {
                    var authorName = _facade.UserNamesService.GetUserNameIfKnownAsync(info.AuthorId);

                    if (extension.Author != authorName)
                    {
                        extension.Author = authorName;
                    }
                }

                hasInfoChanged = true;
            }

            if (storageInfo.PreviewImageFileHandle != info.PreviewFileHandle)
            {
                storageInfo.PreviewImageFileHandle = info.PreviewFileHandle;
                // Clearing the image after the handle changes means a stale preview is not shown.
                extension.PreviewImage = null;

                hasInfoChanged = true;
            }

            return new UpdateResult
            {
                WasUpdated = hasInfoChanged,
                RequiresDependencyUpdate = requriesDependecyUpdate
            };
        }

        private bool UpdateDependencies(
            [NotNull] ExtensionInfo extension, [NotNull] SteamFileInfo info,
            ISet<ulong> dependenciesDataMaterialized)
        {
            if (extension == null) throw new ArgumentNullException("extension");
            if (extension.StorageInfo.IsNull() || !(extension.StorageInfo is SteamStorageInfo))
                throw new InvalidOperationException("Extension has invalid storage specific date type.");

            extension.IsFresh = true;

            // Without children the dependencies are cleared and false is returned, whatever the
            // clear reports.
            if (info.ChildrenIds == null || info.ChildrenIds.Count == 0)
            {
                extension.SetDependencies(new List<ulong>());
                return false;
            }

            // Only children present in the resolved mod set are kept as dependencies.
            var available = dependenciesDataMaterialized
                .Intersect(info.ChildrenIds)
                .ToArray();

            return extension.SetDependencies(available);
        }

        private void UpdateExtensionListAsyncHandleRemovedExtension(ExtensionInfo obj)
        {
            Logger.InfoFormat("Steam item detected as unsubscribed {0}. Will cancel download and remove files.", obj.DisplayName);
            _operations.RemoveExtension(obj);
        }

        private struct UpdateResult
        {
            public bool WasUpdated;

            public bool RequiresDependencyUpdate;
        }
    }
}
