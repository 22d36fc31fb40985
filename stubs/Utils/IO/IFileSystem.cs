// Stand-in for the maker's Utils library (not available): IFileSystem, the file-system operations
// the launcher's download managers are given.
namespace Utils.IO
{
    using System;

    public interface IFileSystem
    {
        /// <summary>Deletes a file, or a folder with everything below it; a missing path is no error.</summary>
        void DeleteFileSystemObject(string path, IProgress<FileProgressData> progress);
    }
}
