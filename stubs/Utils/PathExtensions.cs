// Stand-in for the maker's Utils library (not available): PathExtensions.NormalizePath, which
// gives one spelling of a path so two paths can be compared as strings.
namespace Utils
{
    using System.IO;

    public static class PathExtensions
    {
        /// <summary>
        /// Full path, backslashes, no trailing separator (except for a drive root), upper-case
        /// invariant, so "c:/Games/Arma3/" and "C:\games\arma3" give the same string.
        /// </summary>
        public static string NormalizePath(this string path)
        {
            if (string.IsNullOrWhiteSpace(path))
                return path;
            var full = Path.GetFullPath(path.Trim().Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar));
            var root = Path.GetPathRoot(full);
            if (full.Length > (root ?? string.Empty).Length)
                full = full.TrimEnd(Path.DirectorySeparatorChar);
            return full.ToUpperInvariant();
        }
    }
}
