/*
 * Stores extension storages in a dictionary keyed by the string form of their StorageId, compared
 * with the default case-sensitive string comparer. A duplicate ID throws
 * InvalidOperationException. The indexer throws KeyNotFoundException for an unknown ID. Unregister
 * returns false when nothing was removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Launcher.Extensions
{
	class ExtensionStorageRegistry : IExtensionStorageRegistry
	{
		private readonly IDictionary<string, IExtensionStorage> _stores = new Dictionary<string, IExtensionStorage>();
		

		public void Register(StorageId storageId, IExtensionStorage extensionStorage)
		{
			if (_stores.ContainsKey((string)storageId))
			{
				throw new InvalidOperationException(string.Format("Storage with specified ID '{0}' is already registered.", storageId));
			}
			_stores.Add((string)storageId, extensionStorage);
		}

		public IEnumerable<IExtensionStorage> EnumerateStores()
		{
			// Returns a copied list, so callers can loop while stores change, unlike
			// EnumerateStoresWithIds, which reads the live dictionary lazily.
			return _stores.Values.ToList();
		}

		public IEnumerable<Tuple<string, IExtensionStorage>> EnumerateStoresWithIds()
		{
			return _stores.Select(t => Tuple.Create(t.Key, t.Value));
		}

		public IExtensionStorage this[StorageId storageId]
		{
			get
			{
				return _stores[(string)storageId];
			}
		}

		public bool Exists(StorageId storageId)
		{
			return _stores.ContainsKey((string)storageId);
		}

		public bool Unregister(StorageId storageId)
		{
			return _stores.Remove((string)storageId);
		}
	}
}
