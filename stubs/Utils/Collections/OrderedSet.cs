// Stand-in for the maker's Utils library (not available): OrderedSet<T>, a set that keeps the
// order in which items were added.
namespace Utils.Collections
{
    using System.Collections;
    using System.Collections.Generic;

    public class OrderedSet<T> : ICollection<T>
    {
        private readonly Dictionary<T, LinkedListNode<T>> _index;
        private readonly LinkedList<T> _list = new LinkedList<T>();

        public OrderedSet()
            : this(EqualityComparer<T>.Default)
        {
        }

        public OrderedSet(IEqualityComparer<T> comparer)
        {
            _index = new Dictionary<T, LinkedListNode<T>>(comparer);
        }

        public int Count
        {
            get { return _index.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        void ICollection<T>.Add(T item)
        {
            Add(item);
        }

        /// <summary>Appends the item; false (and no change) when it is already in the set.</summary>
        public bool Add(T item)
        {
            if (_index.ContainsKey(item))
                return false;
            _index[item] = _list.AddLast(item);
            return true;
        }

        public void AddRange(IEnumerable<T> items)
        {
            foreach (var item in items)
                Add(item);
        }

        public bool Remove(T item)
        {
            LinkedListNode<T> node;
            if (!_index.TryGetValue(item, out node))
                return false;
            _index.Remove(item);
            _list.Remove(node);
            return true;
        }

        public void Clear()
        {
            _index.Clear();
            _list.Clear();
        }

        public bool Contains(T item)
        {
            return _index.ContainsKey(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            _list.CopyTo(array, arrayIndex);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
