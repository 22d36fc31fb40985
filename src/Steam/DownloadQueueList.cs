/*
 * Download queue backed by a SynchronizedCollection, with queries that pick items by their
 * download status. GetEnumerator copies the list under the collection's SyncRoot lock. Every LINQ
 * query over this object therefore works on a snapshot rather than the live list. Adding, removing
 * and indexing forward straight to the synchronized collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Launcher.Steam
{
	internal class DownloadQueueList : IDownloadQueueList
	{
		private readonly SynchronizedCollection<DownloadQueueItem> _innerList = new SynchronizedCollection<DownloadQueueItem>();

		public DownloadQueueItem GetNext()
		{
			lock (_innerList.SyncRoot)
			{
				// Returns the first queued item in insertion order, or null when none is queued.
				return this.FirstOrDefault(t => t.Status == DownloadItemStatus.Queued);
			}
		}

		public DownloadQueueItem GetCurrent()
		{
			lock (_innerList.SyncRoot)
			{
				// Returns only the first in-progress item, even when several are downloading.
				return this.FirstOrDefault(t => t.Status == DownloadItemStatus.DownloadInProgress);
			}
		}

		public IEnumerable<DownloadQueueItem> GetCurrents()
		{
			lock (_innerList.SyncRoot)
			{
				// Where is lazy: the lock covers only building the query. Filtering runs later, on
				// a snapshot taken when the result is enumerated.
				return this.Where(t => t.Status == DownloadItemStatus.DownloadInProgress);
			}
		}

		public bool Contains(ulong fileHandle)
		{
			lock (_innerList.SyncRoot)
			{
				// Matches by Steam file handle rather than by item reference, unlike the other
				// Contains overload.
				return this.Any(i => i.SteamFileIdentity.FileHandle == fileHandle);
			}
		}

		/// <summary>
		/// Both flags re-scan the list on every read.
		/// </summary>
		public bool IsAnyDownloading { get { return GetCurrent() != null; } }

		public bool IsAnyItemWaiting { get { return GetNext() != null; } }

		public IEnumerable<DownloadQueueItem> GetActive()
		{
			lock (_innerList.SyncRoot)
			{
				// Everything except cancelled items, including finished ones; this is also lazy
				// like GetCurrents.
				return this.Where(t => t.Status != DownloadItemStatus.Cancelled);
			}
		}

		public IEnumerator<DownloadQueueItem> GetEnumerator()
		{
			lock (_innerList.SyncRoot)
			{
				// The ToList copy lets callers keep iterating while other threads add or remove
				// items.
				return _innerList.ToList().GetEnumerator();
			}
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public void Add(DownloadQueueItem item)
		{
			_innerList.Add(item);
		}

		public void Clear()
		{
			_innerList.Clear();
		}

		public bool Contains(DownloadQueueItem item)
		{
			return _innerList.Contains(item);
		}

		public void CopyTo(DownloadQueueItem[] array, int arrayIndex)
		{
			_innerList.CopyTo(array, arrayIndex);
		}

		public bool Remove(DownloadQueueItem item)
		{
			return _innerList.Remove(item);
		}

		public int Count
		{
			get { return _innerList.Count; }
		}

		public bool IsReadOnly { get { return false; } }

		public int IndexOf(DownloadQueueItem item)
		{
			return _innerList.IndexOf(item);
		}

		public void Insert(int index, DownloadQueueItem item)
		{
			_innerList.Insert(index, item);
		}

		public void RemoveAt(int index)
		{
			_innerList.RemoveAt(index);
		}

		public DownloadQueueItem this[int index]
		{
			get { return _innerList[index]; }
			set { _innerList[index] = value; }
		}
	}
}
