namespace Launcher.Steam
{
    /// <summary>
    /// How often the facade's runner ticks the Steam client.
    /// </summary>
    public enum SteamFacadeUpdateSpeed
    {
        Normal = 0,
        Slow = 1
    }
}
