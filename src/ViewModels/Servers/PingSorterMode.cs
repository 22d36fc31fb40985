namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// The column the server list is sorted by (see <see cref="PingSorter"/>); None keeps the
    /// order the servers arrived in.
    /// </summary>
    public enum PingSorterMode
    {
        None,
        Ping,
        ServerName,
        ServerState,
        GameType,
        MissionName,
        RelativeFullness,
        CurrentPlayers,
        MaxPlayers
    }
}
