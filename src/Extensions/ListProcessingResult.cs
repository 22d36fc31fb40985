/*
 * Groups the outcome of comparing an addon list: removed extensions plus added, updated and
 * unchanged Steam file entries, each defaulting to an empty sequence instead of null.
 */
using System.Collections.Generic;
using System.Linq;
using Launcher.Extensions.Models;
using Launcher.Steam;

namespace Launcher.Extensions
{
    public class ListProcessingResult
    {
        public bool HasChanges
        {
            get
            {
                // Updated items count as a change only when they outnumber unchanged ones. For
                // example, with nothing added or removed, 3 updated and 3 unchanged gives false,
                // while 4 and 3 gives true. Every sequence is enumerated again on each call.
                return _addedAddons.Any() || _removedAddons.Any()
                       || _updatedAddons.Count() - _unchangedAddons.Count() > 0;
            }
        }

        public virtual IEnumerable<ExtensionInfo> RemovedAddons
        {
            get { return _removedAddons; }
            set { _removedAddons = value; }
        }

        public virtual IEnumerable<SteamFileInfo> UpdatedAddons
        {
            get { return _updatedAddons; }
            set { _updatedAddons = value; }
        }

        public virtual IEnumerable<SteamFileInfo> AddedAddons
        {
            get { return _addedAddons; }
            set { _addedAddons = value; }
        }

        public IEnumerable<SteamFileInfo> UnchangedAddons
        {
            get { return _unchangedAddons; }
            set { _unchangedAddons = value; }
        }

        private IEnumerable<ExtensionInfo> _removedAddons = Enumerable.Empty<ExtensionInfo>();

        private IEnumerable<SteamFileInfo> _updatedAddons = Enumerable.Empty<SteamFileInfo>();

        private IEnumerable<SteamFileInfo> _addedAddons = Enumerable.Empty<SteamFileInfo>();

        private IEnumerable<SteamFileInfo> _unchangedAddons = Enumerable.Empty<SteamFileInfo>();
    }
}
