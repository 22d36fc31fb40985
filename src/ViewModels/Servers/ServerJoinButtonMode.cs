namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// What the join button of a server row or of the server-mods dialog offers.
    /// </summary>
    public enum ServerJoinButtonMode
    {
        Join,
        Enabled,
        Locked,
        ExpansionTerrainMissing
    }
}
