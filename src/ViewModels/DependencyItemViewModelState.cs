namespace Launcher.ViewModels
{
    /// <summary>
    /// State of one dependency row.
    /// </summary>
    public enum DependencyItemViewModelState
    {
        Ok,
        NotSubscribed,
        NotLoaded,
        Subscribed,
        Unsubscribed
    }
}
