/*
 * Pairs a workshop published id with a file handle as a value type for equality and hashing. Two
 * identities are equal only when both numbers match and both objects have exactly the same runtime
 * type.
 */
namespace Launcher.Steam
{
    using System;

    public class SteamFileIdentity : IEquatable<SteamFileIdentity>
    {
        public ulong PublishedId { get; private set; }
        public ulong FileHandle { get; private set; }

        public SteamFileIdentity(ulong publishedId, ulong fileHandle)
        {
            this.PublishedId = publishedId;
            this.FileHandle = fileHandle;
        }

        public bool Equals(SteamFileIdentity other)
        {
            return PublishedId == other.PublishedId && FileHandle == other.FileHandle;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != this.GetType())
                return false;
            return Equals((SteamFileIdentity)obj);
        }

        /// <summary>
        /// The unchecked block lets the multiplication by 397 wrap instead of overflowing.
        /// Identities that are equal always produce the same hash, since both fields feed it.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                return (PublishedId.GetHashCode() * 397) ^ FileHandle.GetHashCode();
            }
        }
    }
}
