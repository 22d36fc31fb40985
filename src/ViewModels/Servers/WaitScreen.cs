/*
 * Tracks which Steam workshop mods a server join still needs, and exposes one progress row per
 * mod. SubscribeAsync collects pending mod ids from the items' current actions, creates one
 * completion source and row per id, and marks already installed mods done. It then starts the
 * Steam subscriptions. Download-progress events update rows, and mod-synchronized events from the
 * extension manager complete sources. WaitAsync resolves once every source set up by the latest
 * SubscribeAsync has completed.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Launcher.Extensions;
using Launcher.Extensions.Models;
using Launcher.Steam;
using Launcher.ViewModels.Servers.Actions;
using Utils;
using Utils.Threading;

namespace Launcher.ViewModels.Servers
{
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Linq;

	/// <summary>
	///     Contex for holder of installation state for server
	/// </summary>
	internal class WaitScreen
	{
		#region Fields

		/// <summary>
		/// Keyed by Steam published id. Each entry completes when that mod is installed.
		/// SubscribeAsync replaces the whole dictionary, and the event handlers and WaitAsync read
		/// whichever instance is current.
		/// </summary>
		private IDictionary<ulong, TaskCompletionSource<object>> _completionSources = new Dictionary<ulong, TaskCompletionSource<object>>();
		private readonly IContext _uiContext;
		private CancellationToken _token;
		private readonly IExtensionManager _extensionManager;
		private ISteamUgcDownloadManager _steamUgcDownloadManager;
		private readonly CancellationTokenSource _cts = new CancellationTokenSource();

		#endregion

		#region Constructors

		/// <summary>
		/// Handlers are attached here, so progress and sync events are observed for the object's
		/// whole lifetime, including before any SubscribeAsync call.
		/// </summary>
		public WaitScreen(IExtensionManager extensionManager, ISteamUgcDownloadManager ugcDownloadManager, IContext uiContext)
		{
			_extensionManager = extensionManager;
			_steamUgcDownloadManager = ugcDownloadManager;
			_uiContext = uiContext;

			Items = new ObservableCollection<WaitScreenItemViewModel>();
			_steamUgcDownloadManager.UgcDownloadProgressChanged += (sender, args) =>
			{
				// Progress events can arrive before SubscribeAsync has filled _completionSources;
				// until then the dictionary is empty and no item matches.
				if (_completionSources.ContainsKey(args.PublishedId))
				{
					// This lookup runs on the event's thread, and only the row mutation below is
					// marshalled to the UI context.
					var item = Items.FirstOrDefault(t => t.PublishedId == args.PublishedId);
					if (item != null)
					{
						_uiContext.Invoke(() =>
						{
							item.Status = WaitScreenItemStatus.Downloading;
							item.SetProgress(args.Progress.Percentage);
						});
					}
				}
			};

			_steamUgcDownloadManager.UgcDownloadComplete += (sender, args) =>
			{
				var hasValue = _completionSources.ContainsKey(args.PublishedId);
			};

			_token = _cts.Token;
			// The callback reads the field when cancellation fires, so it cancels the sources from
			// the most recent SubscribeAsync.
			_token.Register(() =>
			{
				// ReSharper disable once HeapView.PossibleBoxingAllocation
				foreach (var pair in _completionSources)
				{
					pair.Value.TrySetCanceled();
				}
			});

			extensionManager.ModSynchronized += ExtensionManagerOnModSynchronized;
		}
		#endregion

		#region Nested Types
		/// <summary>
		/// Lets Distinct treat two subscribe actions with the same SteamId as duplicates, even when
		/// they are different instances.
		/// </summary>
		private class SubscribeAndLoadActionByIdEqualityComparer : IEqualityComparer<SubscribeAndLoadAction>
		{
			#region Implementation of IEqualityComparer<in SubscribeAndLoadAction>
			public bool Equals([CanBeNull] SubscribeAndLoadAction x, [CanBeNull] SubscribeAndLoadAction y)
			{
				if (ReferenceEquals(x, y))
				{
					return true;
				}

				if (ReferenceEquals(x, null) || ReferenceEquals(y, null))
				{
					return false;
				}

				return x.SteamId == y.SteamId;
			}

			/// <summary>
			/// Null maps to 0, consistent with Equals treating two nulls as equal.
			/// </summary>
			public int GetHashCode([CanBeNull] SubscribeAndLoadAction obj)
			{
				if (obj != null) return obj.SteamId.GetHashCode();
				return 0;
			}
			#endregion
		}
		#endregion
		public ObservableCollection<WaitScreenItemViewModel> Items { get; private set; }

		public async Task WaitAsync()
		{
			// Over an empty dictionary this completes immediately. The set of tasks is taken when
			// the call is made.
			await Task.WhenAll(_completionSources.Select(t => t.Value.Task));
		}

		public async Task<bool> SubscribeAsync(IList<ServerModsListItemViewModel> requiredItems, IList<ServerModsListItemViewModel> additionalItems,
			IList<ServerModsListItemViewModel> unsupportedItems, ILauncherSteamFacade steamFacade)
		{
			// Caps the subscription requests at 20 seconds through the token passed to the facade.
			var cts = new CancellationTokenSource(TimeSpan.FromSeconds(20));
			var subscribeActions = (from t in requiredItems.Concat(additionalItems)
									let t1 = t.CurrentAction as SubscribeAndLoadAction
									where t1 != null
									select t1).ToList();

			var loadActions = (from t in requiredItems.Concat(additionalItems).Concat(unsupportedItems)
							   let t1 = t.CurrentAction as LoadFromLibraryAction
							   where t1 != null
							   select t1).ToList();

			// Keeps only library loads whose extension is a Steam addon. Only these have a
			// published id to wait on.
			var idsPairs = loadActions
				.Where(t => t.Extension != null && t.Extension.Identifier is SteamAddonIdentifier)
				.ToList();

			// Distinct keeps the first action per SteamId, so the ToDictionary below cannot hit a
			// duplicate key.
			var uniqueSubscribeActions = subscribeActions.Distinct(new SubscribeAndLoadActionByIdEqualityComparer());

			var temp = uniqueSubscribeActions.ToDictionary(t => t.SteamId, t => t.DisplayName);
			var notSubscribedLoadActionsWithSteamId = idsPairs.Where(t => t.Extension != null && !t.Extension.IsInstalled && t.Extension.Identifier is SteamAddonIdentifier);

			// Merges uninstalled Steam library mods into the map, and the subscribe name wins on
			// clashes. Example: subscribe actions for id 5 twice and loads for ids 5 and 7 give
			// {5, 7}, with 5 named by the first subscribe action.
			foreach (var loadAction in notSubscribedLoadActionsWithSteamId)
			{
				var publishId = ((SteamAddonIdentifier)loadAction.Extension.Identifier).PublishId;
				if (!temp.ContainsKey(publishId))
				{
					temp.Add(publishId, loadAction.Extension.DisplayName);
				}
			}

			_completionSources = temp.ToDictionary(t => t.Key, t => new TaskCompletionSource<object>(t));
			var temp2 = new List<WaitScreenItemViewModel>(temp.Select(modPair => new WaitScreenItemViewModel { PublishedId = modPair.Key, ModName = modPair.Value }));
			foreach (var pair in _completionSources)
			{
				foreach (var extension in _extensionManager.ObservableExtensions)
				{
					// Matching relies on the identifier's Equals against a freshly built
					// identifier. Already installed mods complete at once, so WaitAsync does not
					// block on them.
					if (extension.Identifier.Equals(new SteamAddonIdentifier(pair.Key)) && extension.IsInstalled)
					{
						pair.Value.TrySetResult(true);
						// ReSharper disable once AccessToModifiedClosure
						var viewModel = temp2.Find(t => t.PublishedId == pair.Key);
						if (viewModel != null)
						{
							viewModel.Status = WaitScreenItemStatus.Installed;
						}
					}
				}
			}

			// The rows are built off-thread, and only the collection swap runs on the UI context.
			_uiContext.Invoke(() => Items.SetRange(temp2));

			try
			{
				var tasksWithRequests = subscribeActions.Select(t => new
				{
					t,
					subscribeTask = steamFacade.SubscribeAsync(t.SteamId, cts.Token)
				}).Select(a => Tuple.Create(a.subscribeTask, a.t)).ToArray();

				// Awaiting throws if any subscription faults or is canceled.
				await Task.WhenAll(tasksWithRequests.Select(t => t.Item1));

				return true;
			}
			catch (TaskCanceledException)
			{
				// A canceled subscription, such as after the 20-second limit, reports false. Other
				// exceptions propagate to the caller.
				return false;
			}
		}

		/// <summary>
		/// Completes a pending source and marks its row Installed when a Steam mod finishes
		/// synchronizing as installed. Ids not in the current dictionary are ignored.
		/// </summary>
		private void ExtensionManagerOnModSynchronized(object sender, ModSynchronizedArgs e)
		{
			var steamId = e.Extension.Identifier as SteamAddonIdentifier;
			if (steamId != null)
			{
				if (_completionSources.ContainsKey(steamId.PublishId))
				{
					if (e.Extension.IsInstalled)
					{
						_completionSources[steamId.PublishId].TrySetResult(true);
						var viewModel = Items.FirstOrDefault(t => t.PublishedId == steamId.PublishId);
						if (viewModel != null)
						{
							_uiContext.Invoke(() => viewModel.Status = WaitScreenItemStatus.Installed);
						}
					}
				}
			}
		}
	}
}
