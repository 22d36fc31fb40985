namespace Launcher.ViewModels
{
    /// <summary>
    /// Gives the game's command line made from the parameters page.
    /// </summary>
    public interface ILegacyGameParametersProvider
    {
        string GetCommandLine(GamePlatform platform);

        GamePlatform GetCurrentPlatform();
    }
}
