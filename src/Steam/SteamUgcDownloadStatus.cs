/*
 * Turns the download manager's item list into bindable progress for a single item: the one the
 * manager last reported progress for. Progress events remember that extension, and a completion
 * event for its id forgets it. Each Updated event runs UpdateProperties on the UI context, which
 * reads the manager's list and sets the five bindable properties. Setters ignore unchanged values
 * and otherwise raise PropertyChanged. Dispose detaches the three manager handlers; until then the
 * object keeps reacting to the manager.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

using log4net;

using Launcher.Extensions;
using Launcher.Extensions.Models;

using Utils;
using Utils.Threading;

namespace Launcher.Steam
{
    class SteamUgcDownloadStatus : ISteamUgcDownloadStatus
    {
        
        private string _displayName;
        private ulong _downloadedBytes;
        private double _downloadProgress;
        private bool _isDownloading;
        
        private ulong _totalBytes;
        private readonly SteamUgcDownloadManager _manager;
        private readonly IContext _uiContext;
        /// <summary>
        /// The extension the manager last reported progress with a non-zero total for. It is null
        /// when nothing is tracked or after its download completed.
        /// </summary>
        private ExtensionInfo _lastProgressingExtension;

        /// <summary>
        /// Optional. When it is null, or no extension matches the tracked id, DisplayName is set to
        /// an empty string.
        /// </summary>
        public SteamExtensionStorage ExtensionStorage { get; set; }


        public SteamUgcDownloadStatus([NotNull] SteamUgcDownloadManager manager, [NotNull] IContext uiContext)
        {
            if (manager == null)
                throw new ArgumentNullException("manager");

            if (uiContext == null)
                throw new ArgumentNullException("uiContext");

            _manager = manager;
            _uiContext = uiContext;

            // Subscribing here ties this object to the manager's events until Dispose removes
            // these same three handlers.
            _manager.Updated += ManagerOnUpdated;
            _manager.UgcDownloadProgressChanged += ManagerOnUgcDownloadProgressChanged;
            _manager.UgcDownloadComplete += ManagerOnUgcDownloadComplete;
        }

        private void ManagerOnUgcDownloadComplete(object sender, UgcDownloadCompleteEventArgs e)
        {
            if (_lastProgressingExtension != null && ((SteamAddonIdentifier)_lastProgressingExtension.Identifier).PublishId == e.PublishedId)
            {
                _lastProgressingExtension = null;
            }
        }

        private void ManagerOnUgcDownloadProgressChanged(object sender, UgcDownloadProgressArgs e)
        {
            // Progress with a zero total is ignored, so a report without a size does not switch
            // the tracked item.
            if (e.Progress.Total > 0)
                _lastProgressingExtension = e.Extension;
        }

        public double DownloadProgress
        {
            get
            {
                return _downloadProgress;
            }

            private set
            {
                if (value.Equals(_downloadProgress))
                    return;

                _downloadProgress = value;

                OnPropertyChanged();
            }
        }

        public void Dispose()
        {
            _manager.Updated -= ManagerOnUpdated;
            _manager.UgcDownloadProgressChanged -= ManagerOnUgcDownloadProgressChanged;
            _manager.UgcDownloadComplete -= ManagerOnUgcDownloadComplete;
        }

        public ulong TotalBytes
        {
            get
            {
                return _totalBytes;
            }

            private set
            {
                if (value == _totalBytes)
                    return;

                _totalBytes = value;

                OnPropertyChanged();
            }
        }

        public ulong DownloadedBytes
        {
            get
            {
                return _downloadedBytes;
            }

            private set
            {
                if (value == _downloadedBytes)
                    return;

                _downloadedBytes = value;

                OnPropertyChanged();
            }
        }

        public string DisplayName
        {
            get
            {
                return _displayName;
            }

            private set
            {
                if (value == _displayName)
                    return;

                _displayName = value;

                OnPropertyChanged();
            }
        }

        public bool IsDownloading
        {
            get
            {
                return _isDownloading;
            }

            private set
            {
                if (value.Equals(_isDownloading))
                    return;

                _isDownloading = value;

                OnPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();

        /// <summary>
        /// The refresh runs through the UI context rather than on the caller's thread, so bound
        /// properties change on that context.
        /// </summary>
        private void ManagerOnUpdated(object sender, EventArgs eventArgs)
        {
            _uiContext.Invoke(UpdateProperties);
        }

        private void UpdateProperties()
        {
            // The manager's items are copied into one list so both lookups below work on the same
            // set.
            var list = _manager.UgcItemsList.ToList();
            var downloading = list.Where(t => t.IsBeingDownloaded).ToList();

            UgcItemStatus lastUpdateItemStatus = null;

            if (_lastProgressingExtension != null)
            {
                var sid = _lastProgressingExtension.Identifier as SteamAddonIdentifier;
                if (sid != null)
                {
                    // Only an item currently being downloaded is picked. If the tracked item is
                    // queued or installed, the else branch zeroes the figures.
                    lastUpdateItemStatus = downloading.FirstOrDefault(t => t.PublishedId == sid.PublishId);
                }
            }

            // True when any item is downloading, even when no tracked item was found.
            IsDownloading = downloading.Any();

            if (lastUpdateItemStatus != null)
            {
                DownloadedBytes = lastUpdateItemStatus.DownloadedSize;
                // A null total size is stored as 0, which also makes the computed progress below
                // 0.
                TotalBytes = lastUpdateItemStatus.TotalSize ?? 0;

                if (ExtensionStorage != null)
                {
                    var extensionInfo = ExtensionStorage.Extensions.FirstOrDefault(t => t.Identifier is SteamAddonIdentifier && ((SteamAddonIdentifier) t.Identifier).PublishId == lastUpdateItemStatus.PublishedId);
                    DisplayName = extensionInfo == null ? "" : extensionInfo.DisplayName;
                }
                else
                {
                    DisplayName = "";
                }
            }
            else
            {
                DownloadedBytes = 0;
                DisplayName = "";
                TotalBytes = 0;
            }

            // Percent done for the tracked item; for example, 25 of 100 bytes gives 25.0. A zero
            // total yields 0.0 instead of dividing by zero.
            var p = TotalBytes > 0 ? (100.0 * ((double)DownloadedBytes / (double)TotalBytes)) : 0.0;
            DownloadProgress = p;
        }

        [NotifyPropertyChangedInvocatorAttribute]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            UpdateProperties();
            // The handler is copied to a local so an unsubscribe between the null check and the
            // call cannot leave it null.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
