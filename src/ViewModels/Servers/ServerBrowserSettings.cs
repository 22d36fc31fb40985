namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// The saved settings of the server browser tabs (ServerBrowser.Settings.json).
    /// </summary>
    public class ServerBrowserSettings
    {
        public ServerBrowserTabSettings InternetTab { get; set; }

        public ServerBrowserTabSettings FriendsTab { get; set; }

        public ServerBrowserTabSettings RecentTab { get; set; }

        public ServerBrowserTabSettings FavoritesTab { get; set; }

        public ServerBrowserTabSettings UnitsTab { get; set; }
    }
}
