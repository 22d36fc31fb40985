// Stand-in for the maker's Utils library (not available): ReaderWriterLockSlim helpers that run a
// delegate inside a read, upgradeable-read or write lock.
namespace Utils
{
    using System;
    using System.Threading;

    public static class LockExtensions
    {
        public static T Read<T>(this ReaderWriterLockSlim rwLock, Func<T> func)
        {
            rwLock.EnterReadLock();
            try
            {
                return func();
            }
            finally
            {
                rwLock.ExitReadLock();
            }
        }

        public static void Read(this ReaderWriterLockSlim rwLock, Action action)
        {
            rwLock.EnterReadLock();
            try
            {
                action();
            }
            finally
            {
                rwLock.ExitReadLock();
            }
        }

        /// <summary>Upgradeable read: the action may take the write lock with <see cref="Write"/>.</summary>
        public static void ReadUpgradable(this ReaderWriterLockSlim rwLock, Action action)
        {
            rwLock.EnterUpgradeableReadLock();
            try
            {
                action();
            }
            finally
            {
                rwLock.ExitUpgradeableReadLock();
            }
        }

        public static void Write(this ReaderWriterLockSlim rwLock, Action action)
        {
            rwLock.EnterWriteLock();
            try
            {
                action();
            }
            finally
            {
                rwLock.ExitWriteLock();
            }
        }
    }
}
