namespace Launcher.ViewModels
{
    /// <summary>
    /// One state of the main progress bar; the type tells the state, Progress (0 to 100) how far
    /// it has come.
    /// </summary>
    public interface IProgressBarStatus
    {
        double Progress { get; }
    }
}
