/*
 * Compares the items Steam reports as subscribed with the extensions currently held and sorts them
 * into removed, updated and added sets. Removal is decided over the held collection by published
 * id. Added and updated come from the fresh list, split on whether the operations object already
 * knows a matching extension. While the game runs, extensions the load manager reports as loaded
 * are kept rather than removed. Both comparers match items by PublishedId only and treat two nulls
 * as equal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Launcher.Extensions.Models;
using Launcher.Steam;
using SteamLayerWrap;
using Utils;

namespace Launcher.Extensions
{
    internal class SubscribeContentListProcessor : ISubscribeContentListProcessor
    {
        protected class SteamFileInfoPublishedIdEqualityComparer : EqualityComparer<SteamFileInfo>
        {
            public override bool Equals(SteamFileInfo x, SteamFileInfo y)
            {
                if (ReferenceEquals(x, null) && ReferenceEquals(y, null))
                    return true;

                if (ReferenceEquals(x, null) || ReferenceEquals(y, null))
                    return false;

                return x.PublishedId == y.PublishedId;
            }

            public override int GetHashCode(SteamFileInfo obj)
            {
                if (ReferenceEquals(obj, null))
                    return 0;

                return obj.PublishedId.GetHashCode();
            }
        }

        protected class SteamFileInfoWrapPublishedIdEqualityComparer : EqualityComparer<SteamFileInfoWrap>
        {
            public override bool Equals(SteamFileInfoWrap x, SteamFileInfoWrap y)
            {
                if (ReferenceEquals(x, null) && ReferenceEquals(y, null))
                    return true;

                if (ReferenceEquals(x, null) || ReferenceEquals(y, null))
                    return false;

                return x.PublishedId == y.PublishedId;
            }

            public override int GetHashCode(SteamFileInfoWrap obj)
            {
                if (ReferenceEquals(obj, null))
                    return 0;

                return obj.PublishedId.GetHashCode();
            }
        }

        private static readonly SteamFileInfoPublishedIdEqualityComparer SteamFileInfoWrapPublishedIdEqualityComparerInstance = new SteamFileInfoPublishedIdEqualityComparer();

        private readonly ILoadedExtensionsManager _loadManager;

        private readonly IExtensionListUpdateOperations _operations;

        public SubscribeContentListProcessor([NotNull] IExtensionListUpdateOperations operations, [NotNull] ILoadedExtensionsManager loadManager)
        {
            if (operations == null) throw new ArgumentNullException("operations");
            if (loadManager == null) throw new ArgumentNullException("loadManager");
            this._operations = operations;
            this._loadManager = loadManager;
        }

        virtual public ListProcessingResult ListProcessingResultCore(IEnumerable<SteamFileInfo> freshAddonListFromSteam, 
            bool armaRunning, 
            ObservableExtensionsCollection observableExtensionsFromSteam)
        {
            var result = new ListProcessingResult();
            var enumerable = freshAddonListFromSteam as IList<SteamFileInfo> ?? freshAddonListFromSteam.ToList();

            // An empty fresh list removes every held extension, without the loaded-while-running
            // check applied below.
            if (enumerable.Count == 0)
            {
                result.RemovedAddons = observableExtensionsFromSteam.ToList();
                return result;
            }

            List<ulong> publishedIds = enumerable.Select(a => a.PublishedId).ToList();
            // Each held extension must carry SteamStorageInfo; any other storage type makes the
            // cast throw.
            var allMatching = observableExtensionsFromSteam.Where(extensionInfo => publishedIds.Contains(((SteamStorageInfo)extensionInfo.StorageInfo).PublishedId)).ToHashSet();
            // Except also drops repeated entries, so each held extension appears at most once
            // among the removal candidates.
            var difference = observableExtensionsFromSteam.Except(allMatching);

            //not loaded
            var removed = difference.Where(extensionInfo => !armaRunning || !this._loadManager.IsLoaded(extensionInfo.Identifier)).ToList();
            
            // Example: held {A, C}, fresh [A, B]: C is removed unless the game is running and C is
            // loaded.
            result.RemovedAddons = removed;
            
            //added
            var addedOrUpdated = new List<SteamFileInfo>();

            //updated
            var modified = new List<SteamFileInfo>();

            // Each fresh entry already known to the operations object goes to UpdatedAddons and
            // any other goes to AddedAddons, independent of the removal step above.
            foreach (var publishedId in enumerable)
            {
                var existingExtension = this._operations.FindMatchingExtension(publishedId);
                if (existingExtension != null)
                {
                    modified.Add(publishedId);
                }
                else
                {
                    addedOrUpdated.Add(publishedId);
                }
            }

            // Repeated published ids in the fresh list keep only their first entry, e.g. [B, B]
            // gives a single B in AddedAddons.
            result.UpdatedAddons = modified.Distinct(SteamFileInfoWrapPublishedIdEqualityComparerInstance).ToList();
            result.AddedAddons = addedOrUpdated.Distinct(SteamFileInfoWrapPublishedIdEqualityComparerInstance).ToList();

            return result;
        }
    }
}
