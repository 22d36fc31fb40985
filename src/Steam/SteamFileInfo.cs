/*
 * Holds workshop item metadata copied out of the Steam layer's wrapper object. FromWrapper
 * converts Unix timestamps to local time and replaces missing child-id and tag lists with empty
 * ones. It reads signatures, 32/64-bit library flags and version from the optional key-value
 * store.
 */
namespace Launcher.Steam
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Utils;
    using Utils.GameData.Steam;

    using SteamLayerWrap;

    public class SteamFileInfo
    {
        public ulong FileHandle { get; set; }

        public ulong PreviewFileHandle { get; set; }

        public bool IsLegacyWorkshopItem { get; set; }

        public string Filename { get; set; }

        public ulong FileSize { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        public int Visibility { get; set; }

        public ulong PublishedId { get; set; }

        public uint CreatorAppId { get; set; }

        public string Author { get; set; }

        public ulong AuthorId { get; set; }

        public DateTime TimeUpdated { get; set; }

        public DateTime TimeCreated { get; set; }

        /// <summary>
        /// The three sets are created in the constructor and have private setters, so they are
        /// never null on an instance built here.
        /// </summary>
        public ISet<ulong> ChildrenIds { get; private set; }

        public bool Contains64BitLibs { get; set; }

        public bool Contains32BitLibs { get; set; }

        public ISet<string> Signatures { get; private set; }

        public string Version { get; set; }

        public ISet<string> Tags { get; private set; }

        public SteamFileInfo()
        {
            this.Tags = new HashSet<string>();
            this.ChildrenIds = new HashSet<ulong>();
            this.Signatures = new HashSet<string>();
        }

        /// <summary>
        /// wrap must not be null, since its fields are read straight away. Tags and children are
        /// added into the sets, so duplicates collapse.
        /// </summary>
        public static SteamFileInfo FromWrapper(SteamFileInfoWrap wrap)
        {
            var sfi = new SteamFileInfo();
            sfi.PublishedId = wrap.PublishedId;
            sfi.Author = wrap.Author;
            sfi.AuthorId = wrap.AuthorId;
            sfi.FileHandle = wrap.FileHandle;
            sfi.PreviewFileHandle = wrap.PrevfileHandle;
            sfi.IsLegacyWorkshopItem = wrap.IsLegacyItem;
            sfi.FileSize = wrap.FileSize;
            sfi.Title = wrap.Title;
            sfi.Description = wrap.Description;
            sfi.Visibility = wrap.Visibility;
            sfi.CreatorAppId = wrap.CreatorAppId;
            sfi.ChildrenIds.AddRange(wrap.ChildrenIds ?? Enumerable.Empty<ulong>());
            sfi.Tags.AddRange(wrap.Tags ?? Enumerable.Empty<string>());

            // The wrapper's times pass through FromUnixTime and are then shifted to the machine's
            // local time zone.
            sfi.TimeCreated = DateTimeExtension.FromUnixTime(wrap.TimeCreated).ToLocalTime();
            sfi.TimeUpdated = DateTimeExtension.FromUnixTime(wrap.TimeUpdated).ToLocalTime();

            // Without a key-value store, Signatures stays empty, both library flags stay false and
            // Version stays null.
            if (wrap.KeyValueStore != null)
            {
                var kvStore = new KeyValueTagContainer();
                kvStore.Load(wrap.KeyValueStore);
                if (kvStore.Signatures != null)
                    sfi.Signatures.AddRange(kvStore.Signatures);
                sfi.Contains32BitLibs = kvStore.Contains32BitLibs;
                sfi.Contains64BitLibs = kvStore.Contains64BitLibs;
                sfi.Version = kvStore.Version;
            }

            return sfi;
        }
    }     
}
