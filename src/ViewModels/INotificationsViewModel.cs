namespace Launcher.ViewModels
{
    /// <summary>
    /// The notification bar.
    /// </summary>
    public interface INotificationsViewModel
    {
        void Add(INotificationObject notification);
    }
}
