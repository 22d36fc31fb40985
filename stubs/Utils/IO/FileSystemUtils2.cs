// Stand-in for the maker's Utils library (not available): the plain file, directory and path
// services on the local disk, and FileSystemUtils2, the IFileSystem the launcher builds from them.
namespace Utils.IO
{
    using System;
    using System.IO;

    public class FileService : IFileService
    {
        public bool Exists(string path)
        {
            return File.Exists(path);
        }

        public void Copy(string sourcePath, string destinationPath, bool overwrite)
        {
            File.Copy(sourcePath, destinationPath, overwrite);
        }
    }

    public class DirectoryService : IDirectoryService
    {
        public bool Exists(string path)
        {
            return Directory.Exists(path);
        }
    }

    public class PathService : IPathService
    {
        public string Combine(params string[] paths)
        {
            return Path.Combine(paths);
        }
    }

    public class FileSystemUtils2 : IFileSystem
    {
        private readonly IFileService _fileService;
        private readonly IDirectoryService _directoryService;

        public FileSystemUtils2(IFileService fileService, IDirectoryService directoryService, IPathService pathService)
        {
            _fileService = fileService;
            _directoryService = directoryService;
        }

        public void DeleteFileSystemObject(string path, IProgress<FileProgressData> progress)
        {
            if (_fileService.Exists(path))
            {
                var length = (ulong)new FileInfo(path).Length;
                File.Delete(path);
                if (progress != null)
                    progress.Report(new FileProgressData(path, length, length));
            }
            else if (_directoryService.Exists(path))
            {
                var files = Directory.GetFiles(path, "*", SearchOption.AllDirectories);
                ulong done = 0;
                foreach (var file in files)
                {
                    File.SetAttributes(file, FileAttributes.Normal);
                    File.Delete(file);
                    if (progress != null)
                        progress.Report(new FileProgressData(file, ++done, (ulong)files.Length));
                }

                Directory.Delete(path, true);
            }
        }
    }
}
