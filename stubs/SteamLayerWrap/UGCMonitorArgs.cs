// Stand-in for the maker's SteamLayerWrap assembly, which wraps the Steam client (a host program
// that is not rebuilt here). Event arguments of UGCDownloadMonitorWrap's events (the launcher reads
// them through lambdas only, so these names are the stand-in's own).
namespace SteamLayerWrap
{
    using System;

    /// <summary>DownloadStarted and DownloadItemComplete.</summary>
    public class UGCMonitorItemArgs : EventArgs
    {
        public UGCMonitorItemArgs(ulong publishedId)
        {
            PublishedId = publishedId;
        }

        public ulong PublishedId { get; private set; }
    }

    /// <summary>DownloadComplete: Destination is the item's install folder.</summary>
    public class UGCMonitorCompleteArgs : EventArgs
    {
        public UGCMonitorCompleteArgs(ulong publishedId, string destination)
        {
            PublishedId = publishedId;
            Destination = destination;
        }

        public ulong PublishedId { get; private set; }

        public string Destination { get; private set; }
    }

    public class UGCMonitorFailedArgs : EventArgs
    {
        public UGCMonitorFailedArgs(ulong publishedId, int errorCode, string errorMessage, int steamErrorCode)
        {
            PublishedId = publishedId;
            ErrorCode = errorCode;
            ErrorMessage = errorMessage;
            SteamErrorCode = steamErrorCode;
        }

        public ulong PublishedId { get; private set; }

        public int ErrorCode { get; private set; }

        public string ErrorMessage { get; private set; }

        public int SteamErrorCode { get; private set; }
    }

    public class UGCMonitorProgressArgs : EventArgs
    {
        public UGCMonitorProgressArgs(ulong publishedId, DownloadProgressWrap downloadProgress)
        {
            PublishedId = publishedId;
            DownloadProgress = downloadProgress;
        }

        public ulong PublishedId { get; private set; }

        public DownloadProgressWrap DownloadProgress { get; private set; }
    }

    public class UGCMonitorStateArgs : EventArgs
    {
        public UGCMonitorStateArgs(ulong publishedId, UGCItemStateWrap oldState, UGCItemStateWrap newState)
        {
            PublishedId = publishedId;
            OldState = oldState;
            NewState = newState;
        }

        public ulong PublishedId { get; private set; }

        public UGCItemStateWrap OldState { get; private set; }

        public UGCItemStateWrap NewState { get; private set; }
    }
}
