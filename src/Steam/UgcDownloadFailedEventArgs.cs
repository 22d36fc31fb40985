/*
 * Describes a failed download of a known item. The required id, launcher error code, message and
 * Steam error code are fixed at construction, and ToString renders them through Dumper.DumpObject.
 */
using System;

namespace Launcher.Steam
{
    public class UgcDownloadFailedEventArgs : EventArgs
    {
        public ulong PublishedId { get; private set; }
        public int ErrorCode { get; private set; }
        public string ErrorMessage { get; private set; }
        public int SteamErrorCode { get; private set; }

        public UgcDownloadFailedEventArgs(ulong publishedId, int errorCode, string errorMessage, int steamErrorCode)
        {
            PublishedId = publishedId;
            ErrorCode = errorCode;
            ErrorMessage = errorMessage;
            SteamErrorCode = steamErrorCode;
        }

        public override string ToString()
        {
            return Dumper.DumpObject(this);
        }
    }
}
