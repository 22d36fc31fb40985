namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// Marks a server state in which the server cannot be joined; such servers sort last.
    /// </summary>
    public interface IUnableToConnectState
    {
    }
}
