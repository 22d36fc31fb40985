/*
 * Describes a failed workshop download with the launcher's error code and message plus Steam's own
 * error code. Unlike UgcDownloadFailedEventArgs, every property stays publicly settable, and
 * ToString renders it through Dumper.DumpObject.
 */
using System;

namespace Launcher.Steam
{
    /// <summary>
    /// Failure details where the published id may be absent.
    /// </summary>
    public class UgcDownloadFailedArgs : EventArgs
    {
        public ulong? PublishedId { get; set; }
        public int ErrorCode { get; set; }
        public string ErrorMessage { get; set; }
        public int SteamErrorCode { get; set; }

        public UgcDownloadFailedArgs(ulong? publishedId, int errorCode, string errorMessage, int steamErrorCode)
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
