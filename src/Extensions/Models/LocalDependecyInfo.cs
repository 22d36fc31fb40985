/*
 * Dependency identified by a local mod folder name. It has value equality, so two instances naming
 * the same folder in any letter case compare equal and hash alike.
 */
using System;

namespace Launcher.Extensions.Models {
    public class LocalDependecyInfo: DependecyInfo {
        public string ModFolderName { get; set; }

        protected bool Equals(LocalDependecyInfo other) {
            return String.Equals(ModFolderName, other.ModFolderName, StringComparison.InvariantCultureIgnoreCase);
        }

        public override bool Equals(object obj) {
            if(ReferenceEquals(null, obj)) {
                return false;
            }
            if(ReferenceEquals(this, obj)) {
                return true;
            }
            // An exact type match is required, so an instance of a derived type never equals a
            // LocalDependecyInfo, even with the same folder name.
            if(obj.GetType() != GetType()) {
                return false;
            }
            return Equals((LocalDependecyInfo) obj);
        }

        public override int GetHashCode() {
            if(ModFolderName == null) {
                return 0;
            }

            return ModFolderName.ToUpperInvariant().GetHashCode();
        }
    }
}
