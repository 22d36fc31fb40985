/*
 * Describes a locally found mod folder, its addon file list and the path it was found under.
 * Equality and hashing are based on the folder path after NormalizePath.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Utils;

namespace Launcher.Extensions
{
    public class CustomModDescriptor : IEquatable<CustomModDescriptor>
    {
        public string ModName { get; set; }

        public string ModFolderPath { get; set; }

        public string DisplayName => (ModName ?? "").TrimStart('@');

        public IList<string> AddonFiles { get; private set; }

        public string SearchedPath { get; set; }

        public CustomModDescriptor(string modFolderPath, IList<string> addonFiles, string searchedPath)
        {
            SearchedPath = searchedPath;
            ModFolderPath = modFolderPath;
            // ModName is the last path segment. The DirectoryInfo constructor throws on a null or
            // empty path, so callers must supply one.
            ModName = new DirectoryInfo(modFolderPath).Name;
            // A null list is replaced by an empty one, so AddonFiles is not null after
            // construction.
            AddonFiles = addonFiles ?? new List<string>();
        }

        public bool Equals(CustomModDescriptor other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            bool thisPathEmpty = string.IsNullOrWhiteSpace(ModFolderPath);
            bool otherPathEmpty = string.IsNullOrWhiteSpace(other.ModFolderPath);

            // Two blank or whitespace-only paths count as equal. Otherwise the normalized paths
            // are compared with ordinal string equality.
            return (thisPathEmpty && otherPathEmpty) ||
                   ModFolderPath.NormalizePath() == other.ModFolderPath.NormalizePath();
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((CustomModDescriptor)obj);
        }

        public override int GetHashCode()
        {
            return ModFolderPath?.NormalizePath().GetHashCode() ?? 0;
        }

        public static bool operator ==(CustomModDescriptor left, CustomModDescriptor right)
        {
            // Static object.Equals handles null on either side before it calls the virtual Equals.
            return Equals(left, right);
        }

        public static bool operator !=(CustomModDescriptor left, CustomModDescriptor right)
        {
            return !Equals(left, right);
        }
    }
}
