/*
 * Pages through Steam Workshop ids one tag at a time and subscribes to the files found.
 * SubscribeNext asks the wrapped API for up to 50 ids of the current tag, starting from a stored
 * offset. The reply arrives on WorkshopIdsRecieved, which fetches file details, subscribes through
 * the facade, advances the offset and moves to the next tag once the current one is used up. Busy
 * blocks overlapping requests, and NoMoreItems fires once the last tag is exhausted.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Launcher.Steam;
using Utils;

namespace Launcher
{
    public class BatchSubscriber
    {
        private readonly Steam.ILauncherSteamFacade _facade;
        private SteamLayerWrap.SteamTagListWrap _anyTag;
        private int _currentTagIdx;
        private uint _nextStartOffset;
        private uint _total;

        private LockedWrapper<SteamLayerWrap.ISteamAPIWrap> _api { get; set; }

        public event EventHandler<EventArgs<bool>> BusyChanged;
        private bool _busy;
        public bool Busy
        {
            get { return _busy; }
            set
            {
                if (value != _busy)
                {
                    // The event is raised before _busy is stored, so a handler that reads Busy
                    // still sees the old value.
                    BusyChanged.Raise(this, new EventArgs<bool>(value));
                }

                _busy = value;
            }
        }

        public event EventHandler<EventArgs> NoMoreItems;

        public bool MoreItemsAvailable { get; private set; }

        public BatchSubscriber([NotNull] LockedWrapper<SteamLayerWrap.ISteamAPIWrap> api, [NotNull] SteamLayerWrap.SteamTagListWrap tagList, Steam.ILauncherSteamFacade facade)
        {
            if (api == null) throw new ArgumentNullException("api");
            if (tagList == null) throw new ArgumentNullException("tagList");
            _api = api;
            _api.Do(a => { a.WorkshopIdsRecieved += WorkshopIdsRecieved; });

            _anyTag = tagList;
            _facade = facade;
            // With no tags there is nothing to page, so Reset is skipped and MoreItemsAvailable
            // stays false.
            if (_anyTag.Count == 0)
            {
                MoreItemsAvailable = false;
                return;
            }

            Reset();
        }

        public void Reset()
        {
            MoreItemsAvailable = true;
            _nextStartOffset = 0;
            _currentTagIdx = 0;
        }

        public bool SubscribeNext(uint count)
        {
            if (count < 1)
            {
                throw new ArgumentOutOfRangeException("count", "requested count must be at lease 1");
            }

            if (count > 50)
            {
                throw new ArgumentOutOfRangeException("count", "requested cannot be more then 50 ");
            }

            // A request is already waiting for its reply; returning false lets the caller try
            // again later instead of failing.
            if (Busy)
            {
                return false;
            }

            if (!MoreItemsAvailable)
            {
                throw new InvalidOperationException("!MoreItemsAvailable || Busy");
            }

            Busy = true;

            _api.Do(api =>
            {
                var tagList = new SteamLayerWrap.SteamTagListWrap();
                // Only the current tag is sent, so each tag is paged on its own.
                tagList.Add(_anyTag[_currentTagIdx]);
                api.RequestWorkhopIds(_nextStartOffset, count, tagList);
            });

            return true;
        }

        private async void WorkshopIdsRecieved(object sender, SteamLayerWrap.WorkshopIdsArgs e)
        {
            var reply = await _facade.RequestUgcDetailAsync(e.Ids.ToArray(), Steam.UgcDetailRequestFlags.None).ConfigureAwait(false);
            var itemsToSubscribe = 0;
            foreach (var publishedFileId in reply.List)
            {
                //ignore long downloads as those can fail
                if (publishedFileId.FileSize < 100*1024*1024)
                {
                    // Reached only for files under 100*1024*1024 = 104,857,600 bytes; skipped
                    // files still count toward the offset below.
                    _facade.Subscribe(publishedFileId.PublishedId);
                    itemsToSubscribe++;
                }
            }

            Busy = false;

            _total = e.TotalResultCount;
            // Example: a tag with 120 results, asked for 50 at a time, takes the offset 0, 50,
            // 100, 120. At 120 the offset reaches the total, and the next tag starts from 0. After
            // the last tag, MoreItemsAvailable turns false instead.
            _nextStartOffset += (uint) e.ResultCount;
            bool isCurrentTagExhausted = _nextStartOffset >= _total;
            if (isCurrentTagExhausted)
            {
                Debug.WriteLine(String.Format("Requesting more ids for tag{0}", _anyTag[_currentTagIdx]));
                if (++_currentTagIdx < _anyTag.Count)
                {
                    _total = _nextStartOffset = 0;
                }
                else
                {
                    MoreItemsAvailable = false;
                }
            }

            if (!MoreItemsAvailable)
            {
                NoMoreItems.Raise(this, EventArgs.Empty);
            }
        }
    }
}
