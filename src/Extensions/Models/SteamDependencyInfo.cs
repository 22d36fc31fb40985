/*
 * Dependency identified by a Steam published item id that is fixed at construction. Two instances
 * of exactly the same type with equal ids are equal.
 */
using System;

namespace Launcher.Extensions.Models {
    public class SteamDependencyInfo: DependecyInfo {
        public UInt64 ItemPublishedId { get; private set; }

        public SteamDependencyInfo(UInt64 itemPublishedId) {
            ItemPublishedId = itemPublishedId;
        }


        protected bool Equals(SteamDependencyInfo other) {
            return ItemPublishedId == other.ItemPublishedId;
        }

        public override bool Equals(object obj) {
            if(ReferenceEquals(null, obj)) {
                return false;
            }
            if(ReferenceEquals(this, obj)) {
                return true;
            }
            if(obj.GetType() != GetType()) {
                return false;
            }
            return Equals((SteamDependencyInfo) obj);
        }

        public override int GetHashCode() {
            // The hash keeps only the low 32 bits of the id, and unchecked makes the narrowing
            // silent. Ids differing only in their high bits share a hash but still compare
            // unequal.
            return unchecked((int) ItemPublishedId);
        }
    }
}
