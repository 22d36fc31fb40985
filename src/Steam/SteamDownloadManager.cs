/*
 * Runs Steam workshop downloads through two queues. The primary queue starts one item at a time
 * and only while spinning. Each background item starts its download as soon as it is enqueued.
 * Completion, progress and failure arrive as mediator messages, and the handlers find the matching
 * queue item by file handle, checking the background queue first. Most listener events are raised
 * through the UI context. CurrentDownloadItemChanged is the exception: it fires on whatever thread
 * advances the queue.
 */
namespace Launcher.Steam
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    using log4net;

    using SharedResources;

    using Utils;
    using Utils.IO;
    using Utils.Messaging;
    using Utils.Threading;

    using Launcher.Steam.Messages;

    using SteamLayerWrap;

    internal class SteamDownloadManager : ObservableObject, ISteamDownloadManager
    {
        /// <summary>
        /// Raised through InvokeAsync, so it may run after FinishItemDownload has returned. By then
        /// the item is already out of the background queue.
        /// </summary>
        public event EventHandler<SteamDownloadCompleteEventArgs> BackgroundDownloadCompleted;

        /// <summary>
        /// Raised directly on the thread that runs DownloadNextItem, before the facade is told to
        /// start the download.
        /// </summary>
        public event EventHandler<DownloadQueueItemEventArgs> CurrentDownloadItemChanged;

        /// <summary>
        /// Raised only for primary-queue items, synchronously on the UI context, after the item is
        /// removed from the queue.
        /// </summary>
        public event EventHandler<DownloadQueueItemEventArgs> DownloadCancelled;

        /// <summary>
        /// Raised synchronously on the UI context while the finished item is still in the primary
        /// queue with status Downloaded.
        /// </summary>
        public event EventHandler<SteamDownloadCompleteEventArgs> DownloadCompleted;

        public IReadOnlyDownloadQueue DownloadQueue
        {
            get { return this._primaryDownloadQueue; }
        }

        public IDictionary<ulong, DownloadQueueItem> UgcItems
        {
            get { return this._ugcItems; }
        }
        
        public IReadOnlyDownloadQueue BackgroundDownloadQueue
        {
            get { return this._backgroundDownloadQueue; }
        }

        /// <summary>
        /// Set once in the constructor. Reset later calls CurrentStatus.Reset on the UI context
        /// when the primary queue runs dry.
        /// </summary>
        public ISteamDownloadManagerStatus CurrentStatus
        {
            get
            {
                return this.GetValue(this._viewDownloadNotifyingProperty);
            }
            private set
            {
                this.SetValue(this._viewDownloadNotifyingProperty, value, true);
            }
        }

        /// <summary>
        /// Gates the primary queue only. Background enqueues start their downloads whatever this
        /// flag holds.
        /// </summary>
        public bool IsSpinning { get; private set; }

        public Launcher.Extensions.SteamExtensionStorage ExtensionStorage { get; set; }

        private readonly DownloadQueueList _backgroundDownloadQueue = new DownloadQueueList();

        private readonly DownloadQueueList _primaryDownloadQueue = new DownloadQueueList();

        private readonly NotifyingProperty<ISteamDownloadManagerStatus> _viewDownloadNotifyingProperty =
            N.Create<ISteamDownloadManagerStatus>("CurrentStatus", null);

        private readonly IDictionary<ulong, DownloadQueueItem> _ugcItems = new ConcurrentDictionary<ulong, DownloadQueueItem>();

        private readonly ILauncherSteamFacade _steamFacade;

        private readonly IContext _uiContext;

        private readonly IFileSystem _fileSystem;

        private readonly IMediator _mediator;

        /// <summary>
        /// CurrentStatus is created before the message handlers are registered. A handler that
        /// reaches Reset would otherwise dereference a null status.
        /// </summary>
        public SteamDownloadManager([NotNull] ILauncherSteamFacade steamFacade, [NotNull] IContext uiContext, IFileSystem fileSystem, IMediator mediator)
        {
            if (steamFacade == null)
            {
                throw new System.ArgumentNullException("steamFacade");
            }
            if (uiContext == null)
            {
                throw new ArgumentNullException("uiContext");
            }
            if (fileSystem == null)
            {
                throw new ArgumentNullException("fileSystem");
            }
            this._steamFacade = steamFacade;
            this._uiContext = uiContext;
            this._fileSystem = fileSystem;
            this._mediator = mediator;
            this.CurrentStatus = new SteamDownloadManagerStatus(this, this._steamFacade, this._mediator);
            this._mediator.Register<FileDownloaderCopyCompleteMessage>(this, SteamFacadeOnCopyComplete);
            this._mediator.Register<FileDownloaderDownloadProgressChangedMessage>(this, SteamFacadeOnDownloadProgressChanged);
            this._mediator.Register<FileDownloaderDownloadFailedMessage>(this, SteamFacadeOnDownloadFailed);
            this._mediator.Register<FileDownloaderCopyFailedMessage>(this, SteamFacadeOnCopyFail);
        }

        /// <summary>
        /// Sets the flag before trying to start the next item. If the queue is empty, this goes
        /// straight to Reset.
        /// </summary>
        public void Spin()
        {
            this.IsSpinning = true;
            DownloadNextItem();
        }

        /// <summary>
        /// Stops new primary downloads but does not cancel the running one. Its completion still
        /// calls DownloadNextItem, which then returns early.
        /// </summary>
        public void Hold()
        {
            IsSpinning = false;
        }

        /// <summary>
        /// The cancel runs on the thread pool, so this handler returns without waiting.
        /// CancelDownload then removes the item and advances the primary queue.
        /// </summary>
        private void SteamFacadeOnDownloadFailed(FileDownloaderDownloadFailedMessage m)
        {
            var e = m.Args;
            Logger.WarnFormat("File download failed: FileName={0}, FileHandle={1}, PublishedId={2}, FileSize={3}", e.Filename, e.FileHandle, e.PublishedId, e.FileSize);

            Task.Run(() => CancelDownload(e.FileHandle));
        }

        private void SteamFacadeOnCopyFail(FileDownloaderCopyFailedMessage m)
        {
        }

        /// <summary>
        /// The exception is logged and rethrown, so it still reaches whoever sent the message.
        /// </summary>
        private void SteamFacadeOnDownloadProgressChanged(FileDownloaderDownloadProgressChangedMessage m)
        {
            var e = m.Args;
            try
            {
                UpdateDownloadInfo(e);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// A finished copy, not a finished download, is what ends an item. The destination given
        /// here is what gets recorded or deleted.
        /// </summary>
        private void SteamFacadeOnCopyComplete(FileDownloaderCopyCompleteMessage m)
        {
            var e = m.Args;
            try
            {
                FinishItemDownload(e.FileHandle, e.Destination);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }
        }
        
        /// <summary>
        /// Looks in the background queue first and then the primary queue. A file whose handle is
        /// in neither queue is deleted. If an item's status is Cancelled, its copied file is
        /// deleted instead of kept.
        /// </summary>
        private void FinishItemDownload(ulong fileHandle, string destination)
        {
            Logger.InfoFormat("Finishing download (handle = {0}, destination = {1})", fileHandle, destination);
            {
                DownloadQueueItem item = this._backgroundDownloadQueue.FirstOrDefault(di => di != null && di.SteamFileIdentity.FileHandle == fileHandle);

                if (item != null)
                {
                    if (item.Status == DownloadItemStatus.Cancelled)
                    {
                        Logger.InfoFormat("Finishing download of cancelled item, deleting (handle = {0}, destination = {1})", fileHandle, destination);
                        _fileSystem.DeleteFileSystemObject(destination, null);
                    }
                    else
                    {
                        item.Status = DownloadItemStatus.Downloaded;
                    }
                    // Background items leave their queue as soon as they finish. No
                    // DownloadNextItem call follows, because the primary queue does not wait on
                    // them.
                    this._backgroundDownloadQueue.Remove(item);
                    this._uiContext.InvokeAsync(
                        () =>
                        {
                            item.DownloadedFileSystemObject = destination;
                            if (this.BackgroundDownloadCompleted != null)
                            {
                                this.BackgroundDownloadCompleted(this, new SteamDownloadCompleteEventArgs(item));
                            }
                        });
                    return;
                }

                // A primary item is not removed here. It stays in the queue marked Downloaded
                // until Reset clears the queue, which happens once GetNext returns no item.
                item = this.DownloadQueue.FirstOrDefault(di => di != null && di.SteamFileIdentity.FileHandle == fileHandle);

                if (item != null)
                {
                    if (item.Status == DownloadItemStatus.Cancelled)
                    {
                        _fileSystem.DeleteFileSystemObject(destination, null);
                    }
                    else
                    {
                        item.Status = DownloadItemStatus.Downloaded;
                        item.DownloadedFileSystemObject = destination;
                    }

                    // Invoke blocks until listeners have handled completion, so the next download
                    // starts only afterwards.
                    this._uiContext.Invoke(
                        () =>
                        {
                            if (this.DownloadCompleted != null)
                            {
                                this.DownloadCompleted(this, new SteamDownloadCompleteEventArgs(item));
                            }
                        });
                    DownloadNextItem();
                    return;
                }
            }
            // A copy whose handle matches no queued item is deleted. The primary queue still
            // advances, in case it was stalled.
            Logger.InfoFormat("Finishing download of unknown file, deleting (handle = {0}, destination = {1})", fileHandle, destination);
            _fileSystem.DeleteFileSystemObject(destination, null);
            DownloadNextItem();
        }
        
        /// <summary>
        /// Tells the facade to cancel before removing the item from its queue. A background match
        /// also advances the primary queue and returns at once. An unknown handle is only logged
        /// and still reaches DownloadNextItem. Exceptions are logged and rethrown.
        /// </summary>
        public void CancelDownload(ulong fileHandle)
        {
            Logger.InfoFormat("Cancelling download (handle = {0})", fileHandle);

            try
            {
                {
                    DownloadQueueItem item = this._backgroundDownloadQueue.FirstOrDefault(d => d.SteamFileIdentity.FileHandle == fileHandle);
                    if (item != null)
                    {
                        item.Status = DownloadItemStatus.Cancelled;
                        Logger.InfoFormat("Cancelling background download (handle = {0})", fileHandle);
                        _steamFacade.CancelDownload(item.SteamFileIdentity.FileHandle);
                        this._backgroundDownloadQueue.Remove(item);
                        DownloadNextItem();
                        return;
                    }

                    item = this.DownloadQueue.FirstOrDefault(d => d.SteamFileIdentity.FileHandle == fileHandle);
                    if (item == null)
                    {
                        Logger.WarnFormat("No download to cancel (handle = {0})", fileHandle);
                    }
                    else
                    {
                        item.Status = DownloadItemStatus.Cancelled;
                        _steamFacade.CancelDownload(fileHandle);
                        this._primaryDownloadQueue.Remove(item);
                        this._uiContext.Invoke(
                            () =>
                            {
                                if (this.DownloadCancelled != null)
                                {
                                    this.DownloadCancelled(this, new DownloadQueueItemEventArgs(item));
                                }
                            });
                    }
                }
                DownloadNextItem();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Does the same per-item steps as CancelDownload but never advances the queue.
        /// CancelAllDownload relies on this to cancel several items and then start the next one
        /// once.
        /// </summary>
        private void CancelDownloadCore(ulong fileHandle)
        {
            try
            {
                {
                    DownloadQueueItem item = this._backgroundDownloadQueue.FirstOrDefault(d => d.SteamFileIdentity.FileHandle == fileHandle);
                    if (item != null)
                    {
                        item.Status = DownloadItemStatus.Cancelled;
                        Logger.InfoFormat("Cancelling background download (handle = {0})", fileHandle);
                        _steamFacade.CancelDownload(item.SteamFileIdentity.FileHandle);
                        this._backgroundDownloadQueue.Remove(item);
                        return;
                    }

                    item = this.DownloadQueue.FirstOrDefault(d => d.SteamFileIdentity.FileHandle == fileHandle);
                    if (item == null)
                    {
                        Logger.WarnFormat("No download to cancel (handle = {0})", fileHandle);
                    }
                    else
                    {
                        item.Status = DownloadItemStatus.Cancelled;
                        _steamFacade.CancelDownload(fileHandle);
                        this._primaryDownloadQueue.Remove(item);
                        this._uiContext.Invoke(
                            () =>
                            {
                                if (this.DownloadCancelled != null)
                                {
                                    this.DownloadCancelled(this, new DownloadQueueItemEventArgs(item));
                                }
                            });
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }
        }
        
        /// <summary>
        /// Collects the handles with ToList first, so removals done by CancelDownloadCore don't
        /// touch the sequence being walked. Only Queued and DownloadInProgress primary items are
        /// cancelled; background items and Downloaded items stay.
        /// </summary>
        public void CancelAllDownload()
        {
            foreach (ulong fileHandle in (this.DownloadQueue.Where(t => t.Status == DownloadItemStatus.DownloadInProgress || t.Status == DownloadItemStatus.Queued)
                .Select(i => i.SteamFileIdentity.FileHandle).ToList()))
                CancelDownloadCore(fileHandle);
            DownloadNextItem();
        }

        /// <summary>
        /// Both guards must pass: the manager is spinning and no primary item is downloading. Only
        /// then does the next item get status DownloadInProgress, before the event and the facade
        /// call. An empty queue leads to Reset instead.
        /// </summary>
        private void DownloadNextItem()
        {
            if (!this.IsSpinning)
                return;
            if (this.DownloadQueue.IsAnyDownloading)
                return;

            DownloadQueueItem item = this.DownloadQueue.GetNext();

            if (item != null)
            {
                item.Status = DownloadItemStatus.DownloadInProgress;
                if (this.CurrentDownloadItemChanged != null)
                {
                    this.CurrentDownloadItemChanged(this, new DownloadQueueItemEventArgs(item));
                }
                _steamFacade.StartDownloadByIdentity(item.SteamFileIdentity, item.DestinationFolderPath);
            }
            else
                Reset();
        }

        /// <summary>
        /// Clearing drops the finished Downloaded items that FinishItemDownload left in the primary
        /// queue. The status reset runs synchronously on the UI context.
        /// </summary>
        private void Reset()
        {
            this._primaryDownloadQueue.Clear();
            this._uiContext.Invoke(() => this.CurrentStatus.Reset());
        }
        
        /// <summary>
        /// Progress is recorded only for primary items. Messages for background or unknown handles
        /// are ignored. e.Done is stored as the item's byte count so far.
        /// </summary>
        private void UpdateDownloadInfo(DownloadProgressArg e)
        {
            DownloadQueueItem item = this._primaryDownloadQueue.FirstOrDefault(d => d.SteamFileIdentity.FileHandle == e.FileHandle);
            if (item == null)
            {
                return;
            }
            item.BytesDownloaded = e.Done;
        }

        /// <summary>
        /// The item is built with an empty name and zero before the duplicate check. A handle that
        /// is already Queued or DownloadInProgress in the background queue is skipped silently.
        /// Otherwise the item is added and its download starts at once.
        /// </summary>
        public void EnqueueItemForBackgroundDownload(SteamFileIdentity steamFileIdentity, string destinationFolderPath)
        {
            if (steamFileIdentity == null)
            {
                throw new ArgumentNullException("steamFileIdentity");
            }

            var item = new DownloadQueueItem(steamFileIdentity, "", 0u, destinationFolderPath);

            if (this._backgroundDownloadQueue.Any(
                t =>
                    t.SteamFileIdentity.FileHandle == steamFileIdentity.FileHandle
                    && (t.Status == DownloadItemStatus.DownloadInProgress || t.Status == DownloadItemStatus.Queued)))
                return;

            Logger.InfoFormat("Enqueued for bakground download (handle = {0}, publishedId = {1}, path = {2})", steamFileIdentity.FileHandle, steamFileIdentity.PublishedId, destinationFolderPath);
            this._backgroundDownloadQueue.Add(item);
            item.Status = DownloadItemStatus.Queued;
            _steamFacade.StartDownloadByIdentity(steamFileIdentity, destinationFolderPath);
        }
        
        /// <summary>
        /// A zero BytesTotal marks the item Invalid and throws before anything is queued. Only the
        /// first background item with the same handle is checked. If that item's status is neither
        /// Queued nor DownloadInProgress, the new item is added anyway.
        /// </summary>
        public void EnqueueItemForBackgroundDownload(DownloadQueueItem item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            if (item.BytesTotal == 0)
            {
                item.Status = DownloadItemStatus.Invalid;
                throw new InvalidOperationException("Steam download manager can't download file with zero length.");
            }

            DownloadQueueItem existingItem = this._backgroundDownloadQueue.FirstOrDefault(t => t.SteamFileIdentity.FileHandle == item.SteamFileIdentity.FileHandle);
            if (existingItem != null)
            {
                if (existingItem.Status == DownloadItemStatus.Queued || existingItem.Status == DownloadItemStatus.DownloadInProgress)
                {
                    return;
                }
            }
            this._backgroundDownloadQueue.Add(item);
            item.Status = DownloadItemStatus.Queued;
            _steamFacade.StartDownloadByIdentity(item.SteamFileIdentity, item.DestinationFolderPath);
        }


        /// <summary>
        /// Looks only at the primary queue. A handle that is only queued for background download
        /// returns false.
        /// </summary>
        public bool IsQueued(ulong fileHandle)
        {
            return this.DownloadQueue.Contains(fileHandle);
        }

        private static readonly ILog Logger = LogManager.GetLogger(typeof(SteamDownloadManager));
    }
}
