// Stand-in for the maker's Utils library (not available): ThreadSafeObservableCollection<T>, a
// locked list raising collection and property change notifications; enumeration is a snapshot.
namespace Utils.Collections
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;

    public class ThreadSafeObservableCollection<T> : ICollection<T>, IReadOnlyList<T>, INotifyCollectionChanged, INotifyPropertyChanged
    {
        private readonly object _sync = new object();
        private readonly List<T> _items = new List<T>();

        public ThreadSafeObservableCollection()
        {
        }

        public ThreadSafeObservableCollection(IEnumerable<T> items)
        {
            _items.AddRange(items);
        }

        public virtual event NotifyCollectionChangedEventHandler CollectionChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        public int Count
        {
            get { lock (_sync) return _items.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public T this[int index]
        {
            get { lock (_sync) return _items[index]; }
        }

        public void Add(T item)
        {
            int index;
            lock (_sync)
            {
                index = _items.Count;
                _items.Add(item);
            }
            RaiseChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index));
        }

        public bool Remove(T item)
        {
            int index;
            lock (_sync)
            {
                index = _items.IndexOf(item);
                if (index < 0)
                    return false;
                _items.RemoveAt(index);
            }
            RaiseChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index));
            return true;
        }

        public void Clear()
        {
            lock (_sync)
                _items.Clear();
            RaiseChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>Replaces the content in one step and raises a single Reset.</summary>
        public void SetRange(IEnumerable<T> items)
        {
            var list = items.ToList();
            lock (_sync)
            {
                _items.Clear();
                _items.AddRange(list);
            }
            RaiseChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public bool Contains(T item)
        {
            lock (_sync)
                return _items.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            lock (_sync)
                _items.CopyTo(array, arrayIndex);
        }

        /// <summary>A copy of the items taken under the lock.</summary>
        public T[] ToSyncArray()
        {
            lock (_sync)
                return _items.ToArray();
        }

        public IEnumerator<T> GetEnumerator()
        {
            return ((IEnumerable<T>)ToSyncArray()).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            CollectionChanged?.Invoke(this, e);
        }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }

        private void RaiseChanged(NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(e);
        }
    }
}
