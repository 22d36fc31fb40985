/*
 * Keeps a list of notifications and shows them one at a time through a view, with commands to step
 * forward and back, dismiss the current one or dismiss all. Add, Remove and Clear queue their
 * changes through the UI context rather than running them inline. Each added notification is
 * subscribed so that running its own action removes it. Collection changes refresh the count flags
 * and the view, position changes update the one-based position, and both then call Update on all
 * four commands.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using SharedResources;
using SharedResources.Mvvm;
using Utils.Threading;

namespace Launcher.ViewModels
{
    public class NotificationsViewModel : ViewModel, INotificationsViewModel
    {
        private bool _hasMoreThanOneNotification;
        private bool _hasAnyNotification;
        /// <summary>
        /// One-based copy of the view's current position for display: with three notifications and
        /// the second current, the view reports 1 and this holds 2; an empty list gives -1, so this
        /// holds 0.
        /// </summary>
        private int _currentPositionForHuman;

        private IContext UIContext { get; set; }

        public ObservableCollection<INotificationObject> Notifications { get; private set; }

        public ListCollectionView NotificationsView { get; private set; }

        public bool HasAnyNotification
        {
            get { return _hasAnyNotification; }
            private set { SetValue(ref _hasAnyNotification, value, "HasAnyNotification"); }
        }

        public bool HasMoreThanOneNotification
        {
            get { return _hasMoreThanOneNotification; }
            private set { SetValue(ref _hasMoreThanOneNotification, value, "HasMoreThanOneNotification"); }
        }

        public int CurrentPositionForHuman
        {
            get { return _currentPositionForHuman; }
            set { SetValue(ref _currentPositionForHuman, value, "CurrentPositionForHuman"); }
        }

        public RelayCommand Next { get; private set; }

        public RelayCommand Previous { get; private set; }

        public RelayCommand Dismiss { get; private set; }

        public RelayCommand DismissAll { get; private set; }

        public NotificationsViewModel(IContext uiContext)
        {
            Notifications = new ObservableCollection<INotificationObject>();
            Notifications.CollectionChanged += NotificationsOnCollectionChanged;

            NotificationsView = new ListCollectionView(Notifications);
            // With no placeholder row, Count and CurrentPosition cover only real notifications, so
            // Count - 1 in the Next checks is the last one.
            NotificationsView.NewItemPlaceholderPosition = NewItemPlaceholderPosition.None;
            NotificationsView.CurrentChanged += NotificationsViewOnCurrentChanged;

            Next = new RelayCommand(() =>
                {
                    if (NotificationsView.CurrentPosition < NotificationsView.Count - 1)
                    {
                        NotificationsView.MoveCurrentToNext();
                    }
                }, () => NotificationsView.CurrentPosition < NotificationsView.Count - 1
            );

            Previous = new RelayCommand(() =>
                {
                    if (NotificationsView.CurrentPosition > 0)
                    {
                        NotificationsView.MoveCurrentToPrevious();
                    }
                }, () => NotificationsView.CurrentPosition > 0
            );

            Dismiss = new RelayCommand(() =>
                {
                    // CurrentItem is null when nothing is current, for example once the list is
                    // empty, and Dismiss then does nothing.
                    var current = ((INotificationObject) NotificationsView.CurrentItem);

                    if (current != null)
                    {
                        Remove(current);
                    }
                }
            );

            DismissAll = new RelayCommand(() => Clear(),
                () => Notifications.Count > 0
            );

            UIContext = uiContext;
        }

        /// <summary>
        /// A notification raises this after its action has run, passing itself as sender, so it is
        /// removed from the list.
        /// </summary>
        private void NotificationObjectOnActionExecuted(object sender, System.EventArgs eventArgs)
        {
            var notificationObject = ((INotificationObject) sender);
            Remove(notificationObject);
        }

        private void NotificationsViewOnCurrentChanged(object sender, System.EventArgs eventArgs)
        {
            // Every command's predicate reads the position or the count, so all four are updated
            // whenever the current item moves.
            CurrentPositionForHuman = NotificationsView.CurrentPosition + 1;
            Next.Update();
            Previous.Update();
            Dismiss.Update();
            DismissAll.Update();
        }

        /// <summary>
        /// A change in Count can enable or disable Next and DismissAll without moving the current
        /// item, so the commands are also updated here.
        /// </summary>
        private void NotificationsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            HasAnyNotification = Notifications.Any();
            HasMoreThanOneNotification = Notifications.Count > 1;
            NotificationsView.Refresh();
            Next.Update();
            Previous.Update();
            Dismiss.Update();
            DismissAll.Update();
        }

        public void Add(INotificationObject notification)
        {
            UIContext.InvokeAsync(() =>
            {
                // Subscribed before the item is added; Remove and Clear detach this handler.
                notification.ActionExecuted += NotificationObjectOnActionExecuted;

                Notifications.Add(notification);
                NotificationsView.Refresh();
                // The newest notification becomes the current one, so it is the one shown.
                NotificationsView.MoveCurrentToLast();
            });
        }

        public void Remove(INotificationObject notification)
        {
            UIContext.InvokeAsync(() =>
            {
                // Detached first so the removed notification no longer keeps a reference to this
                // view model.
                notification.ActionExecuted -= NotificationObjectOnActionExecuted;
                // Moves the current item off the one being removed before it leaves the
                // collection, so the view lands on the following notification (or the preceding
                // one when the last is removed) rather than losing its position.
                if (ReferenceEquals(NotificationsView.CurrentItem, notification))
                {
                    if (NotificationsView.CurrentPosition < NotificationsView.Count - 1)
                    {
                        NotificationsView.MoveCurrentToNext();
                    }
                    else
                    {
                        NotificationsView.MoveCurrentToPrevious();
                    }
                }
                Notifications.Remove(notification);
                NotificationsView.Refresh();
            });
        }

        public void Clear()
        {
            UIContext.InvokeAsync(() =>
                {
                    // Handlers are detached one by one because clearing an ObservableCollection
                    // raises a reset with no list of removed items.
                    foreach (var notificationObject in Notifications)
                    {
                        notificationObject.ActionExecuted -= NotificationObjectOnActionExecuted;
                    }

                    Notifications.Clear();
                    NotificationsView.Refresh();
                }
            );
        }
    }
}
