/*
 * Reports download progress for one workshop item along with its extension. Id and progress are
 * read-only, while Extension stays settable; the status tracker ignores a zero Progress.Total.
 */
using System;

using Launcher.Extensions.Models;

using SteamLayerWrap;

namespace Launcher.Steam
{
    public class UgcDownloadProgressArgs : EventArgs
    {
        public ulong PublishedId { get; private set; }
        public DownloadProgressWrap Progress { get; private set; }

        public UgcDownloadProgressArgs(ulong publishedId, DownloadProgressWrap progress, ExtensionInfo extension)
        {
            PublishedId = publishedId;
            Progress = progress;
            Extension = extension;
        }

        public ExtensionInfo Extension { get; set; }

        public override string ToString()
        {
            return Dumper.DumpObject(this);
        }
    }
}
