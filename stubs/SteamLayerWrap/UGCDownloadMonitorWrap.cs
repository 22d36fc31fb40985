// Stand-in for the maker's SteamLayerWrap assembly, which wraps the Steam client (a host program
// that is not rebuilt here). UGCDownloadMonitorWrap reports workshop item states and downloads from
// the state folder: an item is installed when items/<id>/ exists and it is subscribed (or was
// downloaded in this session); a download of a present item completes on the next tick.
namespace SteamLayerWrap
{
    using System;
    using System.Collections.Generic;

    public class UGCDownloadMonitorWrap
    {
        private readonly StandInState _state;
        private readonly CallbackPump _pump;
        private readonly object _lock = new object();
        private readonly HashSet<ulong> _queued = new HashSet<ulong>();
        private readonly HashSet<ulong> _downloaded = new HashSet<ulong>();

        internal UGCDownloadMonitorWrap(StandInState state, CallbackPump pump)
        {
            _state = state;
            _pump = pump;
        }

        public event EventHandler<UGCMonitorItemArgs> DownloadStarted;

        public event EventHandler<UGCMonitorProgressArgs> DownloadProgressChanged;

        public event EventHandler<UGCMonitorItemArgs> DownloadItemComplete;

        public event EventHandler<UGCMonitorCompleteArgs> DownloadComplete;

        public event EventHandler<UGCMonitorFailedArgs> DownloadFailed;

        public event EventHandler<UGCMonitorStateArgs> ItemStatusChanged;

        public UGCItemStateWrap GetItemState(ulong publishedId)
        {
            return GetItemStateDirect(publishedId);
        }

        public UGCItemStateWrap GetItemStateDirect(ulong publishedId)
        {
            bool queued;
            lock (_lock)
            {
                queued = _queued.Contains(publishedId);
            }
            ItemMetadata meta = _state.ReadMetadata(publishedId);
            return new UGCItemStateWrap
            {
                PublishedId = publishedId,
                IsInstalled = !queued && IsInstalled(publishedId),
                IsQueued = queued,
                IsDownloading = false,
                IsUpdateNeeded = false,
                IsLegacyItem = meta != null && meta.Legacy
            };
        }

        /// <summary>The install folder items/&lt;id&gt;; throws when the item is not installed.</summary>
        public UGCInstallInfoWrap GetItemInstallInfo(ulong publishedId)
        {
            if (!IsInstalled(publishedId))
            {
                throw new InvalidOperationException(
                    "Workshop item " + publishedId + " is not installed in the Steam stand-in state.");
            }
            return new UGCInstallInfoWrap { InstallPath = _state.GetItemFolder(publishedId) };
        }

        /// <summary>Total is the size of the item's files; Done equals it once installed.</summary>
        public DownloadProgressWrap GetDownloadInfo(ulong publishedId)
        {
            ulong total = _state.GetItemSize(publishedId);
            bool installed = GetItemStateDirect(publishedId).IsInstalled;
            return new DownloadProgressWrap(installed ? total : 0, total, installed);
        }

        /// <summary>Queues a download of a present item (true); false when the item is not present.</summary>
        public bool RequestItemDownload(ulong publishedId, bool highPriority)
        {
            if (!_state.IsPresent(publishedId))
            {
                return false;
            }
            QueueDownload(publishedId);
            return true;
        }

        internal void QueueDownload(ulong publishedId)
        {
            lock (_lock)
            {
                if (!_queued.Add(publishedId))
                {
                    return;
                }
            }
            _pump.Post(Key(publishedId), () => CompleteDownload(publishedId));
        }

        internal void ForgetDownload(ulong publishedId)
        {
            _pump.Remove(Key(publishedId));
            lock (_lock)
            {
                _queued.Remove(publishedId);
                _downloaded.Remove(publishedId);
            }
        }

        internal void RaiseStatusChanged(ulong publishedId, UGCItemStateWrap oldState)
        {
            ItemStatusChanged?.Invoke(this,
                new UGCMonitorStateArgs(publishedId, oldState, GetItemStateDirect(publishedId)));
        }

        private bool IsInstalled(ulong publishedId)
        {
            if (!_state.IsPresent(publishedId))
            {
                return false;
            }
            lock (_lock)
            {
                if (_downloaded.Contains(publishedId))
                {
                    return true;
                }
            }
            return _state.IsSubscribed(publishedId);
        }

        private void CompleteDownload(ulong publishedId)
        {
            UGCItemStateWrap oldState = GetItemStateDirect(publishedId);
            lock (_lock)
            {
                _queued.Remove(publishedId);
            }
            if (!_state.IsPresent(publishedId))
            {
                DownloadFailed?.Invoke(this, new UGCMonitorFailedArgs(publishedId, 1,
                    "Workshop item " + publishedId + " is not present in the Steam stand-in state.", 0));
                RaiseStatusChanged(publishedId, oldState);
                return;
            }
            lock (_lock)
            {
                _downloaded.Add(publishedId);
            }
            ulong size = _state.GetItemSize(publishedId);
            DownloadStarted?.Invoke(this, new UGCMonitorItemArgs(publishedId));
            DownloadProgressChanged?.Invoke(this,
                new UGCMonitorProgressArgs(publishedId, new DownloadProgressWrap(size, size, true)));
            RaiseStatusChanged(publishedId, oldState);
            DownloadItemComplete?.Invoke(this, new UGCMonitorItemArgs(publishedId));
            DownloadComplete?.Invoke(this,
                new UGCMonitorCompleteArgs(publishedId, _state.GetItemFolder(publishedId)));
        }

        private static object Key(ulong publishedId)
        {
            return Tuple.Create("ugc", publishedId);
        }
    }
}
