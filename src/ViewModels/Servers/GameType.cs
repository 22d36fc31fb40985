namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// A server's game mode. NotSet means no mode was given, Unknown a mode not listed here; the
    /// Zeus values are the game-master variants of the plain modes.
    /// </summary>
    public enum GameType
    {
        NotSet = 0,
        Unknown,
        CooperativeMission,
        Deathmatch,
        TeamDeathmatch,
        CaptureTheFlag,
        SectorControl,
        CaptureTheIsland,
        RolePlayingGame,
        Sandbox,
        Seize,
        Defend,
        Zeus,
        EndGame,
        Support,
        ApexProtocol,
        KingOfTheHill,
        LastManStanding,
        Survival,
        CombatPatrol,
        Escape,
        Vanguard,
        ZeusCaptureTheFlag,
        ZeusCaptureTheIsland,
        ZeusCooperativeMission,
        ZeusDeathMatch,
        ZeusGameMaster,
        ZeusRolePlayingGame,
        ZeusSectorControl,
        ZeusTeamDeathMatch,
        ZeusVsPlayers,
        ZeusVsZeus
    }
}
