namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// The tabs of the server browser. Lan is declared but no tab is created for it.
    /// </summary>
    public enum ServerBrowserTab
    {
        Internet,
        Friends,
        Recent,
        Favorites,
        Lan,
        Units
    }
}
