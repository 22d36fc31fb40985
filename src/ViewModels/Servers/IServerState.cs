namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// The state of a server as decided by an <see cref="IServerStatusDecider"/>; each state is a
    /// class of its own, told apart by its type.
    /// </summary>
    public interface IServerState
    {
    }
}
