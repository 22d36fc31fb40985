namespace Launcher.Steam.Servers
{
    /// <summary>
    /// A server's difficulty preset, as the number in its rules.
    /// </summary>
    public enum Difficulty
    {
        Recruit = 0,
        Regular = 1,
        Veteran = 2,
        Custom = 3
    }
}
