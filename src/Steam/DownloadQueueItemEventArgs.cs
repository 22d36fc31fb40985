/*
 * Event data carrying one download queue item, fixed when constructed.
 */
using System;

namespace Launcher.Steam
{
	public class DownloadQueueItemEventArgs : EventArgs
	{
		public DownloadQueueItem Item { get; private set; }

		public DownloadQueueItemEventArgs(DownloadQueueItem item)
		{
			Item = item;
		}
	}
}
