/*
 * Reports a finished workshop download: the item's published id and destination path, both fixed
 * at construction. ToString renders it through Dumper.DumpObject.
 */
using System;

namespace Launcher.Steam
{
    public class UgcDownloadCompleteEventArgs : EventArgs
    {
        public ulong PublishedId { get; private set; }
        public string Destination { get; private set; }

        public UgcDownloadCompleteEventArgs(ulong publishedId, string destination)
        {
            Destination = destination;
            PublishedId = publishedId;
        }

        public override string ToString()
        {
            return Dumper.DumpObject(this);
        }
    }
}
