// Stand-in for the maker's Utils library (not available): FileSystemInfo/DirectoryInfo extension
// methods (IsSame, EnumerateFiles on a file-or-folder).
namespace Utils
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Collections.Generic;

    public static class FileSystemInfoExtensions
    {
        /// <summary>Whether both point at the same folder (full paths compared, case and trailing separator ignored).</summary>
        public static bool IsSame(this DirectoryInfo a, DirectoryInfo b)
        {
            if (a == null || b == null)
                return false;
            return string.Equals(a.FullName.TrimEnd(Path.DirectorySeparatorChar),
                b.FullName.TrimEnd(Path.DirectorySeparatorChar), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Files below a folder matching the pattern; a file yields itself when it matches.</summary>
        public static IEnumerable<FileInfo> EnumerateFiles(this FileSystemInfo info, string pattern, SearchOption option)
        {
            if (info is DirectoryInfo directory)
                return directory.EnumerateFiles(pattern, option);
            var file = (FileInfo)info;
            return new DirectoryInfo(file.DirectoryName).EnumerateFiles(pattern, SearchOption.TopDirectoryOnly)
                .Where(f => string.Equals(f.FullName, file.FullName, StringComparison.OrdinalIgnoreCase));
        }
    }
}
