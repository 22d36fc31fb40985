namespace Launcher
{
    /// <summary>
    /// Which of the game's executables runs: the 32-bit or the 64-bit one.
    /// </summary>
    public enum GamePlatform
    {
        Windows32,
        Windows64
    }
}
