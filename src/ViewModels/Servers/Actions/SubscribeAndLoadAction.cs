/*
 * Describes a Steam item to subscribe to and load, built either from explicit name, id, author and
 * size or from fetched file info. Equality and hashing use only the Steam id, so two actions for
 * the same item collapse into one in sets and lookups.
 */
using Launcher.Steam;

namespace Launcher.ViewModels.Servers.Actions
{
    public class SubscribeAndLoadAction : ServerModAction, System.IEquatable<SubscribeAndLoadAction>
    {
        public SubscribeAndLoadAction(string name, ulong steamId, string author, ulong size)
        {
            DisplayName = name;
            SteamId = steamId;
            Author = author;
            Size = size;
        }

        /// <summary>
        /// Only the title, id and bitness label come from the file info; Author and Size stay unset
        /// on this path.
        /// </summary>
        public SubscribeAndLoadAction(SteamFileInfo steamFileInfo)
        {
            DisplayName = steamFileInfo.Title;
            SteamId = steamFileInfo.PublishedId;

            // The 32-bit check runs first, so an item flagged with both kinds of library gets the
            // 32-bit-only label. With neither flag, Bitness stays null.
            if (steamFileInfo.Contains32BitLibs)
            {
                Bitness = $"({Strings.ExtensionInfo_Flag32bitOnly})";
            }
            else if (steamFileInfo.Contains64BitLibs)
            {
                Bitness = $"({Strings.ExtensionInfo_Flag64bitOnly})";
            }
        }

        public string DisplayName { get; private set; }
        public ulong SteamId { get; private set; }
        public string Author { get; private set; }
        public ulong Size { get; private set; }
        public string Bitness { get; set; }

        /// <summary>
        /// Two actions with different names but the same SteamId are equal, which matches
        /// GetHashCode.
        /// </summary>
        public bool Equals(SubscribeAndLoadAction other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return SteamId == other.SteamId;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact type check keeps an instance of a derived type from comparing equal to
            // this type.
            if (obj.GetType() != GetType()) return false;
            return Equals((SubscribeAndLoadAction)obj);
        }

        public override int GetHashCode()
        {
            return SteamId.GetHashCode();
        }
    }
}
