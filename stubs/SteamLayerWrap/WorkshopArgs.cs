// Stand-in for the maker's SteamLayerWrap assembly, which wraps the Steam client (a host program
// that is not rebuilt here). Event arguments of SteamAPIWrap's subscription and workshop events.
namespace SteamLayerWrap
{
    using System;
    using System.Collections.Generic;

    /// <summary>Subscribed and Unsubscribed.</summary>
    public class SubscribeArgs : EventArgs
    {
        public SubscribeArgs(ulong publishedId)
        {
            PublishedId = publishedId;
        }

        public ulong PublishedId { get; private set; }
    }

    /// <summary>SubscribeFailed and UnsubscribeFailed.</summary>
    public class PublishedFailedArgs : EventArgs
    {
        public PublishedFailedArgs(ulong publishedId, int errorCode)
        {
            PublishedId = publishedId;
            ErrorCode = errorCode;
        }

        public ulong PublishedId { get; private set; }

        public int ErrorCode { get; private set; }
    }

    /// <summary>SubscribedListChanged and AddonListChanged: the subscribed items present in the state.</summary>
    public class ContentListChangedArgs : EventArgs
    {
        public ContentListChangedArgs(List<SteamFileInfoWrap> list)
        {
            List = list;
        }

        public List<SteamFileInfoWrap> List { get; private set; }
    }

    /// <summary>WorkshopIdsRecieved: one page of item ids.</summary>
    public class WorkshopIdsArgs : EventArgs
    {
        public WorkshopIdsArgs(List<ulong> ids, int resultCount, uint totalResultCount)
        {
            Ids = ids;
            ResultCount = resultCount;
            TotalResultCount = totalResultCount;
        }

        public List<ulong> Ids { get; private set; }

        /// <summary>Ids in this page.</summary>
        public int ResultCount { get; private set; }

        /// <summary>Ids matching the query in all pages.</summary>
        public uint TotalResultCount { get; private set; }
    }
}
