namespace Launcher.Steam
{
    /// <summary>
    /// Steam app ids of the game's downloadable content.
    /// </summary>
    public enum SteamDlcAppIds : uint
    {
        Zeus = 275700,
        Karts = 288520,
        Helicopters = 304380,
        Marksmen = 332350,
        Apex = 395180,
        Argo = 530700,
        LawsOfWar = 571710,
        Jets = 601670,
        Tanks = 798390
    }
}
