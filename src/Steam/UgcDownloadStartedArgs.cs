/*
 * Signals that the download of the item with this published id has started; the id is read-only.
 */
using System;

namespace Launcher.Steam
{
    public class UgcDownloadStartedArgs : EventArgs
    {
        public ulong PublishedId { get; private set; }

        public UgcDownloadStartedArgs(ulong publishedId)
        {
            PublishedId = publishedId;
        }

        public override string ToString()
        {
            return Dumper.DumpObject(this);
        }
    }
}
