using System;
using System.Threading;
using log4net;
using Launcher.Steam.Servers;
using Utils;

namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// Server source listing the player's favourite servers.
    /// </summary>
    public class FavoriteServerListSource : ServerListSource
    {
        public FavoriteServerListSource([NotNull] Func<IServerInfo, ServerRowViewModel> factory, IServerBrowserService ses)
            : base(factory, ses)
        {
        }

        /// <summary>
        /// Async void: exceptions cannot reach the caller, so all of them are caught and logged
        /// here.
        /// </summary>
        protected override async void RefreshAsyncCore(CancellationToken cancellationToken)
        {
            try
            {
                var future = ServerBrowserService.GetList(ListType.Favorite, cancellationToken);
                HookFuture(future);
                await future.CompletionTask;
            }
            catch (OperationCanceledException)
            {
                Logger.DebugFormat("Refresh cancelled");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private static readonly ILog Logger = LogManager.GetLogger("ServersTabViewModel");
    }
}
