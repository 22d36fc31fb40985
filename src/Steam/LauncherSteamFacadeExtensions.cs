/*
 * Adapts extension and file-identity objects to the Steam facade's id- and handle-based calls.
 * Each method checks its arguments for null and then forwards to a single facade method.
 */
namespace Launcher.Steam
{
    using System;

    using Extensions.Models;

    using Utils;

    public static class LauncherSteamFacadeExtensions
    {
        public static void Unsubscribe([NotNull] this ILauncherSteamFacade steamFacade, ExtensionInfo extension)
        {
            if (steamFacade == null)
            {
                throw new ArgumentNullException("steamFacade");
            }
            if (extension == null)
            {
                throw new ArgumentNullException("extension");
            }
            // Unsubscribing needs the workshop published id, and only Steam-backed storage carries
            // it. If StorageInfo is any other type or null, the method throws ArgumentException
            // before the facade is called.
            var ssi = extension.StorageInfo as Launcher.Extensions.SteamStorageInfo;
            if (ssi == null)
            {
                throw new ArgumentException("Extension is has no Steam storage data.", "extension");
            }
            steamFacade.UnsubscribeById(ssi.PublishedId);
        }

        /// <summary>
        /// Splits the identity into its file handle and published id, in that order, as
        /// StartDownloadByHandle takes them. The path is passed through unchanged.
        /// </summary>
        public static void StartDownloadByIdentity([NotNull] this ILauncherSteamFacade steamFacade, [NotNull] SteamFileIdentity identity, [NotNull] string path)
        {
            if (steamFacade == null)
            {
                throw new ArgumentNullException("steamFacade");
            }
            if (identity == null)
            {
                throw new ArgumentNullException("identity");
            }
            if (path == null)
            {
                throw new ArgumentNullException("path");
            }
            steamFacade.StartDownloadByHandle(identity.FileHandle, identity.PublishedId, path);
        }
    }
}
