/*
 * Signals that the item with this published id finished downloading; ToString renders it through
 * Dumper.DumpObject.
 */
using System;

namespace Launcher.Steam
{
    public class UgcItemDownloadCompleteEventArgs : EventArgs
    {
        public ulong PublishedId { get; private set; }

        public UgcItemDownloadCompleteEventArgs(ulong publishedId)
        {
            PublishedId = publishedId;
        }

        public override string ToString()
        {
            return Dumper.DumpObject(this);
        }
    }
}
