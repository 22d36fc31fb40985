/*
 * Equality comparer that treats two extension view models as the same when seven displayed fields
 * match: update date, display name, local name, identifier, status, required space and author.
 * GetHashCode XORs those same fields and hashes null strings as empty ones.
 */
using System.Collections.Generic;

namespace Launcher.Extensions.ViewModels {
    internal class DetailExtensionViewModelComparerer : IEqualityComparer<ExtensionViewModel> {
        public bool Equals(ExtensionViewModel x, ExtensionViewModel y) {
            if(ReferenceEquals(x, y)) return true;

            if(ReferenceEquals(x, null) || ReferenceEquals(y, null))
                return false;

            bool e =
                x.LastUpdateDate == y.LastUpdateDate && 
                x.DisplayName == y.DisplayName &&
                x.LocalName == y.LocalName &&
                Equals(x.Identifier, y.Identifier) &&
                x.ModStatus == y.ModStatus &&
                x.FileSystemSpaceRequired == y.FileSystemSpaceRequired &&
                x.Author == y.Author;
            return e;
        }

        public int GetHashCode(ExtensionViewModel obj) {
            // The hash uses exactly the fields Equals compares, so equal instances always get
            // equal hashes.
            return obj.LastUpdateDate.GetHashCode() ^
                   (obj.DisplayName ?? "").GetHashCode() ^ (obj.LocalName ?? "").GetHashCode() ^ obj.Identifier.GetHashCode() ^ obj.ModStatus.GetHashCode() ^ obj.FileSystemSpaceRequired.GetHashCode() ^ (obj.Author ?? "").GetHashCode();
        }
    }
}
