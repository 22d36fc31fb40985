namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// How the server-mods dialog was closed: cancelled, to join the server, or to change the
    /// loaded mods by hand.
    /// </summary>
    public enum ServerModsListDialogResult
    {
        None,
        Join,
        ChangeMods
    }
}
