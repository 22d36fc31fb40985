/*
 * Builds mod folder names and paths under a game directory from a workshop item name. Characters
 * that are invalid in file names are handed to ReplaceAll with '-' as the replacement. The name is
 * prefixed with '@' and cleaned of ".." sequences and trailing dots.
 */
namespace Launcher.Steam
{
    using System;
    using System.IO;

    using Utils;

    internal static class SteamDownloadManagerExtensions
    {
        private static readonly char[] PathSeparatorChars = System.IO.Path.GetInvalidFileNameChars();

        private static readonly char[] CharsForbiddenOnEnd = { '.' };

        /// <summary>
        /// Returns arma3Path, then the mod folder, then "Addons". CombineDirSteamAddonDownloadPath
        /// is the same path without the last part.
        /// </summary>
        public static string CombineSteamAddonDownloadPath([NotNull] string itemName, [NotNull] string arma3Path)
        {
            if (itemName == null)
                throw new ArgumentNullException("itemName");
            if (arma3Path == null)
                throw new ArgumentNullException("arma3Path");

            string modFolder = SteamDownloadManagerExtensions.GetModFolderName(itemName);
            return System.IO.Path.Combine(arma3Path, modFolder, "Addons");
        }

        public static string GetModFolderName(string itemName)
        {
            string name = itemName;

            string modFolder = "@" + name.ReplaceAll(PathSeparatorChars, '-');
            modFolder = modFolder.Replace("..", "").TrimEnd(CharsForbiddenOnEnd);
            return modFolder;
        }

        public static string CombineDirSteamAddonDownloadPath([NotNull] string itemName, [NotNull] string arma3Path)
        {
            if (itemName == null)
                throw new ArgumentNullException("itemName");
            if (arma3Path == null)
                throw new ArgumentNullException("arma3Path");

            string modFolder = SteamDownloadManagerExtensions.GetModFolderName(itemName);
            return System.IO.Path.Combine(arma3Path, modFolder);
        }
    }
}
