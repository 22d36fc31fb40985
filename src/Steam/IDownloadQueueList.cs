namespace Launcher.Steam
{
    using System.Collections.Generic;

    /// <summary>
    /// A download queue that its owner can change; others see it as <see cref="IReadOnlyDownloadQueue"/>.
    /// </summary>
    internal interface IDownloadQueueList : IList<DownloadQueueItem>, IReadOnlyDownloadQueue
    {
    }
}
