/*
 * Resolves display metadata for an addon identifier from the first source that knows it: a loaded
 * extension, otherwise Steam workshop details. Each call looks the identifier up afresh, and
 * nothing is kept between calls. Identifiers that are not Steam ones, or that Steam does not list,
 * yield an unknown item. Errors from the Steam request are not caught.
 */
using System.Threading.Tasks;
using Launcher.Extensions.Models;
using Launcher.Steam;
using System.Linq;

namespace Launcher.Extensions
{
    public class ExtensionMetadataCache
    {
        private readonly IExtensionManager _extensionManager;
        private readonly ILauncherSteamFacade _launcherSteamFacade;

        public ExtensionMetadataCache(IExtensionManager extensionManager, ILauncherSteamFacade launcherSteamFacade)
        {
            _extensionManager = extensionManager;
            _launcherSteamFacade = launcherSteamFacade;
        }

        public async Task<ExtensionMetadataCacheItem> GetMetaInfoAsync(IAddonIdentifier id)
        {
            // Is a loaded extension?
            var loadedExtension = _extensionManager.ObservableExtensions.FirstOrDefault(t => Equals(t.Identifier, id));
            if (loadedExtension != null)
            {
                // Loaded extensions supply no description, so null is passed.
                return new ExtensionMetadataCacheItem(id, loadedExtension.DisplayName, loadedExtension.FileSystemSpaceRequired, loadedExtension.Author, null);
            }

            // Is a steam workshop extension?
            var identifier = id as SteamAddonIdentifier;
            if (identifier == null)
            {
                return new UnknownExtensionMetadataCacheItem(id);
            }

            // Get metadata from steam

            var ugcDetail = await _launcherSteamFacade.RequestUgcDetailAsync(new[] { identifier.PublishId },
                UgcDetailRequestFlags.All);

            // The reply is matched by published id rather than by taking its first entry.
            var ugc = ugcDetail.List.FirstOrDefault(t => t.PublishedId == identifier.PublishId);
            if (ugc == null)
            {
                return new UnknownExtensionMetadataCacheItem(id);
            }

            return new ExtensionMetadataCacheItem(id, ugc.Title, ugc.FileSize, ugc.Author, ugc.Description);
        }
    }
}
