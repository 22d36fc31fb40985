namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// The operating system a server runs on; Unknown when its tags do not say.
    /// </summary>
    public enum Platform
    {
        Unknown,
        Windows,
        Linux,
        MacOS
    }
}
