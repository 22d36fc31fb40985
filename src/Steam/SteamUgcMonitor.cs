/*
 * Gives locked access to the Steam workshop download monitor by item id. Init stores the shared
 * API wrapper and marks the monitor initialized once the wrapper exposes a download monitor. Each
 * query then runs inside the wrapper's Do call, and the state, install-info and progress queries
 * throw InvalidOperationException until that has happened.
 */
using System;

using SteamLayerWrap;

using Utils;
using Utils.Messaging;
using Utils.Threading;

namespace Launcher.Steam
{
    public class SteamUgcMonitor : ISteamUgcMonitor
    {
        /// <summary>
        /// Set by Init, which may be called again. A later call replaces the wrapper, but
        /// IsInitialized never goes back to false.
        /// </summary>
        private LockedWrapper<ISteamAPIWrap> _steamApiWrap;

        private readonly IContext _uiContext;
        private readonly IMediator _mediator;

        public bool IsInitialized { get; private set; }

        public SteamUgcMonitor(IContext uiContext, [NotNull] IMediator mediator)
        {
            if (mediator == null)
                throw new ArgumentNullException("mediator");

            _uiContext = uiContext;
            _mediator = mediator;
        }

        public UGCItemStateWrap GetItemState([NotNull] SteamFileIdentity identity)
        {
            if (identity == null)
                throw new ArgumentNullException("identity");

            // Delegates to the id overload, so the same initialization check applies.
            return GetItemState(identity.PublishedId);
        }

        public UGCItemStateWrap GetItemState(ulong publishedId)
        {
            if (!IsInitialized)
                throw new InvalidOperationException("SteamUgcMonitor is not initialized.");

            return _steamApiWrap.Do(api => api.UGCDownloadMonitor.GetItemState(publishedId));
        }

        /// <summary>
        /// Same check and locking as GetItemState, but it calls the monitor's direct state query.
        /// </summary>
        public UGCItemStateWrap GetItemStateDirect(ulong publishedId)
        {
            if (!IsInitialized)
                throw new InvalidOperationException("SteamUgcMonitor is not initialized.");

            return _steamApiWrap.Do(api => api.UGCDownloadMonitor.GetItemStateDirect(publishedId));
        }

        public UGCInstallInfoWrap GetInstallInfo(ulong publishedId)
        {
            if (!IsInitialized)
                throw new InvalidOperationException("SteamUgcMonitor is not initialized.");

            return _steamApiWrap.Do(api => api.UGCDownloadMonitor.GetItemInstallInfo(publishedId));
        }

        public DownloadProgressWrap GetDownloadProgress(ulong publishedId)
        {
            if (!IsInitialized)
                throw new InvalidOperationException("SteamUgcMonitor is not initialized.");

            return _steamApiWrap.Do(api => api.UGCDownloadMonitor.GetDownloadInfo(publishedId));
        }

        public bool RequestItemDownload(ulong publishedId, DownloadPriority priority = DownloadPriority.Normal)
        {
            // The priority enum becomes the wrapper's bool: only High passes true, and any other
            // value passes false.
            return _steamApiWrap.Do(api => api.UGCDownloadMonitor.RequestItemDownload(publishedId, priority == DownloadPriority.High));
        }

        public void Init(LockedWrapper<ISteamAPIWrap> steamApiWrap)
        {
            _steamApiWrap = steamApiWrap;

            _steamApiWrap.Do(api =>
            {
                // If the API has no download monitor yet, IsInitialized stays false and the
                // queries keep throwing. A later Init call can still set it.
                if (!IsInitialized && api.UGCDownloadMonitor != null)
                {
                    IsInitialized = true;
                }
            });
        }
    }
}
