// Stand-in for the maker's Utils library (not available): LockedWrapper<T>, which gives access to
// an object only while holding a lock on it.
namespace Utils
{
    using System;

    public class LockedWrapper<T>
    {
        private readonly T _value;
        private readonly object _syncRoot = new object();

        public LockedWrapper(T value)
        {
            _value = value;
        }

        /// <summary>The lock taken by <see cref="Do(Action{T})"/>.</summary>
        public object SyncRoot
        {
            get { return _syncRoot; }
        }

        public void Do(Action<T> action)
        {
            lock (_syncRoot)
                action(_value);
        }

        public TResult Do<TResult>(Func<T, TResult> func)
        {
            lock (_syncRoot)
                return func(_value);
        }

        public void DoWithoutLock(Action<T> action)
        {
            action(_value);
        }

        public TResult DoWithoutLock<TResult>(Func<T, TResult> func)
        {
            return func(_value);
        }
    }
}
