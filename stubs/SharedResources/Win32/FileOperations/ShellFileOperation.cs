// Stand-in for the maker's SharedResources library (not available).
// Holds ShellFileOperation: a queue of copy operations performed with System.IO.

using System;
using System.Collections.Generic;
using System.IO;

namespace SharedResources.Win32.FileOperations
{
    /// <summary>
    /// Queue copies with <see cref="CopyItem"/>, run them with <see cref="PerformOperations"/>.
    /// A copy that fails on an I/O or access error stops the remaining ones, and
    /// <see cref="GetAnyOperationsAborted"/> then returns true; what was copied so far stays.
    /// </summary>
    public class ShellFileOperation
    {
        private readonly List<CopyOperation> _operations = new List<CopyOperation>();
        private bool _anyAborted;

        /// <summary>Queues a copy of file or folder <paramref name="sourcePath"/> to <paramref name="destinationFolder"/>\<paramref name="newName"/>.</summary>
        public void CopyItem(string sourcePath, string destinationFolder, string newName)
        {
            if (string.IsNullOrEmpty(sourcePath)) throw new ArgumentNullException(nameof(sourcePath));
            if (string.IsNullOrEmpty(destinationFolder)) throw new ArgumentNullException(nameof(destinationFolder));

            var name = string.IsNullOrEmpty(newName) ? Path.GetFileName(sourcePath.TrimEnd('\\', '/')) : newName;
            _operations.Add(new CopyOperation(sourcePath, Path.Combine(destinationFolder, name)));
        }

        /// <summary>Runs the queued operations in order and empties the queue.</summary>
        public void PerformOperations()
        {
            var operations = _operations.ToArray();
            _operations.Clear();

            foreach (var operation in operations)
            {
                try
                {
                    if (Directory.Exists(operation.Source))
                    {
                        CopyDirectory(operation.Source, operation.Destination);
                    }
                    else if (File.Exists(operation.Source))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(operation.Destination));
                        File.Copy(operation.Source, operation.Destination, false);
                    }
                    else
                    {
                        throw new FileNotFoundException("Nothing to copy.", operation.Source);
                    }
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    _anyAborted = true;
                    return;
                }
            }
        }

        /// <summary>true when an operation did not complete.</summary>
        public bool GetAnyOperationsAborted()
        {
            return _anyAborted;
        }

        private static void CopyDirectory(string source, string destination)
        {
            Directory.CreateDirectory(destination);

            foreach (var file in Directory.GetFiles(source))
            {
                File.Copy(file, Path.Combine(destination, Path.GetFileName(file)), false);
            }

            foreach (var directory in Directory.GetDirectories(source))
            {
                CopyDirectory(directory, Path.Combine(destination, Path.GetFileName(directory)));
            }
        }

        private sealed class CopyOperation
        {
            public CopyOperation(string source, string destination)
            {
                Source = source;
                Destination = destination;
            }

            public string Source { get; }

            public string Destination { get; }
        }
    }
}
