namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// The state of one mod on the wait screen.
    /// </summary>
    public enum WaitScreenItemStatus
    {
        Downloading,
        Installed
    }
}
