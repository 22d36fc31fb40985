// Stand-in for the maker's SteamLayerWrap assembly, which wraps the Steam client (a host program
// that is not rebuilt here). UGCDetailClientWrap answers item-detail requests on the next tick with
// the details of the requested items that are present in the stand-in's state folder.
namespace SteamLayerWrap
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;

    public class UGCDetailClientWrap
    {
        private readonly StandInState _state;
        private readonly CallbackPump _pump;
        private readonly uint _appId;
        private long _lastRequestId;

        internal UGCDetailClientWrap(StandInState state, CallbackPump pump, uint appId)
        {
            _state = state;
            _pump = pump;
            _appId = appId;
        }

        public event EventHandler<UGCDetailsArgs> DetailsReceived;

        /// <summary>Not raised by the stand-in: absent items are left out of the answer instead.</summary>
        public event EventHandler<QueryFailedEventArgs> DetailsFailed
        {
            add { }
            remove { }
        }

        /// <summary>
        /// Returns the request's id at once; DetailsReceived carries the same id and the details of
        /// the present items, in the order asked. The flags are accepted and every field is filled.
        /// </summary>
        public RequestIdentityWrap RequestUGCDetails(List<ulong> publishedIds, bool description,
            bool metadata, bool keyValueTags, bool children)
        {
            var requestId = new RequestIdentityWrap(Interlocked.Increment(ref _lastRequestId));
            List<ulong> ids = publishedIds != null ? publishedIds.ToList() : new List<ulong>();
            _pump.Post(this, () =>
            {
                List<SteamFileInfoWrap> list = ids.Distinct()
                    .Where(_state.IsPresent)
                    .Select(t => _state.BuildFileInfo(t, _appId))
                    .ToList();
                DetailsReceived?.Invoke(this, new UGCDetailsArgs(requestId, list));
            });
            return requestId;
        }
    }

    /// <summary>Identifies one detail request; equal ids compare equal.</summary>
    public class RequestIdentityWrap : IEquatable<RequestIdentityWrap>
    {
        public RequestIdentityWrap(long id)
        {
            Id = id;
        }

        public long Id { get; private set; }

        public bool Equals(RequestIdentityWrap other)
        {
            return other != null && other.Id == Id;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as RequestIdentityWrap);
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        public override string ToString()
        {
            return "request " + Id;
        }
    }

    public class UGCDetailsArgs : EventArgs
    {
        public UGCDetailsArgs(RequestIdentityWrap requestId, List<SteamFileInfoWrap> list)
        {
            RequestId = requestId;
            List = list;
        }

        public RequestIdentityWrap RequestId { get; private set; }

        public List<SteamFileInfoWrap> List { get; private set; }
    }

    public class QueryFailedEventArgs : EventArgs
    {
        public QueryFailedEventArgs(RequestIdentityWrap requestId)
        {
            RequestId = requestId;
        }

        public RequestIdentityWrap RequestId { get; private set; }
    }
}
