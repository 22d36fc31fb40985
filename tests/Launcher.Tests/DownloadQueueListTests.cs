namespace Launcher.Tests
{
    using System.Linq;
    using Launcher.Steam;
    using Xunit;

    public class DownloadQueueListTests
    {
        /// <summary>
        /// Each item gets file handle `handle` and id `handle * 10`, so Item(2) is identity (20,
        /// 2). The two numbers differ, so a lookup that mixes them up fails.
        /// </summary>
        private static DownloadQueueItem Item(ulong handle, DownloadItemStatus status)
        {
            return new DownloadQueueItem(new SteamFileIdentity(handle * 10, handle), "item " + handle, 100, "dest")
            {
                Status = status
            };
        }

        [Fact]
        public void ItemsDownloadInTheOrderTheyWereQueued()
        {
            var queue = new DownloadQueueList();
            DownloadQueueItem first = Item(1, DownloadItemStatus.Queued);
            DownloadQueueItem second = Item(2, DownloadItemStatus.Queued);
            queue.Add(first);
            queue.Add(second);

            // GetNext does not change an item's status, so nothing counts as downloading until the
            // status is set.
            Assert.Same(first, queue.GetNext());
            Assert.False(queue.IsAnyDownloading);

            // Once the first item is in progress it is the current one, and GetNext moves on to
            // the next queued item.
            first.Status = DownloadItemStatus.DownloadInProgress;

            Assert.Same(first, queue.GetCurrent());
            Assert.Same(second, queue.GetNext());
            Assert.True(queue.Contains(2));
        }

        [Fact]
        public void CancelledItemsAreNotActive()
        {
            var queue = new DownloadQueueList();
            queue.Add(Item(1, DownloadItemStatus.Cancelled));
            queue.Add(Item(2, DownloadItemStatus.Queued));

            // A cancelled entry stays in the list but is neither active nor handed out by GetNext.
            Assert.Equal(new ulong[] { 2 }, queue.GetActive().Select(t => t.SteamFileIdentity.FileHandle));
            Assert.Equal(2ul, queue.GetNext().SteamFileIdentity.FileHandle);
        }
    }
}
