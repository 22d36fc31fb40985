namespace Launcher
{
    /// <summary>
    /// Reads the launcher's fixed configuration from the application configuration file.
    /// </summary>
    internal interface ILauncherHardConfigProvider
    {
        LauncherHardConfig GetHardConfig();
    }
}
