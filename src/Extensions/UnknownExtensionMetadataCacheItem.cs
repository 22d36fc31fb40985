/*
 * Metadata cache item that adds only a constructor passing the identifier to its base.
 */
using Launcher.Extensions.Models;

namespace Launcher.Extensions {
    public class UnknownExtensionMetadataCacheItem: ExtensionMetadataCacheItem {
        public UnknownExtensionMetadataCacheItem(IAddonIdentifier id) : base(id) {}
    }
}
