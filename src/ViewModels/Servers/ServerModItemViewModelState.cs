namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// How a row of the server-mods dialog stands against the server.
    /// </summary>
    public enum ServerModItemViewModelState
    {
        Ok,
        SignatureMatch
    }
}
