// Stand-in for the maker's Utils library (not available): ConcurrentSet<T>, a thread-safe set.
namespace Utils.Collections.Concurrent
{
    using System.Collections;
    using System.Collections.Concurrent;
    using System.Collections.Generic;

    public class ConcurrentSet<T> : ICollection<T>, IReadOnlyCollection<T>
    {
        private readonly ConcurrentDictionary<T, byte> _inner;

        public ConcurrentSet()
        {
            _inner = new ConcurrentDictionary<T, byte>();
        }

        public ConcurrentSet(IEqualityComparer<T> comparer)
        {
            _inner = new ConcurrentDictionary<T, byte>(comparer);
        }

        public ConcurrentSet(IEnumerable<T> items)
        {
            _inner = new ConcurrentDictionary<T, byte>();
            foreach (var item in items)
                TryAdd(item);
        }

        public int Count
        {
            get { return _inner.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool TryAdd(T item)
        {
            return _inner.TryAdd(item, 0);
        }

        public void Add(T item)
        {
            TryAdd(item);
        }

        public bool TryRemove(T item)
        {
            byte ignored;
            return _inner.TryRemove(item, out ignored);
        }

        public bool Remove(T item)
        {
            return TryRemove(item);
        }

        public void Clear()
        {
            _inner.Clear();
        }

        public bool Contains(T item)
        {
            return _inner.ContainsKey(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            _inner.Keys.CopyTo(array, arrayIndex);
        }

        /// <summary>Enumerates a snapshot, so the set may change meanwhile.</summary>
        public IEnumerator<T> GetEnumerator()
        {
            return _inner.Keys.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
