namespace Launcher.Extensions.ViewModels
{
    /// <summary>
    /// The answer to a mod whose libraries don't match the game's bitness.
    /// </summary>
    public enum BitnessResolution
    {
        None,
        Cancel,
        PlayAnyway,
        SwitchTo32BitAndPlay,
        SwitchTo64BitAndPlay
    }
}
