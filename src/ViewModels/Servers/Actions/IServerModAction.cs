namespace Launcher.ViewModels.Servers.Actions
{
    /// <summary>
    /// One of the choices the server-mods dialog offers for a mod.
    /// </summary>
    public interface IServerModAction
    {
    }
}
