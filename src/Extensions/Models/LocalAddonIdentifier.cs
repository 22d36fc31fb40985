/*
 * Identifies an add-on by its local directory path, which is uppercased and normalized at
 * construction. Equality and hashing both use invariant-culture, case-insensitive comparison and
 * require the exact same runtime type. ToString prefixes the path with local:.
 */
using System;
using System.Runtime.Serialization;
using Utils.IO;

namespace Launcher.Extensions.Models
{
    [DataContract]
    public class LocalAddonIdentifier : IAddonIdentifier
    {
        private string _path;

        [DataMember]
        public string Path
        {
            get { return _path; }
            private set
            {
                _path = value;
            }
        }

        public LocalAddonIdentifier(string path)
        {
            // A null path is treated as an empty string, and uppercasing happens before
            // normalization.
            var normalized = FileSystemUtils.NormalizeDirectoryPath((path??"").ToUpperInvariant());
            Path = normalized;
        }
        protected bool Equals(LocalAddonIdentifier other)
        {
            return string.Equals(Path, other.Path, StringComparison.InvariantCultureIgnoreCase);
        }

       public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((LocalAddonIdentifier) obj);
        }



        public override int GetHashCode()
        {
            // Uses the same case-insensitive comparer as Equals, so paths that differ only by case
            // hash alike. The ?? covers a Path that deserialization left null.
            return StringComparer.InvariantCultureIgnoreCase.GetHashCode(Path ?? "");
        }

        public bool Equals(IAddonIdentifier other)
        {
            return Equals((object) other);
        }

        public override string ToString()
        {
            return "local:" + Path;
        }
    }
}
