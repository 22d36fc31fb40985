/*
 * Raises NoActivitity when downloads look stalled. A timer polls every 5 seconds and fires the
 * event only when all three conditions hold: no progress or completion event arrived for longer
 * than the threshold (30 seconds by default), at least one item is queued, and none is being
 * downloaded. Start must be called to begin polling, and Stop and Dispose halt the timer.
 */
using System;
using System.Linq;
using System.Timers;
using Utils;

namespace Launcher.Extensions {
    internal class SteamDownloadWatchDog: IDisposable {
        public EventHandler NoActivitity;
        private readonly Steam.ISteamUgcDownloadManager _steamUgcDownload;
        private readonly TimeSpan _treshold;
        private DateTime _lastUpdateTime;
        private readonly Timer _timer;

        public SteamDownloadWatchDog([NotNull] Steam.ISteamUgcDownloadManager steamUgcDownload) : this(steamUgcDownload, TimeSpan.FromSeconds(30)) {}

        public SteamDownloadWatchDog([NotNull] Steam.ISteamUgcDownloadManager steamUgcDownload, TimeSpan treshold) {
            if(steamUgcDownload == null) {
                throw new ArgumentNullException("steamUgcDownload");
            }

            _steamUgcDownload = steamUgcDownload;
            _treshold = treshold;
            // Any progress or completion event counts as activity and resets the idle clock.
            _steamUgcDownload.UgcDownloadProgressChanged += (sender, args) => UpdateLastTime();
            _steamUgcDownload.UgcDownloadComplete += (sender, args) => UpdateLastTime();

            _timer = new Timer(TimeSpan.FromSeconds(5).TotalMilliseconds);
            _timer.Elapsed += TimerOnElapsed;
        }

        public void Start() {
            UpdateLastTime();
            _timer.Start();
        }

        public void Stop() {
            _timer.Stop();
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so NoActivitity handlers run
        /// off the UI thread.
        /// </summary>
        private void TimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs) {
            // Start resets _lastUpdateTime, so the delta counts from Start or from the latest
            // progress or completion event, whichever is later.
            TimeSpan delta = DateTime.UtcNow - _lastUpdateTime;
            // A gap equal to the threshold still counts as active. With 30 s, a 30 s gap returns
            // early, while 35 s goes on to the queue checks.
            if(delta <= _treshold) {
                return;
            }

            bool anyInQueue = _steamUgcDownload.UgcItemsList.Any(t => t.IsQueued);
            if(!anyInQueue) {
                return;
            }

            bool anyInProgress = _steamUgcDownload.UgcItemsList.Any(t => t.IsBeingDownloaded);
            if(anyInProgress) {
                return;
            }

            // While the stall persists, the event fires again on every 5-second tick, because
            // nothing here resets the clock.
            NoActivitity.Raise(this, EventArgs.Empty);
        }

        private void UpdateLastTime() {
            _lastUpdateTime = DateTime.UtcNow;
        }

        public void Dispose() {
            if(_timer != null) {
                _timer.Stop();
            }
        }
    }
}
