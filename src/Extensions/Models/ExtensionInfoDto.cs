/*
 * Serializable snapshot of an extension, plus two helpers on the live ExtensionInfo.
 * DataContractSerializer writes members in ascending Order and sorts ties alphabetically. So Id
 * and DisplayName come first, then the Order 3 members from Author to Url, then ModMetadataName
 * (4), StorageInfo (8), IsInstalled (9) and SteamDependencies (10). ForcePreviewImage swaps in an
 * image that is already built, and IsCorrupted reads the last stored integrity check result.
 */
using System;
using System.Runtime.Serialization;

namespace Launcher.Extensions.Models
{
    [DataContract(Namespace = "http://dev.arma3.com/scheme/launcher/v1")]
    public sealed class ExtensionInfoDto
    {
        [DataMember(Order = 1)]
        public string Id { get; set; }

        [DataMember(Order = 2)]
        public string DisplayName { get; set; }

        
        [DataMember(Order = 3)]
        public string ExtensionPath { get; set; }

        [DataMember(Order = 3)]
        public int ExtensionType { get; set; }

        [DataMember(Order = 3)]
        public bool IsUpdateAvailable { get; set; }

        [DataMember(Order = 3)]
        public ulong FileSystemSpaceRequired { get; set; }
        
        [DataMember(Order = 3)]
        public bool IsFileSystemObjectRequired { get; set; }

        [DataMember(Order = 3)]
        public bool IsExpanded { get; set; }

        [DataMember(Order = 3)]
        public string Author { get; set; }

        [DataMember(Order = 3)]
        public DateTime? LastUpdateDate { get; set; }

        [DataMember(Order = 3)]
        public bool CanBeAutoupdated { get; set; }

        [DataMember(Order = 3)]
        public bool CanBeRemoved { get; set; }

        [DataMember(Order = 3)]
        public bool CanBeRepaired { get; set; }

        [DataMember(Order = 3)]
        public string Url { get; set; }

        [DataMember(Order = 3)]
        public bool IsAutomaticUpdateEnabled { get; set; }

        [DataMember(Order = 8)]
        public SteamStorageInfo StorageInfo { get; set; }

        
        [DataMember(Order = 9)]
        public bool IsInstalled { get; set; }

        [DataMember(Order = 10)]
        public ulong[] SteamDependencies { get; set; }

        [DataMember(Order = 4)]
        public string ModMetadataName { get; set; }
    }

    public static class ExtensionInfoExtensions
    {
        private static readonly log4net.ILog Logger = Utils.LoggerUtils.CreateForCurrentClass();

        public static void ForcePreviewImage(this ExtensionInfo extension, System.Windows.Media.ImageSource imageSource)
        {
            // The image already exists, so the Lazy only returns it; ExecutionAndPublication makes
            // that single value shared across threads.
            var lazyImage = new System.Lazy<System.Windows.Media.ImageSource>(() => imageSource, System.Threading.LazyThreadSafetyMode.ExecutionAndPublication);
            extension.PreviewImage = null;
            extension.PreviewImage = lazyImage;
            // The log call shows the source URI of a bitmap image, or the image source itself
            // for another type.
            Logger.DebugFormat("Extension {0} preview image set to: '{1}'.", extension.DisplayName, lazyImage.Value is System.Windows.Media.Imaging.BitmapImage ? (object)((System.Windows.Media.Imaging.BitmapImage)lazyImage.Value).UriSource : lazyImage.Value);
        }

        public static bool IsCorrupted(this ExtensionInfo extension)
        {
            // False for an OK result and when the stored result is null.
            return extension.ModCheckResult is ModCorruptedResult;
        }
    }
}
