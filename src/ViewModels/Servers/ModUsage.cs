namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// The "mods" criterion of a server filter. No value is named yet.
    /// </summary>
    public enum ModUsage
    {
    }
}
