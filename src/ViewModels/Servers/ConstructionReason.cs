namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// Why a join was asked for other than from the server list: a connect parameter on the command
    /// line, a Steam invite, or a join through the Steam client.
    /// </summary>
    public enum ConstructionReason
    {
        ConnectParameter,
        SteamInvite,
        SteamGameJoin
    }
}
