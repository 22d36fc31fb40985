namespace Launcher.Extensions
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;

    /// <summary>
    /// The load order: identifiers in order, each at most once, raising change events.
    /// </summary>
    public class OrderedObservableIdentifierSet : IOrderedObservableIdentifierSet
    {
        private readonly List<IAddonIdentifier> _items = new List<IAddonIdentifier>();

        private readonly object _lock = new object();

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        public int Count
        {
            get { lock (_lock) return _items.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public int IndexOf(IAddonIdentifier identifier)
        {
            if (identifier == null) throw new ArgumentNullException("identifier");
            lock (_lock) return _items.IndexOf(identifier);
        }

        public void Add(IAddonIdentifier item)
        {
            AddRange(new[] { item });
        }

        /// <summary>
        /// Appends the identifiers not yet in the set, in their order.
        /// </summary>
        public void AddRange(IEnumerable<IAddonIdentifier> identifiers)
        {
            if (identifiers == null) throw new ArgumentNullException("identifiers");
            List<IAddonIdentifier> added;
            int index;
            lock (_lock)
            {
                index = _items.Count;
                added = new List<IAddonIdentifier>();
                foreach (var identifier in identifiers)
                {
                    if (!_items.Contains(identifier) && !added.Contains(identifier))
                    {
                        added.Add(identifier);
                    }
                }
                _items.AddRange(added);
            }

            if (added.Count > 0)
            {
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, added, index));
            }
        }

        /// <summary>
        /// Replaces the contents (duplicates keep their first place) and raises one Reset.
        /// </summary>
        public void SetRange(IEnumerable<IAddonIdentifier> identifiers)
        {
            if (identifiers == null) throw new ArgumentNullException("identifiers");
            lock (_lock)
            {
                var items = identifiers.Distinct().ToList();
                _items.Clear();
                _items.AddRange(items);
            }

            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public void Move(int oldIndex, int newIndex)
        {
            IAddonIdentifier item;
            lock (_lock)
            {
                item = _items[oldIndex];
                _items.RemoveAt(oldIndex);
                _items.Insert(newIndex, item);
            }

            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Move, item, newIndex, oldIndex));
        }

        public void Clear()
        {
            lock (_lock) _items.Clear();
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public bool Contains(IAddonIdentifier item)
        {
            lock (_lock) return _items.Contains(item);
        }

        public void CopyTo(IAddonIdentifier[] array, int arrayIndex)
        {
            lock (_lock) _items.CopyTo(array, arrayIndex);
        }

        public bool Remove(IAddonIdentifier item)
        {
            int index;
            lock (_lock)
            {
                index = _items.IndexOf(item);
                if (index < 0)
                {
                    return false;
                }
                _items.RemoveAt(index);
            }

            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index));
            return true;
        }

        /// <summary>
        /// Enumerates a snapshot, so the set may change while a caller walks it.
        /// </summary>
        public IEnumerator<IAddonIdentifier> GetEnumerator()
        {
            List<IAddonIdentifier> copy;
            lock (_lock) copy = _items.ToList();
            return copy.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            var collectionChanged = CollectionChanged;
            if (collectionChanged != null)
            {
                collectionChanged(this, e);
            }

            var propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs("Count"));
                propertyChanged(this, new PropertyChangedEventArgs("Item[]"));
            }
        }
    }
}
