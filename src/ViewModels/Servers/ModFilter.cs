namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// The "modsfilter" criterion of a server filter. No value is named yet.
    /// </summary>
    public enum ModFilter
    {
    }
}
