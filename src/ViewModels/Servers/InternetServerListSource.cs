/*
 * Fetches one server browser list type through the browser service, Internet unless a derived
 * class picks another, and hands the result to the base source; cancellation and errors end in the
 * log.
 */
using System;
using System.Threading;
using log4net;
using Launcher.Steam.Servers;
using Utils;

namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// Server source listing the Internet servers, or, for a derived source, the servers of
    /// another list of the server browser.
    /// </summary>
    public class InternetServerListSource : ServerListSource
    {
        private readonly ListType _listType;

        public InternetServerListSource([NotNull] Func<IServerInfo, ServerRowViewModel> factory, IServerBrowserService ses)
            : this(factory, ses, ListType.Internet)
        {
        }

        /// <summary>
        /// Derived sources such as the favourites source pass their own list type here.
        /// </summary>
        protected InternetServerListSource([NotNull] Func<IServerInfo, ServerRowViewModel> factory, IServerBrowserService ses, ListType listType)
            : base(factory, ses)
        {
            _listType = listType;
        }

        /// <summary>
        /// Declared async void, so no caller can await it; each exception is therefore caught here
        /// rather than left to escape the method.
        /// </summary>
        protected override async void RefreshAsyncCore(CancellationToken cancellationToken)
        {
            try
            {
                var future = ServerBrowserService.GetList(_listType, cancellationToken);
                HookFuture(future);
                await future.CompletionTask;
            }
            catch (OperationCanceledException)
            {
                // Cancelling is expected, so it is only logged at debug level.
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
