// Stand-in for the maker's SteamLayerWrap assembly, which wraps the Steam client (a host program
// that is not rebuilt here). FileDownloaderWrap "downloads" a legacy item's file by copying it from
// the item's folder items/<id>/ in the stand-in's state folder to the path asked for, on the next tick.
namespace SteamLayerWrap
{
    using System;
    using System.IO;
    using System.Linq;

    public class FileDownloaderWrap
    {
        private readonly StandInState _state;
        private readonly CallbackPump _pump;

        internal FileDownloaderWrap(StandInState state, CallbackPump pump)
        {
            _state = state;
            _pump = pump;
        }

        public event EventHandler<DownloadProgressArg> DownloadProgressChanged;

        public event EventHandler<FileDownloadArg> DownloadFailed;

        public event EventHandler<FileDownloadAndCopyArg> CopyComplete;

        public event EventHandler<FileDownloadAndCopyArg> CopyFailed;

        /// <summary>
        /// On the next tick: the item's file (the metadata "filename", else the first file of
        /// items/&lt;id&gt;/ by name) is copied to path (into it when path is a folder), raising
        /// DownloadProgressChanged then CopyComplete. DownloadFailed when the item or file is
        /// missing; CopyFailed when the copy throws.
        /// </summary>
        public void StartDownload(ulong fileHandle, ulong publishedId, string path)
        {
            _pump.Post(Key(fileHandle), () => Download(fileHandle, publishedId, path));
        }

        /// <summary>Drops a download that has not run yet.</summary>
        public void CancelDownload(ulong fileHandle)
        {
            _pump.Remove(Key(fileHandle));
        }

        private void Download(ulong fileHandle, ulong publishedId, string path)
        {
            string source = FindFile(publishedId);
            if (source == null)
            {
                DownloadFailed?.Invoke(this, new FileDownloadArg(fileHandle, publishedId, string.Empty, 0));
                return;
            }
            ulong size = (ulong) new FileInfo(source).Length;
            DownloadProgressChanged?.Invoke(this, new DownloadProgressArg(fileHandle, (int) Math.Min(size, (ulong) int.MaxValue)));
            string destination = path;
            try
            {
                if (Directory.Exists(path))
                {
                    destination = Path.Combine(path, Path.GetFileName(source));
                }
                string folder = Path.GetDirectoryName(Path.GetFullPath(destination));
                if (!string.IsNullOrEmpty(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                File.Copy(source, destination, true);
            }
            catch (Exception)
            {
                CopyFailed?.Invoke(this, new FileDownloadAndCopyArg(fileHandle, destination));
                return;
            }
            CopyComplete?.Invoke(this, new FileDownloadAndCopyArg(fileHandle, destination));
        }

        private string FindFile(ulong publishedId)
        {
            if (!_state.IsPresent(publishedId))
            {
                return null;
            }
            string folder = _state.GetItemFolder(publishedId);
            ItemMetadata meta = _state.ReadMetadata(publishedId);
            if (meta != null && !string.IsNullOrEmpty(meta.Filename))
            {
                string named = Path.Combine(folder, meta.Filename);
                return File.Exists(named) ? named : null;
            }
            return Directory.GetFiles(folder).OrderBy(t => t, StringComparer.OrdinalIgnoreCase).FirstOrDefault();
        }

        private static object Key(ulong fileHandle)
        {
            return Tuple.Create("file", fileHandle);
        }
    }

    public class DownloadProgressArg : EventArgs
    {
        public DownloadProgressArg(ulong fileHandle, int done)
        {
            FileHandle = fileHandle;
            Done = done;
        }

        public ulong FileHandle { get; private set; }

        /// <summary>Bytes downloaded (int: the launcher stores it in an int).</summary>
        public int Done { get; private set; }
    }

    public class FileDownloadArg : EventArgs
    {
        public FileDownloadArg(ulong fileHandle, ulong publishedId, string filename, ulong fileSize)
        {
            FileHandle = fileHandle;
            PublishedId = publishedId;
            Filename = filename;
            FileSize = fileSize;
        }

        public ulong FileHandle { get; private set; }

        public ulong PublishedId { get; private set; }

        public string Filename { get; private set; }

        public ulong FileSize { get; private set; }
    }

    public class FileDownloadAndCopyArg : EventArgs
    {
        public FileDownloadAndCopyArg(ulong fileHandle, string destination)
        {
            FileHandle = fileHandle;
            Destination = destination;
        }

        public ulong FileHandle { get; private set; }

        public string Destination { get; private set; }
    }
}
