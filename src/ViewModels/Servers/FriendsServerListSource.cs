using System;
using Launcher.Steam.Servers;
using Utils;

namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// Server source listing the platform's friends servers; it is fetched like the Internet list.
    /// </summary>
    public class FriendsServerListSource : InternetServerListSource
    {
        public FriendsServerListSource([NotNull] Func<IServerInfo, ServerRowViewModel> factory, IServerBrowserService ses)
            : base(factory, ses, ListType.Friends)
        {
        }
    }
}
