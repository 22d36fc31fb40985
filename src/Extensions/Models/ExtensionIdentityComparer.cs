/*
 * Treats two extension entries as equal when their Identifier values are equal by the identifier's
 * own Equals, ignoring every other field. Null entries and null identifiers hash to 0.
 */
using System.Collections.Generic;

namespace Launcher.Extensions.Models
{
    public class ExtensionIdentityComparer : IEqualityComparer<ExtensionInfo>
    {
        public bool Equals(ExtensionInfo x, ExtensionInfo y)
        {
            if (ReferenceEquals(x, y))
            {
                return true;
            }

            if ((x==null)|| (y==null))
            {
                return false;
            }
            return object.Equals(x.Identifier, y.Identifier);
        }

        public int GetHashCode(ExtensionInfo obj)
        {
            return obj?.Identifier?.GetHashCode()??0;
        }
    }
}
