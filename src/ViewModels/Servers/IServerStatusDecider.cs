namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// Judges a server row against the local game and mods.
    /// </summary>
    public interface IServerStatusDecider
    {
        ServerStatusDecision GetServerState(ServerRowViewModel server);
    }
}
