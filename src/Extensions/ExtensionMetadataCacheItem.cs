/*
 * Holds metadata about one addon, plus a thread-synchronized collection that indexes such items by
 * Identifier.
 */
using System.Collections.Generic;
using Launcher.Extensions.Models;

namespace Launcher.Extensions
{
    public class ExtensionMetadataCacheItem
    {
        public IAddonIdentifier Identifier { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// Nullable because the single-argument constructor leaves it unset.
        /// </summary>
        public ulong? FileSize { get; set; }

        public string Author { get; set; }

        public string Description { get; set; }

        public ExtensionMetadataCacheItem(IAddonIdentifier id)
        {
            Identifier = id;
        }

        public ExtensionMetadataCacheItem(IAddonIdentifier id, string title, ulong? fileSize, string author, string description) : this(id)
        {
            Title = title;
            FileSize = fileSize;
            Author = author;
            Description = description;
        }
    }

    public class ExtensionMetadataCacheItemCollection : System.Collections.Generic.SynchronizedKeyedCollection<IAddonIdentifier, ExtensionMetadataCacheItem>
    {
        protected override IAddonIdentifier GetKeyForItem(ExtensionMetadataCacheItem item)
        {
            // The key is read from the item, so reassigning Identifier on an item already in the
            // collection leaves it filed under its old key.
            return item.Identifier;
        }
    }
}
