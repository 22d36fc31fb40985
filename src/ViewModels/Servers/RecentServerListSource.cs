/*
 * Fetches server lists through the browser service in two ServerListSource subclasses. One asks
 * for the recent list; the other runs an internet query limited to the servers collected from
 * every unit in a units view model. Each passes the returned future to HookFuture before awaiting
 * its CompletionTask. Cancellation is logged at debug level and other failures are logged as
 * errors. The event-args class only carries a sequence of servers.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Launcher.Steam.Servers;
using log4net;
using Utils;

namespace Launcher.ViewModels.Servers
{
	public class RecentServerListSource : ServerListSource
	{
		private static readonly ILog Logger = LogManager.GetLogger("ServersTabViewModel");

		public RecentServerListSource([NotNull]Func<IServerInfo, ServerRowViewModel> factory, IServerBrowserService ses)
			: base(factory, ses)
		{
		}

		/// <summary>
		/// The method is async void, so the caller cannot observe its exceptions; every failure has
		/// to be caught inside.
		/// </summary>
		protected override async void RefreshAsyncCore(CancellationToken cancellationToken)
		{
			try
			{
			// Because the token is also passed to Task.Run, a token already cancelled throws
			// before the delegate starts. The outer catch handles that case.
			await Task.Run(async delegate
				{
					try
					{
						var future = ServerBrowserService.GetList(ListType.Recent, cancellationToken);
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
				}, cancellationToken);
			}
			catch (OperationCanceledException)
			{
				Logger.DebugFormat("Refresh cancelled");
			}
		}
	}

	public class ServerListSourceExtendedRawEventArgs : EventArgs
	{
		public ServerListSourceExtendedRawEventArgs(System.Collections.Generic.IEnumerable<IServerInfo> server)
		{
			Servers = server;
		}

		public System.Collections.Generic.IEnumerable<IServerInfo> Servers { get; private set; }
	}

	public class UnitsServerListSource : ServerListSource
	{
		private static readonly ILog Logger = LogManager.GetLogger("ServersTabViewModel");
		private readonly Units.IUnitsViewModel _unitsViewModel;

		public UnitsServerListSource([NotNull]Func<IServerInfo, ServerRowViewModel> factory,
			IServerBrowserService ses, Units.IUnitsViewModel unitsViewModel)
			: base(factory, ses)
		{
			_unitsViewModel = unitsViewModel;
		}

		protected override async void RefreshAsyncCore(CancellationToken cancellationToken)
		{
			// With no units view model the refresh does nothing, and no future is hooked.
			if (_unitsViewModel == null)
			{
				return;
			}
			try
			{
				// Flattens the servers of all units into one list. If there are no units, an empty
				// list is still passed on.
				var servers = _unitsViewModel.Units.SelectMany(t => t.Servers).ToList();
				var future = ServerBrowserService.GetList(ListType.Internet, cancellationToken, servers);
				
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
	}
}
