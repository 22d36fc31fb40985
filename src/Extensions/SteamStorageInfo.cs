/*
 * Plain property bag describing one Steam-hosted item: its ids and handles, size, timing values,
 * flags and a cached preview file. It has no behavior of its own, and SerializationHelper lists it
 * among the known types. The ulong ids and handles are kept as opaque numbers.
 */
using System.IO;

namespace Launcher.Extensions
{
    public class SteamStorageInfo
    {
        public string DisplayName
        {
            get; 
            set;
        }

        public ulong PublishedId
        {
            get; 
            set;
        }

        public ulong OwnerUserId
        {
            get; 
            set;
        }

        public ulong FileHandle
        {
            get; 
            set;
        }

        public ulong PreviewImageFileHandle
        {
            get; 
            set;
        }

        public ulong FileSystemSize
        {
            get; 
            set;
        }

        public uint LastUpdate
        {
            get; 
            set;
        }

        public FileInfo CachedPreviewImage
        {
            get; 
            set;
        }

        public bool IsUgcContent
        {
            get;
            set;
        }
        public string LegacyFileName { get; set; }
        public bool ModCustomizationEnabled { get; set; }
        public ulong PublishTimestamp { get; set; }
        public bool InSitu { get; set; }
    }
}
