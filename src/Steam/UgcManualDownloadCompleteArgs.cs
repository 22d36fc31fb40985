/*
 * Signals completion of a manual download for the item with this published id, read-only after
 * construction.
 */
using System;

namespace Launcher.Steam
{
    public class UgcManualDownloadCompleteArgs : EventArgs
    {
        public ulong PublishedId { get; private set; }

        public UgcManualDownloadCompleteArgs(ulong publishedId)
        {
            PublishedId = publishedId;
        }

        public override string ToString()
        {
            return Dumper.DumpObject(this);
        }
    }
}
