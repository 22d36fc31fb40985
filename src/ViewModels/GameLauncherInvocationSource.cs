namespace Launcher.ViewModels
{
    /// <summary>
    /// Where a game start came from; its name is sent with the run-game analytics event.
    /// </summary>
    public enum GameLauncherInvocationSource
    {
        PlayButton,
        PlayButtonVanilla,
        PlayButtonPreset,
        JoinServer,
        DirectConnect,
        HostServer
    }
}
