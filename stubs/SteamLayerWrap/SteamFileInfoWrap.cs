// Stand-in for the maker's SteamLayerWrap assembly, which wraps the Steam client (a host program
// that is not rebuilt here). Details of a workshop item, computed by the stand-in from the item's
// folder items/<id>/ and its optional metadata file items/<id>.json.
namespace SteamLayerWrap
{
    using System.Collections.Generic;

    public class SteamFileInfoWrap
    {
        public ulong PublishedId { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        public string Author { get; set; }

        public ulong AuthorId { get; set; }

        public bool IsLegacyItem { get; set; }

        /// <summary>File name of a legacy item's single file.</summary>
        public string Filename { get; set; }

        /// <summary>The stand-in uses the published id as the file handle.</summary>
        public ulong FileHandle { get; set; }

        /// <summary>Preview file handle; 0 in the stand-in.</summary>
        public ulong PrevfileHandle { get; set; }

        /// <summary>Sum of the sizes of the item's files.</summary>
        public ulong FileSize { get; set; }

        /// <summary>Unix seconds.</summary>
        public uint TimeCreated { get; set; }

        /// <summary>Unix seconds.</summary>
        public uint TimeUpdated { get; set; }

        /// <summary>Ids of the items this one depends on.</summary>
        public List<ulong> ChildrenIds { get; set; }

        public List<string> Tags { get; set; }

        /// <summary>Key-value tags, in order; null when the item has none.</summary>
        public List<KeyValuePair<string, string>> KeyValueStore { get; set; }

        public uint CreatorAppId { get; set; }

        /// <summary>0 (public) in the stand-in.</summary>
        public int Visibility { get; set; }

        public override string ToString()
        {
            return Title + " (" + PublishedId + ")";
        }
    }
}
