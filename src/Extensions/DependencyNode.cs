/*
 * Represents one vertex of the dependency graph: either an installed extension or a dependency
 * known only by its identifier. Equality and hashing use only Identifier, so a node built from an
 * extension and one built from an equal identifier are the same dictionary key. Nodes from the
 * From factories carry no extension, name, author or size, and they report IsUnknown.
 */
using System;
using Launcher.Extensions.Models;

namespace Launcher.Extensions
{
    public class DependencyNode : IEquatable<DependencyNode>
    {
        public IAddonIdentifier Identifier { get; set; }

        public ExtensionInfo Extension { get; set; }

        public string DisplayName { get; set; }

        public string Author { get; set; }

        public UInt64 SizeInBytes { get; set; }

        public bool IsUnknown => Extension == null;

        private DependencyNode(IAddonIdentifier identifier)
        {
            Identifier = identifier;
        }

        public static DependencyNode FromExtension(ExtensionInfo extension)
        {
            return new DependencyNode(extension.Identifier)
            {
                Extension = extension,
                DisplayName = extension.DisplayName,
                Author = extension.Author,
                SizeInBytes = extension.FileSystemSpaceRequired,
            };
        }

        

        public static DependencyNode From(SteamDependencyInfo sdi)
        {
            return new DependencyNode(new SteamAddonIdentifier(sdi.ItemPublishedId));
        }

        public static DependencyNode From(SteamAddonIdentifier id)
        {
            return new DependencyNode(id);
        }

        public bool Equals(DependencyNode other)
        {
            return Equals(Identifier, other.Identifier);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return this.Equals((DependencyNode)obj);
        }

        public override int GetHashCode()
        {
            // A null identifier hashes to 0, which is consistent with Equals treating two null
            // identifiers as equal.
            if (Identifier == null) return 0;
            return Identifier.GetHashCode();
        }
    }
}
