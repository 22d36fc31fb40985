/*
 * Read-only view of a download queue. It enumerates items, gets the next, current or active ones,
 * tests membership by file handle, counts items and reports whether any are downloading or
 * waiting.
 */
namespace Launcher.Steam
{
    using System.Collections.Generic;

    internal interface IReadOnlyDownloadQueue : IEnumerable<DownloadQueueItem>
    {
        DownloadQueueItem GetNext();

        DownloadQueueItem GetCurrent();

        IEnumerable<DownloadQueueItem> GetCurrents();

        bool Contains(ulong fileHandle);

        bool IsAnyDownloading { get; }

        bool IsAnyItemWaiting { get; }

        int Count { get; }

        IEnumerable<DownloadQueueItem> GetActive();
    }
}
