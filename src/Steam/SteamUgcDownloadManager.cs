/*
 * Tracks the download and install state of the UGC items behind Steam extensions and pushes
 * changes onto those extensions. SetExtensionStorage must be called first. Init then creates one
 * status per stored extension, syncs it with the UGC monitor, and registers mediator handlers for
 * progress, state change, failure and manual completion. On each state change, HandleStates
 * compares the tracked status with a fresh read from the monitor, updates the extension's flags
 * and tokens, raises install events, and then copies the fresh state in. PreloadData and SaveData
 * keep the tracked flags as JSON between sessions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Launcher.Extensions;
using Launcher.Extensions.Models;
using Launcher.Steam.Messages;
using log4net;
using SteamLayerWrap;
using Utils;
using Utils.IO;
using Utils.Messaging;
using Utils.Threading;

namespace Launcher.Steam
{
    /// <summary>
    ///     Provides steam UCG downloads status
    /// </summary>
    internal class SteamUgcDownloadManager : ISteamUgcDownloadManager, IPreloadable
    {
        #region Events

        /// <summary>
        ///     Occurs when the UGC item was downloaded.
        /// </summary>
        public event EventHandler<UgcDownloadCompleteEventArgs> UgcDownloadComplete;

        /// <summary>
        ///     Occurs when the UGC item download progress is changed.
        /// </summary>
        public event EventHandler<UgcDownloadProgressArgs> UgcDownloadProgressChanged;

        /// <summary>
        /// Fires when a new UGC item was installed.
        /// </summary>
        public event EventHandler<UgcItemInstalledEventArgs> UgcItemInstalled;

        /// <summary>
        ///     Occurs when the downloader status was changed.
        /// </summary>
        public event EventHandler Updated;

        #endregion

        #region Fields and Properties

        private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();

        /// <summary>
        /// 
        /// </summary>
        private readonly SynchronizedCollection<UgcItemStatus> _ugcItemsList =
            new SynchronizedCollection<UgcItemStatus>();

        /// <summary>
        /// 
        /// </summary>
        private readonly SynchronizedCollection<ulong> _repairList = new SynchronizedCollection<ulong>();

        private readonly Utils.IO.IFileSystem _fileSystem;


        private readonly Utils.Messaging.IMediator _mediator;


        /// <summary>
        /// Source of the UGC monitor. Every download, progress and install-info query goes through
        /// the facade.
        /// </summary>
        private readonly ILauncherSteamFacade _steamFacade;

        /// <summary>
        /// Gets or sets the reference to the extensions store.
        /// </summary>
        private SteamExtensionStorage ExtensionStorage { get; set; }

        /// <summary>
        /// Read through the facade on each access, so it reflects the facade's current monitor.
        /// ForceDownload and Repair check it for null and IsInitialized before use.
        /// </summary>
        private ISteamUgcMonitor UgcMonitor
        {
            get
            {
                return _steamFacade.UgcMonitor;
            }
        }

        /// <summary>
        /// Gets the current download status.
        /// </summary>
        public SteamUgcDownloadStatus CurrentStatus { get; private set; }

        /// <summary>
        /// Gets the list of tracked UGC items.
        /// </summary>
        public SynchronizedCollection<UgcItemStatus> UgcItemsList
        {
            get
            {
                return _ugcItemsList;
            }
        }

        #endregion

        /// <summary>
        /// All four dependencies are required. uiContext is passed only to the status object
        /// created below.
        /// </summary>
        public SteamUgcDownloadManager([NotNull] ILauncherSteamFacade steamFacade, [NotNull] IContext uiContext, [NotNull] IFileSystem fileSystem, [NotNull] IMediator mediator)
        {
            if (steamFacade == null)
                throw new ArgumentNullException("steamFacade");
            if (uiContext == null)
                throw new ArgumentNullException("uiContext");
            if (fileSystem == null)
                throw new ArgumentNullException("fileSystem");
            if (mediator == null)
                throw new ArgumentNullException("mediator");

            _steamFacade = steamFacade;
            _fileSystem = fileSystem;
            _mediator = mediator;

            // CurrentStatus receives its extension storage later, in SetExtensionStorage.
            CurrentStatus = new SteamUgcDownloadStatus(this, uiContext);
        }
        
        /// <summary>
        /// Forces a new download to start. 
        /// </summary>
        /// <param name="publishedId">The published id to redownload.</param>
        /// <param name="priority">The priority.</param>
        /// <returns>true if the download started</returns>
        public bool ForceDownload(ulong publishedId, DownloadPriority priority = DownloadPriority.Normal)
        {
            // Any exception from the monitor is logged and returned as false, the same result as a
            // missing or uninitialized monitor.
            try {
            if (_steamFacade.UgcMonitor != null && _steamFacade.UgcMonitor.IsInitialized)
            {

                return _steamFacade.UgcMonitor.RequestItemDownload(publishedId, priority);
            }
            }
            catch (Exception ex) {
                Logger.Warn(ex);
            }
            return false;
        }

        /// <summary>
        /// Ensures that the extension is will be up to date.
        /// </summary>
        /// <param name="extension">The extension.</param>
        public void Repair(ExtensionInfo extension)
        {
            if (_steamFacade.UgcMonitor == null || !_steamFacade.UgcMonitor.IsInitialized)
                return;

            // The cast expects a Steam identifier. Any other identifier type throws
            // InvalidCastException here.
            var pId = ((SteamAddonIdentifier) extension.Identifier).PublishId;

            // The id stays in _repairList until HandleStates sees the item installed. If the
            // download does not start, the id is removed at once and the monitor is queried for
            // the item.
            _repairList.Add(pId);
            if (!this.ForceDownload(pId)) {
                _repairList.Remove(pId);
                GetStatusFromMonitor(pId);
            }
        }

        #region Init methods

        /// <summary>
        ///     Initializes the downloader with the specified steam storage.
        /// </summary>
        /// <param name="extensionStorage">The steam storage.</param>
        /// <exception cref="System.ArgumentNullException">steamStorage</exception>
        public void SetExtensionStorage(SteamExtensionStorage extensionStorage)
        {
            if (extensionStorage == null)
                throw new ArgumentNullException("extensionStorage");

            Logger.Info("Steam UGC Download manager initialization 0");

            ExtensionStorage = extensionStorage;
            // CurrentStatus gets the same store, so the status object and this manager look up
            // extensions in one place.
            CurrentStatus.ExtensionStorage = extensionStorage;
        }

        /// <summary>
        ///     Initializes the downloader with the specified steam storage.
        /// </summary>
        /// <param name="extensionStorage">The steam storage.</param>
        /// <exception cref="System.ArgumentNullException">steamStorage</exception>
        public void Init(SteamExtensionStorage extensionStorage)
        {
            #region Subscribe to steam

            // Each stored extension gets a tracked status before any syncing. ToList takes a copy
            // of the store's list for the loop, and the cast throws for any extension without a
            // Steam identifier.
            foreach (var extension in extensionStorage.Extensions.ToList()) {
                    SteamAddonIdentifier i = (SteamAddonIdentifier) extension.Identifier;

                EnsureItemExists(i.PublishId);
            }
            // Saved flags are compared with live state only when the monitor is initialized.
            // Otherwise the preloaded values stand until messages arrive.
            if (UgcMonitor.IsInitialized)
            {
                foreach (var itemState in _ugcItemsList.ToList())
                {
                    try
                    {
                        // An unknown item shows up as InvalidOperationException or
                        // ArgumentOutOfRangeException and is skipped. Any other exception
                        // propagates out of Init.
                        var newState = GetStatusFromMonitor(itemState.PublishedId);
                        HandleStates(itemState, newState);
                    }
                    catch (InvalidOperationException)
                    {
                        //Okay, there's no such item
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        //No such extension, too
                    }
                }
            }

            // Register all messages
            _mediator.Register<UgcDownloadProgressChangedMessage>(this, OnUgcDownloadProgressChanged);
            // Handlers are registered only after the list has been seeded and synced, so no
            // message reaches them before that.
            _mediator.Register<UgcItemStatusChangedMessage>(this, UgcMonitorOnItemStateChanged);
            _mediator.Register<UgcDownloadFailedMessage>(this, UgcMonitorOnDownloadFailed);
            _mediator.Register<UgcDownloadItemCompleteMessage>(this, UgcManualDownloadComplete);

            Logger.DebugFormat("ItemStateChanged subscribed");

            #endregion
        }

        #endregion

        #region Public members

        /// <summary>
        /// Forces the the representation of the item state from downloader perspective.
        /// </summary>
        /// <param name="publishedId">The published id.</param>
        public void ForceRefreshItemState(ulong publishedId)
        {
            // An untracked id gets a new status that is not added to _ugcItemsList. HandleStates
            // compares against it, and its result is not kept in the list.
            var localStatus = _ugcItemsList.FirstOrDefault(t => t.PublishedId == publishedId) ??
                              new UgcItemStatus(publishedId);

            var newState = GetStatusFromMonitor(publishedId);

            HandleStates(localStatus, newState);
        }

        /// <summary>
        /// Forces the the representation of the item state from downloader perspective.
        /// </summary>
        /// <param name="publishedId">The published id.</param>
        /// <param name="overrideExtensionInfo">The overrided ExtensionInfo.</param>
        /// <exception cref="ArgumentException">Extension doesn't match the id. - overrideExtensionInfo</exception>
        public void ForceRefreshItemState(ulong publishedId, ExtensionInfo overrideExtensionInfo)
        {
            // The id check applies only when the override carries a Steam identifier. A null
            // override, or one with another identifier type, skips the check.
            var extension = overrideExtensionInfo != null ? overrideExtensionInfo.Identifier as SteamAddonIdentifier : null;
            if (extension != null && extension.PublishId != publishedId)
            {
                throw new ArgumentException("Extension doesn't match the id.", "overrideExtensionInfo");
            }

            var localStatus = _ugcItemsList.FirstOrDefault(t => t.PublishedId == publishedId) ??
                              new UgcItemStatus(publishedId);

            var newState = GetStatusFromMonitor(publishedId);

            // The override is used in place of the lookup by id in HandleStates.
            HandleStates(localStatus, newState, overrideExtensionInfo);
        }

        #endregion

        #region Handlers

        /// <summary>
        /// A manual completion is only logged here. Its effect is picked up later through the
        /// manual-download flag in HandleStates.
        /// </summary>
        private void UgcManualDownloadComplete(UgcDownloadItemCompleteMessage m)
        {
            var args = m.Args;
            Logger.InfoFormat("UGC manual download complete: pid = {0}", args.PublishedId);
        }

        #endregion

        /// <summary>
        /// Reads a live status from the monitor. Progress is read only for queued items and the
        /// install folder only for installed ones. If reading the install info fails, the error is
        /// logged and InstallDir keeps whatever UgcItemStatus.From set.
        /// </summary>
        private UgcItemStatus GetStatusFromMonitor(ulong publishedId)
        {
            var state = UgcMonitor.GetItemStateDirect(publishedId);
            var value = UgcItemStatus.From(state);
            // The sizes are reset first, so an item that is not queued reports 0 bytes downloaded
            // and an unknown total.
            value.DownloadedSize = 0;
            value.TotalSize = null;

            if (value.IsQueued)
            {
                var progress = UgcMonitor.GetDownloadProgress(publishedId);

                value.DownloadedSize = progress.Done;
                value.TotalSize = progress.Total;
            }

            if (value.IsInstalled)
            {
                try
                {
                    var installInfo = UgcMonitor.GetInstallInfo(publishedId);
                    value.InstallDir = installInfo.InstallPath;
                }
                catch (Exception ex)
                {
                    Logger.Warn(ex);
                }
            }
            Logger.DebugFormat("GetStatus {0} - {1}", publishedId, value.TotalSize);
            return value;
        }


        private void UgcMonitorOnDownloadFailed(UgcDownloadFailedMessage m)
        {
            var args = m.Args;
            Logger.InfoFormat(
                "UGC item download failed: pid = {0}; code = {1}; message = {2}; steamCode = {3}",
                args.PublishedId, args.ErrorCode, args.ErrorMessage, args.SteamErrorCode);

            // A failure clears only the downloading flag and the Downloading token. The installed
            // and queued flags are left as they are.
            MarkAsFailed(args.PublishedId);
        }
        
        private void UgcMonitorOnItemStateChanged(UgcItemStatusChangedMessage m)
        {
            var args = m.Args;

            // Both converted states are used only for the log line. The decision below compares
            // the tracked status with a fresh read from the monitor instead of the message's new
            // state.
            var newItemState = UgcItemStatus.From(args.NewState);
            var oldItemState = UgcItemStatus.From(args.OldState);

            // Messages for ids with no stored extension are dropped. Other ids are added to
            // tracking if they are new.
            var ensureItemExistsResult = EnsureItemExists(args.PublishedId);
            if (ensureItemExistsResult == EnsureItemExistsResult.CanNotFindItem)
                return;

            Logger.DebugFormat(
                "UGC Item state changed: pid = {0}; old state = {1}; newState = {2}",
                args.PublishedId,
                ParamToString(oldItemState),
                ParamToString(newItemState));

            var itemInProgress = GetItemInProgress(args.PublishedId);

            if (itemInProgress == null)
            {
                Logger.ErrorFormat("UGC Item not found pid = {0}", args.PublishedId);
                return;
            }

            HandleStates(itemInProgress, GetStatusFromMonitor(args.PublishedId));

        }

        /// <summary>
        /// Compact flag text for logs: i, u and d show IsInstalled, IsQueued and IsBeingDownloaded,
        /// and dir shows "---" when there is no folder.
        /// </summary>
        private static string ParamToString(UgcItemStatus state)
        {
            return string.Format("{{ i={0,0}; u={1,0}; d={2,0},dir={3} }}",
                state.IsInstalled,
                state.IsQueued,
                state.IsBeingDownloaded,
                state.InstallDir ?? "---"
                );
        }

        
        #region Persistance

        /// <summary>
        /// Restores saved flags onto tracked items and adds any saved id that is not yet tracked.
        /// Blank input leaves the list unchanged. Saved values overwrite the flags and folder of
        /// matching ids. Sizes are not part of the saved data.
        /// </summary>
        public void PreloadData(string data)
        {
            if (string.IsNullOrWhiteSpace(data))
            {
                return;
            }

            var collection = JsonSerializerHelper.DeserializeFromString<SteamUgcData>(data);

            foreach (var steamUgcDataItem in collection.Items)
            {
                var item = _ugcItemsList.FirstOrDefault(i => i.PublishedId == steamUgcDataItem.PublishedId);

                if (item == null)
                {
                    item = new UgcItemStatus(steamUgcDataItem.PublishedId);

                    _ugcItemsList.Add(item);
                }

                item.IsBeingDownloaded = steamUgcDataItem.IsDownloading;
                item.IsInstalled = steamUgcDataItem.IsInstalled;
                item.IsQueued = steamUgcDataItem.IsQueued;
                item.InstallDir = steamUgcDataItem.InstallDir;
            }
        }

        public string SaveData()
        {
            var resuls = new SteamUgcData();

            foreach (var ugcItemStatus in _ugcItemsList)
            {
                // Only items that are downloading, installed or queued are saved. An item with all
                // three flags false is dropped, so PreloadData will not bring it back.
                if (ugcItemStatus.IsBeingDownloaded || ugcItemStatus.IsInstalled || ugcItemStatus.IsQueued)
                    resuls.Items.Add(new SteamUgcDataItem(ugcItemStatus.PublishedId,
                        ugcItemStatus.IsBeingDownloaded,
                        ugcItemStatus.IsInstalled,
                        ugcItemStatus.IsQueued,
                        ugcItemStatus.InstallDir));
            }
            return JsonSerializerHelper.SerializeToString(resuls);
        }

        #endregion


        #region Implementation

        /// <summary>
        /// Compares the tracked status (local) with a fresh one (current) to find transitions:
        /// download stopped, install finished, queue left, install folder moved, and manual
        /// download finished. These drive the extension updates and install events. Afterwards the
        /// tracked status is overwritten with the current one, so the next call compares against
        /// this state.
        /// </summary>
        private void HandleStates(UgcItemStatus localStatus, UgcItemStatus currentStatus, ExtensionInfo overrideExtensionInfo = null)
        {
            if (currentStatus.FlagsDifferent(localStatus))
            {
                Logger.InfoFormat(
                "Handling state change {0} from: {2} to: {1}",
                localStatus.PublishedId, currentStatus, localStatus);
            } else
            {
                Logger.DebugFormat(
                "Handling state change {0} from: {2} to: {1}",
                localStatus.PublishedId, currentStatus, localStatus);
            }

            // For example, local downloading and current not downloading makes downloadingCanceled
            // true. That clears the Downloading token below and, for an item that is installed and
            // still queued, marks an update as available.
            var downloadingCanceled = localStatus.IsBeingDownloaded && !currentStatus.IsBeingDownloaded;
            var installCompleted = !localStatus.IsInstalled && currentStatus.IsInstalled;
            var updateCompleted = localStatus.IsQueued && !currentStatus.IsQueued;
            var installLocationChanged = localStatus.InstallDir != currentStatus.InstallDir;
            var manualDownloadFinished = localStatus.IsManualDownloadPending && !currentStatus.IsManualDownloadPending;

            var extension = overrideExtensionInfo ?? FindExtension(localStatus.PublishedId);

            // An installed, non-legacy item whose storage info is still marked as non-UGC is
            // switched to UGC. Inside this branch the assigned value is always true.
            if (extension != null && currentStatus.IsInstalled && !currentStatus.IsLegacyItem)
            {

                var steamInfo = extension.StorageInfo.As<SteamStorageInfo>();
                if (steamInfo != null && !steamInfo.IsUgcContent)
                {
                    steamInfo.IsUgcContent = !currentStatus.IsLegacyItem;
                    Logger.InfoFormat("Legacy {0} was updated to UGC item.", localStatus.PublishedId);
                }
            }

            // Four cases count as an install: a first install, an install in a new folder, an
            // install after a manual download finished, or an install while the extension itself
            // says it is not installed. Each case removes the repair entry, raises
            // UgcDownloadComplete through MarkAsComplete, and raises UgcItemInstalled with the
            // folder.
            if (installCompleted || (currentStatus.IsInstalled && installLocationChanged) || (currentStatus.IsInstalled && manualDownloadFinished) ||
                (extension != null && currentStatus.IsInstalled && !extension.IsInstalled))
            {
                Logger.InfoFormat("Item was installed: {0}", localStatus.PublishedId);
                _repairList.Remove(localStatus.PublishedId);
                MarkAsComplete(localStatus.PublishedId, currentStatus.InstallDir);
                UgcItemInstalled.Raise(this, new UgcItemInstalledEventArgs
                {
                    PublishedId = currentStatus.PublishedId,
                    DestinationPath = currentStatus.InstallDir
                });
            }

            if (extension != null)
            {
                if (currentStatus.IsBeingDownloaded)
                {
                    // While a download runs, the token is shown only once some bytes are done. A
                    // download still at 0 bytes has the token removed.
                    if (currentStatus.DownloadedSize > 0)
                    {
                        extension.AddToken(CommandTokens.Downloading);
                    }
                    else
                    {
                        extension.RemoveToken(CommandTokens.Downloading);
                    }
                }

                // The queued flag mirrors the monitor on every call, in both directions.
                extension.IsQueuedForProcessing = currentStatus.IsQueued;

                if (currentStatus.IsInstalled)
                {
                    if (downloadingCanceled && currentStatus.IsQueued)
                    {
                        // The |= keeps an update flag that is already set. Legacy items never set
                        // it here.
                        extension.IsUpdateAvailable |= !currentStatus.IsLegacyItem;
                    }
                }

                if (currentStatus.IsInstalled && !currentStatus.IsQueued && currentStatus.IsLegacyItem)
                {
                    // An installed legacy item that has left the queue has nothing left to update.
                    extension.IsUpdateAvailable = false;
                }

                if (currentStatus.IsInstalled)
                {
                    if (updateCompleted && !currentStatus.IsBeingDownloaded)
                    {
                        // An installed item that has left the queue and is not downloading has
                        // finished updating.
                        extension.WasUpdated = true;
                    }
                }

                if (downloadingCanceled)
                {
                    extension.RemoveToken(CommandTokens.Downloading);
                }
            }

            // This must run after all the comparisons above, because they read localStatus's old
            // flags.
            localStatus.UpdateFrom(currentStatus);

            OnUpdate();
        }

        /// <summary>
        /// Searches a copy of the store's extension list, skipping non-Steam identifiers. The first
        /// matching id wins, and null is returned when there is none. ExtensionStorage must be set
        /// before this is called.
        /// </summary>
        [CanBeNull]
        private ExtensionInfo FindExtension(ulong publishedId)
        {
            return ExtensionStorage.Extensions.ToList().FirstOrDefault(
                            t => t.Identifier is SteamAddonIdentifier && ((SteamAddonIdentifier) t.Identifier).PublishId == publishedId);
        }

        /// <summary>
        /// Reconciles tracked items with an addon list. Ids missing from the list stop being
        /// tracked, and ids new to the list are read from the monitor and added.
        /// </summary>
        private void SteamFacadeOnAddonListChanged(AddonListChangedMessage m)
        {
            var args = m.Args;
            var list = new HashSet<ulong>(args.List.Select(t => t.PublishedId));
            var currentList = new HashSet<ulong>(_ugcItemsList.Select(t => t.PublishedId));

            _ugcItemsList.RemoveWhere(item => !list.Contains(item.PublishedId));

            foreach (var addItem in list.Except(currentList))
            {
                Logger.InfoFormat("Adding UGC item {0}", addItem);
                try
                {
                    var state = GetStatusFromMonitor(addItem);
                    // A second read with IsInstalled forced to false serves as the previous state,
                    // so HandleStates treats an already installed item as a fresh install and
                    // raises the install events for it.
                    var newState = GetStatusFromMonitor(addItem); 
                    newState.IsInstalled = false;
                    _ugcItemsList.Add(state);
                    HandleStates(newState, state);
                }
                catch (ArgumentException ex)
                {
                    Logger.Warn(ex);
                    // No such item?
                }
            }

            OnUpdate();
        }

        /// <summary>
        /// Acts only on ids that have a stored extension. It clears the downloading flag and raises
        /// UgcDownloadComplete with the install folder.
        /// </summary>
        private void MarkAsComplete(ulong publishedId, string destination)
        {
            Logger.DebugFormat("Download completed: PID = {0}, Destination = {1}",
                publishedId, destination);

            if (EnsureItemExists(publishedId) != EnsureItemExistsResult.ItemExists)
                return;

            var itemInProgress = GetItemInProgress(publishedId);

            if (itemInProgress != null)
            {
                itemInProgress.IsBeingDownloaded = false;
            }

            UgcDownloadComplete.Raise(this, new UgcDownloadCompleteEventArgs(publishedId, destination));

            OnUpdate();
        }

        /// <summary>
        /// Raises the <see cref="Updated"/> event.
        /// </summary>
        private void OnUpdate()
        {
            Updated.Raise(this, EventArgs.Empty);
        }

        [CanBeNull]
        private UgcItemStatus GetItemInProgress(ulong pid)
        {
            return _ugcItemsList.FirstOrDefault(t => t.PublishedId == pid);
        }

        private enum EnsureItemExistsResult
        {
            ItemExists = 0,
            CanNotFindItem = 1
        }

        /// <summary>
        /// Makes sure a tracked status exists for the id, creating one from the matching stored
        /// extension with its required disk space. Returns CanNotFindItem when no stored extension
        /// has the id.
        /// </summary>
        private EnsureItemExistsResult EnsureItemExists(ulong pid)
        {
            // SetExtensionStorage must be called before Init or before any message handler runs.
            // Otherwise every lookup here throws.
            if (ExtensionStorage == null)
                throw new InvalidOperationException("ExtensionStorage");

            var steamPublishId = GetItemInProgress(pid);
            if (steamPublishId != null)
                return EnsureItemExistsResult.ItemExists;

            // The cast expects every stored extension to have a Steam identifier. Any other type
            // throws InvalidCastException during the search.
            var publishId = ExtensionStorage.Extensions.FirstOrDefault(t => ((SteamAddonIdentifier) t.Identifier).PublishId == pid);

            if (publishId == null)
                return EnsureItemExistsResult.CanNotFindItem;


            var item = new UgcItemStatus(pid, publishId.FileSystemSpaceRequired);

            _ugcItemsList.Add(item);

            return EnsureItemExistsResult.ItemExists;
        }

        private void OnUgcDownloadProgressChanged(UgcDownloadProgressChangedMessage m)
        {
            UgcDownloadProgressArgs args = m.Args;
            var progress = args.Progress;

            MarkAsDownloading(args.PublishedId, progress);
        }

       

        /// <summary>
        /// Records the bytes done and the total, and marks the item as downloading. The progress
        /// event is raised only when an extension is found. Updated is raised for every tracked id.
        /// </summary>
        private void MarkAsDownloading(ulong publishedId, DownloadProgressWrap progress)
        {
            Logger.DebugFormat("Download progress changed: PID = {0}, {1} B / {2} B",
                publishedId, progress.Done, progress.Total);

            if (EnsureItemExists(publishedId) != EnsureItemExistsResult.ItemExists)
                return;

            ExtensionInfo extension = FindExtension(publishedId);

            var itemInProgress = GetItemInProgress(publishedId);

            if (itemInProgress != null)
            {
                itemInProgress.DownloadedSize = progress.Done;
                itemInProgress.TotalSize = progress.Total;
                itemInProgress.IsBeingDownloaded = true;
            }

            if (extension != null)
            {

            UgcDownloadProgressChanged.Raise(this,
                new UgcDownloadProgressArgs(publishedId, progress, extension)
            );
            }

            OnUpdate();
        }

        /// <summary>
        /// Marks the item as failed.
        /// </summary>
        /// <param name="publishedId">The published id.</param>
        private void MarkAsFailed(ulong? publishedId)
        {
            // With no storage, a failure is dropped quietly. Other handlers throw through
            // EnsureItemExists in that case.
            if (ExtensionStorage == null)
            {
                return;
            }

            // A failure message without an id is ignored.
            if (publishedId == null)
            {
                return;
            }

            if (EnsureItemExists(publishedId.Value) != EnsureItemExistsResult.ItemExists)
                return;

            var itemInProgress = GetItemInProgress(publishedId.Value);

            if (itemInProgress != null)
            {
                itemInProgress.IsBeingDownloaded = false;
            }

            var ext = FindExtension(publishedId.Value);
            if (ext != null)
            {
                ext.RemoveToken(CommandTokens.Downloading);
            }

            OnUpdate();
        }

        #endregion
    }
}
