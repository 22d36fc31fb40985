/*
 * Identifies an add-on by a 64-bit publish id. Two instances are equal only when both are exactly
 * this type and carry the same id. ToString renders steam: followed by the number.
 */
using System.Runtime.Serialization;

namespace Launcher.Extensions.Models
{
    [DataContract]
    public class SteamAddonIdentifier : AddonIdentifier
    {
        /// <summary>
        /// Cached hash that both the PublishId setter and the id constructor keep up to date.
        /// GetHashCode does not read it; it recomputes the hash from PublishId each time.
        /// </summary>
        private int _hashCode;
        private ulong _publishId;

        [DataMember]
        public ulong PublishId
        {
            get { return _publishId; }
            private set
            {
                _publishId = value;
                _hashCode = value.GetHashCode();
            }
        }

        /// <summary>
        /// Leaves the id at 0 until PublishId is assigned through its private setter.
        /// </summary>
        public SteamAddonIdentifier()
        {
        }

        public SteamAddonIdentifier(ulong publishId)
        {
            _publishId = publishId;
            _hashCode = publishId.GetHashCode();
        }
        protected bool Equals(SteamAddonIdentifier other)
        {
            return PublishId == other.PublishId;
        }
 
        public override bool Equals(IAddonIdentifier other)
        {
            return Equals((object) other);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((SteamAddonIdentifier) obj);
        }

        /// <summary>
        /// Both operators go through object.Equals, which handles nulls before calling the
        /// override. So null == null is true and x == null is false.
        /// </summary>
        public static bool operator ==(SteamAddonIdentifier left, SteamAddonIdentifier right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(SteamAddonIdentifier left, SteamAddonIdentifier right)
        {
            return !Equals(left, right);
        }

        public override int GetHashCode()
        {
            return PublishId.GetHashCode();
        }

        public override string ToString()
        {
            return "steam:" + PublishId;
        }
    }
}
