/*
 * Tracks overall download progress for a SteamDownloadManager and exposes it as change-notifying
 * properties for binding. It listens to the manager's current-item, completed and cancelled events
 * and to mediator file-download progress messages. Each of these recomputes the totals from
 * scratch using the manager's DownloadQueue and UgcItems, which are the shared state it reads.
 * When a completion leaves the queue empty, the displayed counters are cleared.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using Launcher.Steam.Messages;
using log4net;
using SharedResources;
using SteamLayerWrap;
using Utils;
using Utils.Messaging;

namespace Launcher.Steam
{
    [DebuggerDisplay("SteamDownloadManagerStatus: {Name}, IsDownloading={IsDownloading}, DownloadProgress={DownloadProgress}")]
    class SteamDownloadManagerStatus : ObservableObject, ISteamDownloadManagerStatus
    {
        private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();
        private readonly SteamDownloadManager _manager;
        private readonly ILauncherSteamFacade _facade;
        private readonly IMediator _mediator;

        /// <summary>
        /// Throws for a null manager or facade. A null mediator fails at the first Register call
        /// instead. Subscriptions are made here, so the instance reacts to events as soon as it is
        /// constructed.
        /// </summary>
        public  SteamDownloadManagerStatus([NotNull]SteamDownloadManager manager, [NotNull]ILauncherSteamFacade facade, [NotNull]IMediator mediator)
        {
            if (manager == null)
            {
                throw new ArgumentNullException("manager");
            }
            if (facade == null)
            {
                throw new ArgumentNullException("facade");
            }
            _manager = manager;
            _facade = facade;
            _mediator = mediator;

            _manager.CurrentDownloadItemChanged += ManagerOnCurrentDownloadItemChanged;
            _manager.DownloadCompleted += ManagerOnDownloadCompleted;
            _manager.DownloadCancelled += ManagerOnDownloadCancelled;

            _mediator.Register<UgcDownloadStartedMessage>(this, OnUgcDownloadStarted);
            _mediator.Register<UgcDownloadCompleteMessage>(this, OnDownloadComplete);
            _mediator.Register<UgcDownloadProgressChangedMessage>(this, OnUgcDownloadProgressChanged);
            _mediator.Register<FileDownloaderDownloadProgressChangedMessage>(this, FacadeOnDownloadProgressChanged);
        }

        private void OnDownloadComplete(UgcDownloadCompleteMessage m)
        {
            var e = m.Args;
        }

        private void OnUgcDownloadProgressChanged(UgcDownloadProgressChangedMessage m)
        {
            var e = m.Args;
        }

        private void OnUgcDownloadStarted(UgcDownloadStartedMessage m)
        {
            var e = m.Args;
        }

        /// <summary>
        /// Marks the item cancelled before recomputing, so UpdateProgress counts its partial bytes
        /// rather than its full size.
        /// </summary>
        private void ManagerOnDownloadCancelled(object sender, DownloadQueueItemEventArgs downloadQueueItemEventArgs)
        {
            downloadQueueItemEventArgs.Item.Status = DownloadItemStatus.Cancelled;
            DecreaseDownload((ulong) downloadQueueItemEventArgs.Item.BytesDownloaded, downloadQueueItemEventArgs.Item.BytesTotal);
        }

        /// <summary>
        /// Totals are recomputed first. The counters are cleared only once the queue is empty, so
        /// after the last item finishes the view shows zero rather than a full bar.
        /// </summary>
        private void ManagerOnDownloadCompleted(object sender, SteamDownloadCompleteEventArgs e)
        {
            UpdateProgress();
            if (_manager.DownloadQueue.Count == 0)
            {
                Reset();
            }
        }

        /// <summary>
        /// Position is 1-based: the first queued item shows as 1. An item not found in the queue
        /// shows as 0, because IndexOf returns -1. A null item is ignored.
        /// </summary>
        private void ManagerOnCurrentDownloadItemChanged(object sender, DownloadQueueItemEventArgs e)
        {
            if (e.Item == null)
            {
                return;
            }
            CurrentDownloadNumber = _manager.DownloadQueue.ToList().IndexOf(e.Item) + 1;
            CurrentItemName = e.Item.DisplayName;
            UpdateProgress();
        }

        private void ManagerOnDownloadItemQueued(object sender, EventArgs eventArgs)
        {
            UpdateProgress();

        }

        /// <summary>
        /// Matches the message to a queue entry by file handle and ignores files that are not
        /// queued. e.Done becomes that entry's byte count before the totals are recomputed.
        /// </summary>
        private void FacadeOnDownloadProgressChanged(FileDownloaderDownloadProgressChangedMessage m)
        {
            var e = m.Args;
            var dQueueItem = _manager.DownloadQueue.FirstOrDefault(d => d.SteamFileIdentity.FileHandle == e.FileHandle);
            if (dQueueItem == null)
            {
                return;
            }
            dQueueItem.BytesDownloaded = e.Done;
            UpdateProgress();
        }

        /// <summary>
        /// Each backing store is read and written only through GetValue and SetValue in the
        /// properties below.
        /// </summary>
        private readonly NotifyingProperty<int> CurrentDownloadNumberProperty = N.Create("CurrentDownloadNumber", 0);
        private readonly NotifyingProperty<double> DownloadProgressProperty = N.Create("DownloadProgress", 0d);
        private readonly NotifyingProperty<ulong> TotalSizeProperty = N.Create("TotalSize", 0UL);
        private readonly NotifyingProperty<ulong> DownloadedSizeProperty = N.Create("DownloadedSize", 0UL);
        private readonly NotifyingProperty<bool> IsDownloadingProperty = N.Create("IsDownloading", false);
        private readonly NotifyingProperty<string> CurrentItemNameProperty = N.Create<string>("CurrentItemName", null);
        private readonly NotifyingProperty<int> TotalDownloadsProperty = N.Create("TotalDownloads", 0);

        /// <summary>
        /// Setting the count also drives IsDownloading: 0 turns it off and any other value turns it
        /// on. For example, UpdateProgress with three queued items sets it to true.
        /// </summary>
        public int TotalDownloads
        {
            get { return GetValue(TotalDownloadsProperty); }
            set
            {
                SetValue(TotalDownloadsProperty, value, false);
                if (value == 0)
                {
                    IsDownloading = false;
                }
                else if (!IsDownloading)
                {
                    IsDownloading = true;
                }
           
            }
        }


        public bool IsDownloading
        {
            get { return GetValue(IsDownloadingProperty); }
            set { SetValue(IsDownloadingProperty, value); }
        }

        public int CurrentDownloadNumber
        {
            get { return GetValue(CurrentDownloadNumberProperty); }
            set { SetValue(CurrentDownloadNumberProperty, value); }
        }

        [UsedImplicitly]
        public double DownloadProgress
        {
            get { return GetValue(DownloadProgressProperty); }
            private set { SetValue(DownloadProgressProperty, value); }
        }

        public ulong TotalSize
        {
            get { return GetValue(TotalSizeProperty); }
            set { SetValue(TotalSizeProperty, value); }
        }

        public string CurrentItemName
        {
            get { return GetValue(CurrentItemNameProperty); }
            set { SetValue(CurrentItemNameProperty, value); }
        }

        public ulong DownloadedSize
        {
            get { return GetValue(DownloadedSizeProperty); }
            set { SetValue(DownloadedSizeProperty, value); }
        }

        

        /// <summary>
        /// Recomputes from scratch rather than adjusting by deltas. Entries not yet downloaded add
        /// their BytesDownloaded, and downloaded ones add their BytesTotal. For example, one
        /// finished 100-byte file plus one at 30 of 200 bytes gives 130 downloaded out of 300
        /// total, about 43.3%.
        /// </summary>
        private void UpdateProgress()
        {
            DownloadedSize = (ulong)_manager.DownloadQueue.Where(t => t.Status != DownloadItemStatus.Downloaded).Sum(t => t.BytesDownloaded) +
                              (ulong)_manager.DownloadQueue.Where(t => t.Status == DownloadItemStatus.Downloaded).Sum(t => (long)t.BytesTotal);

            // Workshop items still in progress add their partial bytes; finished ones add their
            // full size.
            DownloadedSize += _manager.UgcItems.Where(t => t.Value.Status != DownloadItemStatus.Downloaded).Select(t => t.Value.BytesDownloaded).Aggregate(0UL, (a, b) => a + (ulong)b);
            DownloadedSize += _manager.UgcItems.Where(t => t.Value.Status == DownloadItemStatus.Downloaded).Select(t => t.Value.BytesTotal).Aggregate(0UL, (a, b) => a + b);

            TotalDownloads = _manager.DownloadQueue.Count() + _manager.UgcItems.Count;
            // The Any check makes an empty queue contribute 0. Otherwise every queued BytesTotal
            // is added together, and the UgcItems sizes follow on the next line.
            TotalSize = (ulong)(_manager.DownloadQueue.Any() ? (long) _manager.DownloadQueue.Select(d => d.BytesTotal).DefaultIfEmpty().Aggregate((s1, s2) => s1 + s2) : 0L);
            TotalSize += _manager.UgcItems.Select(t => t.Value.BytesTotal).Aggregate(0UL, (a, b) => a + b);
            // With nothing queued TotalSize is 0, and 0 / 0 in double arithmetic gives NaN rather
            // than throwing. DownloadProgress then stays NaN until some size is known.
            double total = TotalSize;
            double downloaded = DownloadedSize;
            DownloadProgress = downloaded / total * 100;
        }

        /// <summary>
        /// Both arguments are ignored. Progress is recomputed from the queue, where the cancelled
        /// item already carries its new status.
        /// </summary>
        private void DecreaseDownload(ulong alreadyDownloaded, ulong totalSize)
        {
            UpdateProgress();
        }

        /// <summary>
        /// Setting TotalDownloads to 0 also switches IsDownloading off through its setter.
        /// TotalSize is not cleared here and keeps its last value until UpdateProgress runs again.
        /// </summary>
        public void Reset()
        {
            CurrentDownloadNumber = 0;
            TotalDownloads = 0;
            DownloadProgress = 0;
            DownloadedSize = 0;
            CurrentItemName = string.Empty;
        }
    }

}
