/*
 * A thread-safe observable list of extension entries whose change events can be switched off for
 * bulk edits. While suppressed, collection and property notifications are dropped, not queued.
 * Resuming raises Count, Item[] and a Reset so bound views reload everything at once.
 * TemporarySuppressNotifications wraps the pair in a disposable for using blocks.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;
using Launcher.Extensions.Models;
using Utils.Collections;

namespace Launcher.Extensions
{
    [CollectionDataContract]
    public class ObservableExtensionsCollection : ThreadSafeObservableCollection<ExtensionInfo>, INotifyCollectionChanged, INotifyPropertyChanged
    {
        public override event NotifyCollectionChangedEventHandler CollectionChanged
        {
            add { base.CollectionChanged += value; }
            remove { base.CollectionChanged -= value; }
        }

        private bool _enabled = true;

        public bool IsItemPropertyChangeNotificationSuppressed { get; set; }


        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (_enabled)
            {
                base.OnCollectionChanged(e);
            }
        }

        /// <summary>
        /// Property notifications are gated as well, so Count and Item[] changes made while
        /// suppressed are not reported on their own.
        /// </summary>
        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (_enabled)
            {
                base.OnPropertyChanged(e);
            }
        }

        public IDisposable TemporarySuppressNotifications()
        {
            return new D(this);
        }

        public void SuppressNotifications()
        {
            _enabled = false;
        }
        /// <summary>
        /// Re-enables first, because the three notifications below go through the gated overrides
        /// and would otherwise be dropped.
        /// </summary>
        public void ResumeNotifications()
        {
            _enabled = true;
            OnPropertyChanged(new PropertyChangedEventArgs(nameof (Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// Nested scopes are not counted. An inner Dispose resumes notifications and raises the
        /// Reset while an outer scope is still open.
        /// </summary>
        public class D:IDisposable
        {
            private readonly ObservableExtensionsCollection _c;

            public D(ObservableExtensionsCollection c)
            {
                _c = c;
                _c.SuppressNotifications();
            }

            public void Dispose()
            {
                _c.ResumeNotifications();
            }
        }
    }
}
