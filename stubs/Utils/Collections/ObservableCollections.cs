// Stand-in for the maker's Utils library (not available): small observable collections
// (UIObservableCollection with AddRange, UniqueObservableCollection, and
// NotifyingReadOnlyObservableCollection whose CollectionChanged is public).
namespace Utils.Collections
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;

    /// <summary>An ObservableCollection for the UI thread that can add many items with one Reset.</summary>
    public class UIObservableCollection<T> : ObservableCollection<T>
    {
        public void AddRange(IEnumerable<T> items)
        {
            var list = items.ToList();
            if (list.Count == 0)
                return;
            CheckReentrancy();
            foreach (var item in list)
                Items.Add(item);
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }

    /// <summary>An ObservableCollection that ignores an item it already contains.</summary>
    public class UniqueObservableCollection<T> : ObservableCollection<T>
    {
        protected override void InsertItem(int index, T item)
        {
            if (!Contains(item))
                base.InsertItem(index, item);
        }

        protected override void SetItem(int index, T item)
        {
            int existing = IndexOf(item);
            if (existing < 0 || existing == index)
                base.SetItem(index, item);
        }
    }

    /// <summary>A read-only view of an ObservableCollection whose change event can be subscribed to.</summary>
    public class NotifyingReadOnlyObservableCollection<T> : ReadOnlyObservableCollection<T>
    {
        public NotifyingReadOnlyObservableCollection(ObservableCollection<T> list)
            : base(list)
        {
        }

        public new event NotifyCollectionChangedEventHandler CollectionChanged
        {
            add { base.CollectionChanged += value; }
            remove { base.CollectionChanged -= value; }
        }
    }
}
