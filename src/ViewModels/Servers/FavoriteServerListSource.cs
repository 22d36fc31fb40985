using System;
using Launcher.Steam.Servers;
using Utils;

namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// Server source listing the player's favourite servers; it is fetched like the Internet list.
    /// </summary>
    public class FavoriteServerListSource : InternetServerListSource
    {
        public FavoriteServerListSource([NotNull] Func<IServerInfo, ServerRowViewModel> factory, IServerBrowserService ses)
            : base(factory, ses, ListType.Favorite)
        {
        }
    }
}
