/*
 * Builds ModInfo extension models from two sources: Steam Workshop item metadata and mod folders
 * on the local disk. The two Steam overloads map the same fields onto a ModInfo and its
 * SteamStorageInfo. They differ only in whether the update time arrives as Unix seconds or as a
 * DateTime. The local path reads an optional mod.cpp for the name and author, falls back to the
 * folder name, and measures size and a last-change date from the file system. It then runs an
 * integrity check. The helpers swallow or log I/O errors and return defaults, so an unreadable
 * folder still yields an extension.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Media;
using Launcher.Configuration;
using Launcher.Extensions.Models;
using Launcher.Steam;
using log4net;
using SteamLayerWrap;
using Utils;
using Utils.IO;

namespace Launcher.Extensions
{
    public static class ExtensionFactory
    {
        private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();

        /// <summary>
        /// Captures the quoted value of an author = "..." assignment anywhere in a line, ignoring
        /// case. The greedy group runs to the last quote on the line, so author = "Team X"; gives
        /// Team X.
        /// </summary>
        private static readonly Regex ModCppAuthorRegex = new Regex("author\\s*=\\s*\"(?<author>(.+))\"\\s*;?", 
            RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);
        private static readonly Regex ModCppNameRegex = new Regex("name\\s*=\\s*\"(?<name>(.+))\"\\s*;?", 
            RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

        /// <summary>
        /// Maps a wrapped Workshop item. TimeUpdated is Unix seconds here; it is stored raw in the
        /// storage info and converted to a DateTime for LastUpdateDate.
        /// </summary>
        [NotNull]
        public static ExtensionInfo CreateFromSteamFileInfo([NotNull] SteamFileInfoWrap info, [NotNull] string arma3Path)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            if (arma3Path == null)
            {
                throw new ArgumentNullException("arma3Path");
            }            

            ExtensionInfo addon;
            var ssi = new SteamStorageInfo();

            addon = new ModInfo
            {
                StorageInfo = ssi
            };

            // The capability flags below are fixed for every Steam item. Only the id, title,
            // author, dependencies, dates and storage details vary with the input.
            addon.Identifier = new SteamAddonIdentifier(info.PublishedId);
            addon.IsAutomaticUpdateEnabled = true;
            addon.DisplayName = info.Title;
            addon.IsFileSystemObjectRequired = true;
            addon.LastUpdateDate = DateTimeExtension.FromUnixTime(info.TimeUpdated);
            addon.CanBeAutoupdated = false;
            addon.CanBeRepaired = true;
            addon.CanBeRemoved = true;
            addon.SetDependencies(info.ChildrenIds);

            // A blank author leaves Author at the ModInfo default.
            if (!string.IsNullOrWhiteSpace(info.Author))
            {
                addon.Author = info.Author;
            }
            // Config.AddonWorkshopUrl is a format string that receives the published id as its
            // first argument.
            addon.Url = String.Format(Config.AddonWorkshopUrl, info.PublishedId);
            addon.Tag = ExtensionTag.Steam;
            
            ssi.FileHandle = info.FileHandle;
            ssi.FileSystemSize = info.FileSize;
            ssi.LastUpdate = info.TimeUpdated;
            
            ssi.PreviewImageFileHandle = info.PrevfileHandle;
            ssi.PublishedId = info.PublishedId;
            ssi.DisplayName = info.Title;
            ssi.LegacyFileName = info.Filename;
            ssi.IsUgcContent = !info.IsLegacyItem;

            // The preview is attached only when a cached image file exists after Refresh. It is
            // wrapped in Lazy, so the bitmap is decoded on first access rather than here.
            if (ssi.CachedPreviewImage != null)
            {
                ssi.CachedPreviewImage.Refresh();
                if (ssi.CachedPreviewImage.Exists)
                {
                    addon.PreviewImage = new Lazy<ImageSource>(() => BitmapImageHelper.CreateImageSource(ssi.CachedPreviewImage.FullName));
                }
            }

            // Both Steam overloads set IsFresh on their result just before returning it.
            addon.IsFresh = true;
            return addon;
        }

        /// <summary>
        /// Applies the same mapping to the unwrapped SteamFileInfo, whose TimeUpdated is already a
        /// DateTime. It is converted back to Unix seconds and cast to uint for the storage info.
        /// </summary>
        [NotNull]
        public static ExtensionInfo CreateFromSteamFileInfo([NotNull] SteamFileInfo info, [NotNull] string arma3Path)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            if (arma3Path == null)
            {
                throw new ArgumentNullException("arma3Path");
            }

            ExtensionInfo addon;
            var ssi = new SteamStorageInfo();

            addon = new ModInfo
            {
                StorageInfo = ssi
            };

            addon.Identifier = new SteamAddonIdentifier(info.PublishedId);
            addon.IsAutomaticUpdateEnabled = true;
            addon.DisplayName = info.Title;
            addon.IsFileSystemObjectRequired = true;
            addon.LastUpdateDate = info.TimeUpdated;
            addon.CanBeAutoupdated = false;
            addon.CanBeRepaired = true;
            addon.CanBeRemoved = true;
            addon.SetDependencies(info.ChildrenIds);

            if (!string.IsNullOrWhiteSpace(info.Author))
            {
                addon.Author = info.Author;
            }
            addon.Url = String.Format(Config.AddonWorkshopUrl, info.PublishedId);
            addon.Tag = ExtensionTag.Steam;

            ssi.FileHandle = info.FileHandle;
            ssi.FileSystemSize = info.FileSize;
            ssi.LastUpdate = (uint)info.TimeUpdated.ToUnixTime();

            ssi.PreviewImageFileHandle = info.PreviewFileHandle;
            ssi.PublishedId = info.PublishedId;
            ssi.DisplayName = info.Title;
            ssi.LegacyFileName = info.Filename;
            ssi.IsUgcContent = !info.IsLegacyWorkshopItem;

            if (ssi.CachedPreviewImage != null)
            {
                ssi.CachedPreviewImage.Refresh();
                if (ssi.CachedPreviewImage.Exists)
                {
                    addon.PreviewImage = new Lazy<ImageSource>(() => BitmapImageHelper.CreateImageSource(ssi.CachedPreviewImage.FullName));
                }
            }

            addon.IsFresh = true;
            return addon;
        }

        /// <summary>
        /// Builds an installed, ready, Directory-tagged mod from a local folder, identified by its
        /// folder path, with automatic updates off.
        /// </summary>
        [NotNull]
        public static ExtensionInfo CreateFromLocalModFolder([NotNull] CustomModDescriptor customModDescriptor)
        {
            if (customModDescriptor == null)
            {
                throw new ArgumentNullException("customModDescriptor");
            }

            ModInfo modInfo;
            modInfo = new ModInfo
            {
                Identifier = new LocalAddonIdentifier(customModDescriptor.ModFolderPath),
                FileSystemSpaceRequired = CalculateModSize(customModDescriptor),
                LastUpdateDate = CalculateModLastUpdateDate(customModDescriptor),
                IsAutomaticUpdateEnabled = false,
                DisplayName = GetModNameFromPath(customModDescriptor.ModFolderPath),
                // try to use ModName as metadata if possible
                ModMetadataName = GetModNameFromPath(customModDescriptor.ModFolderPath),
                Author = GetAuthorNameFromModCpp(customModDescriptor.ModFolderPath),
                CanBeAutoupdated = false,
                IsInstalled = true,
                IsReady = true,
                Tag = ExtensionTag.Directory
            };
            // Integrity is checked only after every field and the file system object have been
            // set.
            modInfo.SetFileSystemObject(customModDescriptor.ModFolderPath);
            new ModIntegrityChecker().CheckAndMark(modInfo);

            return modInfo;
        }

        /// <summary>
        /// Returns the first author found in mod.cpp. Returns null when the folder or file is
        /// missing, no line matches, or reading throws.
        /// </summary>
        private static string GetAuthorNameFromModCpp(string path)
        {
            try
            {
                var modCpp = Path.Combine(path, "mod.cpp");
                if (Directory.Exists(path) && File.Exists(modCpp))
                {
                    var allLines = File.ReadAllLines(modCpp);
                    return allLines.Select(line => ModCppAuthorRegex.Match(line))
                        .Where(m => m.Success)
                        .Select(m => m.Groups["author"].Value)
                        .FirstOrDefault();
                }
            }
            catch (Exception)
            {
                // ignored
            }
            return null;
        }

        /// <summary>
        /// Prefers the name from the first matching line of mod.cpp. If none is found or reading
        /// fails, it derives a name from the last path segment.
        /// </summary>
        public static string GetModNameFromPath(string path)
        {
            try
            {
                var modCpp = Path.Combine(path, "mod.cpp");
                if (Directory.Exists(path) && File.Exists(modCpp))
                {
                    var allLines = File.ReadAllLines(modCpp);
                    foreach (var line in allLines)
                    {
                        var m = ModCppNameRegex.Match(line);
                        if (m.Success)
                        {
                            return m.Groups["name"].Value;
                        }
                    }
                }
            }
            catch
            {
                // ignored
            }

            // Path.GetFileName takes the last segment, so a path ending in @My_Mod gives @My_Mod.
            // A trailing separator gives an empty string, which passes through unchanged.
            var folderName = Path.GetFileName(path);
            return GetModNameFromFolderName(folderName);
        }

        public static string GetModNameFromFolderName(string folderName)
        {
            return (folderName ?? "?").ReplaceString(".pbo", "", StringComparison.InvariantCultureIgnoreCase)
                .Replace("_", " ")
                .TrimStart('@');
        }

        /// <summary>
        /// Starts from 1 January 2000 as the fallback. For an existing folder it takes the later of
        /// the folder's last write time and the newest last access time among all nested
        /// subfolders. For example, a write at 10:00 and a subfolder accessed at 12:00 gives 12:00.
        /// Errors are logged as warnings and keep the value reached so far.
        /// </summary>
        private static DateTime CalculateModLastUpdateDate(CustomModDescriptor customModDescriptor)
        {
            var maxDt = new DateTime(2000, 1, 1);
            try
            {
                if (customModDescriptor.ModFolderPath != null && Directory.Exists(customModDescriptor.ModFolderPath))
                {
                    maxDt = Directory.GetLastWriteTime(customModDescriptor.ModFolderPath);
                    var folders = Directory.GetDirectories(customModDescriptor.ModFolderPath, "",
                        SearchOption.AllDirectories);
                    if (folders.Any())
                    {
                        var lastAccessTime = folders.Max(t => Directory.GetLastAccessTime(t));
                        maxDt = maxDt > lastAccessTime ? maxDt : lastAccessTime;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
            }
            return maxDt;
        }

        /// <summary>
        /// Returns the folder size from FileSystemUtils.GetFolderSize. Returns 0 when the path is
        /// null or missing, or when measuring throws, which is logged as a warning.
        /// </summary>
        private static ulong CalculateModSize(CustomModDescriptor customModDescriptor)
        {
            ulong fileSize = 0;

            try
            {
                if (customModDescriptor.ModFolderPath != null && Directory.Exists(customModDescriptor.ModFolderPath))
                {
                    fileSize = FileSystemUtils.GetFolderSize(customModDescriptor.ModFolderPath);
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
            }
            
            return fileSize;
        }
    }
}
