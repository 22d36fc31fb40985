// Stand-in for the maker's Utils library (not available): file system access through a container
// of services (IFileSystemServicesContainer and its default FileSystemServiceContainer, with file,
// directory and path services and SmartFileInfo/SmartDirectoryInfo views of files and folders).
namespace Utils.IO
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    public interface IFileSystemServicesContainer
    {
        IFileService FileService { get; }

        IDirectoryService DirectoryService { get; }

        IPathService PathService { get; }

        SmartFileInfo GetSmartFile(string path);

        SmartDirectoryInfo GetSmartDirectory(string path);
    }

    public interface IFileService
    {
        bool Exists(string path);

        void Copy(string sourcePath, string destinationPath, bool overwrite);
    }

    public interface IDirectoryService
    {
        bool Exists(string path);
    }

    public interface IPathService
    {
        string Combine(params string[] paths);
    }

    /// <summary>
    /// A file, read from the disk when asked.
    /// </summary>
    public class SmartFileInfo
    {
        private readonly FileInfo _info;

        public SmartFileInfo(string path)
        {
            _info = new FileInfo(path);
        }

        public string FullName
        {
            get { return _info.FullName; }
        }

        public bool Exists
        {
            get { _info.Refresh(); return _info.Exists; }
        }

        public DateTime LastWriteTimeUtc
        {
            get { _info.Refresh(); return _info.LastWriteTimeUtc; }
        }

        public long GetLength()
        {
            _info.Refresh();
            return _info.Length;
        }

        public override bool Equals(object obj)
        {
            var other = obj as SmartFileInfo;
            return other != null && string.Equals(FullName, other.FullName, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return StringComparer.OrdinalIgnoreCase.GetHashCode(FullName);
        }
    }

    public class SmartDirectoryInfo
    {
        private readonly DirectoryInfo _info;

        public SmartDirectoryInfo(string path)
        {
            _info = new DirectoryInfo(path);
        }

        public string FullName
        {
            get { return _info.FullName; }
        }

        public IEnumerable<SmartFileInfo> EnumerateFiles(string searchPattern, SearchOption searchOption)
        {
            return _info.EnumerateFiles(searchPattern, searchOption).Select(t => new SmartFileInfo(t.FullName));
        }
    }

    /// <summary>
    /// The services on the local disk.
    /// </summary>
    public class FileSystemServiceContainer : IFileSystemServicesContainer
    {
        private readonly FileService _fileService = new FileService();
        private readonly DirectoryService _directoryService = new DirectoryService();
        private readonly PathService _pathService = new PathService();

        public static IFileSystemServicesContainer FromDefault()
        {
            return new FileSystemServiceContainer();
        }

        public IFileService FileService
        {
            get { return _fileService; }
        }

        public IDirectoryService DirectoryService
        {
            get { return _directoryService; }
        }

        public IPathService PathService
        {
            get { return _pathService; }
        }

        public SmartFileInfo GetSmartFile(string path)
        {
            return new SmartFileInfo(path);
        }

        public SmartDirectoryInfo GetSmartDirectory(string path)
        {
            return new SmartDirectoryInfo(path);
        }
    }

    /// <summary>
    /// Makes a destination folder a copy of a source folder: files missing or differing in size or
    /// write time are copied, files and folders the source lacks are deleted.
    /// </summary>
    public class DirectorySynchronization
    {
        private readonly IFileSystemServicesContainer _fileSystem;
        private readonly string _sourcePath;
        private readonly string _destinationPath;
        private List<string> _toCopy = new List<string>();
        private List<string> _toDelete = new List<string>();

        public DirectorySynchronization(IFileSystemServicesContainer fileSystem, string sourcePath, string destinationPath)
        {
            _fileSystem = fileSystem;
            _sourcePath = Path.GetFullPath(sourcePath);
            _destinationPath = Path.GetFullPath(destinationPath);
        }

        public bool NeedsSynchronization
        {
            get { return _toCopy.Count > 0 || _toDelete.Count > 0; }
        }

        public void DetectChanges()
        {
            var source = RelativeFiles(_sourcePath);
            var destination = _fileSystem.DirectoryService.Exists(_destinationPath) ? RelativeFiles(_destinationPath) : new List<string>();
            var destinationSet = new HashSet<string>(destination, StringComparer.OrdinalIgnoreCase);
            var sourceSet = new HashSet<string>(source, StringComparer.OrdinalIgnoreCase);

            _toCopy = source.Where(t => !destinationSet.Contains(t) || Differs(t)).ToList();
            _toDelete = destination.Where(t => !sourceSet.Contains(t)).ToList();
        }

        public void Synchronize()
        {
            foreach (var relative in _toDelete)
            {
                File.Delete(Path.Combine(_destinationPath, relative));
            }

            foreach (var relative in _toCopy)
            {
                var target = _fileSystem.PathService.Combine(_destinationPath, relative);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                var source = _fileSystem.PathService.Combine(_sourcePath, relative);
                _fileSystem.FileService.Copy(source, target, true);
                File.SetLastWriteTimeUtc(target, File.GetLastWriteTimeUtc(source));
            }

            if (Directory.Exists(_destinationPath))
            {
                foreach (var directory in Directory.GetDirectories(_destinationPath, "*", SearchOption.AllDirectories).OrderByDescending(t => t.Length))
                {
                    var relative = directory.Substring(_destinationPath.Length).TrimStart(Path.DirectorySeparatorChar);
                    if (!Directory.Exists(Path.Combine(_sourcePath, relative)) && !Directory.EnumerateFileSystemEntries(directory).Any())
                    {
                        Directory.Delete(directory);
                    }
                }
            }

            _toCopy = new List<string>();
            _toDelete = new List<string>();
        }

        private bool Differs(string relative)
        {
            var source = _fileSystem.GetSmartFile(Path.Combine(_sourcePath, relative));
            var destination = _fileSystem.GetSmartFile(Path.Combine(_destinationPath, relative));
            return source.GetLength() != destination.GetLength() || source.LastWriteTimeUtc != destination.LastWriteTimeUtc;
        }

        private static List<string> RelativeFiles(string root)
        {
            return Directory.EnumerateFiles(root, "*", SearchOption.AllDirectories)
                .Select(t => t.Substring(root.Length).TrimStart(Path.DirectorySeparatorChar))
                .ToList();
        }
    }
}
