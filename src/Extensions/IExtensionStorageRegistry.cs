/*
 * Internal registry that maps StorageId keys to extension storages, with lookup, registration,
 * removal and existence checks.
 */
namespace Launcher.Extensions
{
    using System;
    using System.Collections.Generic;

    internal interface IExtensionStorageRegistry
    {
        IEnumerable<IExtensionStorage> EnumerateStores();

        /// <summary>
        /// Pairs each storage with its id given as a string.
        /// </summary>
        IEnumerable<Tuple<string, IExtensionStorage>> EnumerateStoresWithIds();

        IExtensionStorage this[StorageId storageId] { get; }
        void Register(StorageId storageId, IExtensionStorage extensionStorage);
        bool Unregister(StorageId storageId);
        bool Exists(StorageId storageId);
    }
}
