// Stand-in for the maker's Utils library (not available): FileSystemUtils, file and folder helpers
// (sizes, free space, copy, delete, path arithmetic), and FileProgressData reported while copying.
namespace Utils.IO
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using log4net;

    /// <summary>Progress of a copy: the file being copied and the bytes done so far.</summary>
    public class FileProgressData
    {
        public FileProgressData(string currentFile, ulong bytesCopied, ulong totalBytes)
        {
            CurrentFile = currentFile;
            BytesCopied = bytesCopied;
            TotalBytes = totalBytes;
        }

        public string CurrentFile { get; private set; }
        public ulong BytesCopied { get; private set; }
        public ulong TotalBytes { get; private set; }
    }

    public static class FileSystemUtils
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(FileSystemUtils));

        /// <summary>True when the file name ends with one of the extensions (".sqm"), ignoring case.</summary>
        public static bool MatchExtension(string fileName, params string[] extensions)
        {
            var extension = Path.GetExtension(fileName ?? string.Empty);
            return extensions.Any(e => string.Equals(extension, e, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Whether the drive holding the path uses NTFS (needed for junctions).</summary>
        public static bool IsNtfs(string path)
        {
            var root = Path.GetPathRoot(Path.GetFullPath(path));
            return string.Equals(new DriveInfo(root).DriveFormat, "NTFS", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Bytes free for the current user on the drive of the given root.</summary>
        public static ulong GetDriveFreeSpace(string driveRoot)
        {
            return (ulong)new DriveInfo(driveRoot).AvailableFreeSpace;
        }

        /// <summary>Size of a file, or of all files below a folder; null when it cannot be read.</summary>
        public static ulong? GetFileSystemObjectSize(FileSystemInfo info)
        {
            try
            {
                if (info is FileInfo file)
                    return file.Exists ? (ulong)file.Length : (ulong?)null;
                return info.Exists ? GetFolderSize(info.FullName) : (ulong?)null;
            }
            catch (Exception ex)
            {
                Logger.Warn("Unable to get size of " + info.FullName, ex);
                return null;
            }
        }

        /// <summary>Total size of all files below the folder.</summary>
        public static ulong GetFolderSize(this string folderPath)
        {
            return (ulong)new DirectoryInfo(folderPath)
                .EnumerateFiles("*", SearchOption.AllDirectories)
                .Sum(f => f.Length);
        }

        /// <summary>Full path with a trailing separator, so "C:\a" and "C:\a\" compare equal.</summary>
        public static string NormalizeDirectoryPath(this string path)
        {
            var full = Path.GetFullPath(path);
            return full.EndsWith(Path.DirectorySeparatorChar.ToString()) ? full : full + Path.DirectorySeparatorChar;
        }

        /// <summary>The same file or folder name placed under a new parent folder.</summary>
        public static string ReparentPath(this string path, string newParent)
        {
            return Path.Combine(newParent, Path.GetFileName(path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)));
        }

        /// <summary>Whether <paramref name="path"/> is <paramref name="folder"/> or lies below it.</summary>
        public static bool IsSubfolderOrSelf(this string path, string folder)
        {
            var p = NormalizeDirectoryPath(path);
            var f = NormalizeDirectoryPath(folder);
            return p.StartsWith(f, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Files of the folder matching any of the patterns, each file once.</summary>
        public static IEnumerable<string> EnumerateFiles(string folder, string[] patterns, SearchOption option)
        {
            return patterns.SelectMany(p => Directory.EnumerateFiles(folder, p, option))
                .Distinct(StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>Deletes the file, then each parent folder that became empty, stopping at (and keeping) the root.</summary>
        public static void DeleteFileAndEmptyDirectoryHierarchy(FileInfo file, DirectoryInfo root)
        {
            file.Delete();
            var rootPath = NormalizeDirectoryPath(root.FullName);
            var dir = file.Directory;
            while (dir != null && dir.Exists
                   && NormalizeDirectoryPath(dir.FullName).StartsWith(rootPath, StringComparison.OrdinalIgnoreCase)
                   && !string.Equals(NormalizeDirectoryPath(dir.FullName), rootPath, StringComparison.OrdinalIgnoreCase)
                   && !dir.EnumerateFileSystemInfos().Any())
            {
                dir.Delete();
                dir = dir.Parent;
            }
        }

        /// <summary>Deletes the folder on the thread pool; false (and a log line) on failure or when missing.</summary>
        public static Task<bool> TryDeleteDirectoryAsync(string path, bool recursive)
        {
            return Task.Run(() =>
            {
                try
                {
                    if (!Directory.Exists(path))
                        return false;
                    Directory.Delete(path, recursive);
                    return true;
                }
                catch (Exception ex)
                {
                    Logger.Warn("Unable to delete directory " + path, ex);
                    return false;
                }
            });
        }

        /// <summary>Copies a folder (optionally with subfolders) on the thread pool, reporting progress per file.</summary>
        public static Task DirectoryCopy(string sourcePath, string destinationPath, bool copySubDirectories,
            bool overwrite, IProgress<FileProgressData> progress)
        {
            return Task.Run(() =>
            {
                var source = new DirectoryInfo(sourcePath);
                if (!source.Exists)
                    throw new DirectoryNotFoundException(sourcePath);
                var option = copySubDirectories ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
                var files = source.EnumerateFiles("*", option).ToList();
                ulong total = (ulong)files.Sum(f => f.Length);
                ulong done = 0;
                Directory.CreateDirectory(destinationPath);
                foreach (var file in files)
                {
                    var relative = file.FullName.Substring(source.FullName.TrimEnd(Path.DirectorySeparatorChar).Length + 1);
                    var target = Path.Combine(destinationPath, relative);
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    file.CopyTo(target, overwrite);
                    done += (ulong)file.Length;
                    progress?.Report(new FileProgressData(file.FullName, done, total));
                }
            });
        }
    }
}
