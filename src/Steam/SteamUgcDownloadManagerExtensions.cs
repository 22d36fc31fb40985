/*
 * Adds a lookup from an extension to its tracked UGC status, plus two event argument types. One
 * carries an item's old and new monitor state, and the other carries an installed item's id and
 * folder.
 */
using System;
using System.Linq;
using Launcher.Extensions.Models;
using log4net;
using SteamLayerWrap;
using Utils;

namespace Launcher.Steam
{    
    #region helpers

    static class SteamUgcDownloadManagerExtensions
    {
        /// <summary>
        /// Returns null when the id is not tracked. A null extension throws ArgumentNullException.
        /// A non-Steam identifier throws InvalidCastException as soon as the list has an item to
        /// compare.
        /// </summary>
        [CanBeNull]
        public static UgcItemStatus GetStatusForExtension(this ISteamUgcDownloadManager m, [NotNull] ExtensionInfo extension)
        {
            if (extension == null)
            {
                throw new ArgumentNullException("extension");
            }
            var status =
                m.UgcItemsList.FirstOrDefault(t => t.PublishedId == ((SteamAddonIdentifier) extension.Identifier).PublishId);
            return status;
        }
    }

    #endregion

    public class UgcItemStateChangedEventArgs : EventArgs
    {
        public ulong PublishedId { get; private set; }
        public UGCItemStateWrap OldState { get; private set; }
        public UGCItemStateWrap NewState { get; private set; }

        public UgcItemStateChangedEventArgs(ulong publishedId, UGCItemStateWrap oldState, UGCItemStateWrap newState)
        {
            PublishedId = publishedId;
            OldState = oldState;
            NewState = newState;
        }
    }

    public class UgcItemInstalledEventArgs : EventArgs
    {
        public ulong PublishedId { get; set; }
        public string DestinationPath { get; set; }
    }
}
