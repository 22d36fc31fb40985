namespace Launcher
{
    /// <summary>
    /// A server's AI skill preset, as the number in its rules.
    /// </summary>
    public enum AiLevel
    {
        Novice = 0,
        Normal = 1,
        Expert = 2,
        Custom = 3,
        Standard = 4
    }
}
