// Stand-in for the maker's Utils library (not available): NonUIObservableCollection<T>, an
// observable collection changed from worker threads, whose notifications can be suppressed and
// (in Synced mode) are raised on the thread that created it.
namespace Utils.Collections
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading;

    public enum NonUIObservableCollectionMode
    {
        /// <summary>Notifications are raised on the creating thread's synchronization context.</summary>
        Synced,

        /// <summary>Notifications are raised on the thread that made the change.</summary>
        Unsynced,
    }

    public class NonUIObservableCollection<T> : ObservableCollection<T>
    {
        private readonly SynchronizationContext _context;
        private bool _suppressed;

        public NonUIObservableCollection(NonUIObservableCollectionMode mode)
        {
            _context = mode == NonUIObservableCollectionMode.Synced ? SynchronizationContext.Current : null;
        }

        /// <summary>Stops notifications until <see cref="ResumeNotifications"/>.</summary>
        public void SuppressNotifications()
        {
            _suppressed = true;
        }

        /// <summary>Turns notifications back on and raises one Reset for the changes made meanwhile.</summary>
        public void ResumeNotifications()
        {
            _suppressed = false;
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>Replaces the content; notifications are raised once, as a Reset.</summary>
        public void SetRange(IEnumerable<T> items)
        {
            var list = items.ToList();
            var wasSuppressed = _suppressed;
            _suppressed = true;
            Clear();
            foreach (var item in list)
                Add(item);
            _suppressed = wasSuppressed;
            if (!_suppressed)
                ResumeNotifications();
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (_suppressed)
                return;
            if (_context == null || _context == SynchronizationContext.Current)
                base.OnCollectionChanged(e);
            else
                _context.Send(_ => base.OnCollectionChanged(e), null);
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (_suppressed)
                return;
            if (_context == null || _context == SynchronizationContext.Current)
                base.OnPropertyChanged(e);
            else
                _context.Send(_ => base.OnPropertyChanged(e), null);
        }
    }
}
