/*
 * Collects Steam item details for a set of missing dependencies and for their own missing
 * children, then lets the user subscribe to all of them at once. The constructor starts Load
 * without awaiting it. ViewName stays "Loading" until MissingDependencies is filled, then becomes
 * "Items". SubscribeAll runs one subscription per item in parallel and raises RequestClose once
 * all finish or 30 seconds pass.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Launcher.Extensions;
using Launcher.Extensions.Models;
using Launcher.Steam;
using SharedResources;
using SharedResources.Mvvm;
using Utils;

namespace Launcher.ViewModels
{
	public class MissingDependencyBatchSubscribeViewModel : ViewModel, IRequestCloseViewModel
	{
		/// <summary>
		/// Grows during Load as newly found children are added. Every node's Identifier must be a
		/// SteamAddonIdentifier, or the casts throw.
		/// </summary>
		private readonly ISet<DependencyNode> _nodes;
		private readonly ILauncherSteamFacade _steamFacade;
		private readonly IExtensionManager _extensionManager;

		public ObservableCollection<MissingDependencyItemViewModel> MissingDependencies { get; private set; }
		public ICommand SubscribeAll { get; private set; }

		[NotNull]
		public string ViewName
		{
			get { return GetValue(ViewNameProperty); }
			set { SetValue(ViewNameProperty, value); }
		}
		private readonly NotifyingProperty<string> ViewNameProperty = N.Create(() => default(MissingDependencyBatchSubscribeViewModel).ViewName, "Loading");

		public MissingDependencyBatchSubscribeViewModel([NotNull] IEnumerable<DependencyNode> nodes, [NotNull] ILauncherSteamFacade steamFacade, [NotNull] IExtensionManager extensionManager)
		{
			_nodes = nodes.ToHashSet();
			_steamFacade = steamFacade;
			_extensionManager = extensionManager;
			MissingDependencies = new ObservableCollection<MissingDependencyItemViewModel>();
			SubscribeAll = new RelayCommand(async () =>
			{
				var cts = new CancellationTokenSource(TimeSpan.FromSeconds(30));
				var ct = cts.Token;
				var tasks = MissingDependencies.Select(itemViewModel => Task.Run(async () =>
					{
						var identifier = (SteamAddonIdentifier)itemViewModel.Identifier;
						itemViewModel.IsSubscribed = await _steamFacade.SubscribeAsync(identifier.PublishId);
					}, ct)).ToList();

				// The wait ends when all subscriptions finish or the token fires, whichever comes
				// first. The token is not passed to SubscribeAsync, so subscriptions still running
				// after the timeout go on and may set IsSubscribed after the close request.
				await Task.WhenAny(Task.WhenAll(tasks), ct.AsTask());

				RequestClose.Raise(this);
			});

			Load();
		}

		public event EventHandler RequestClose;

		private async void Load()
		{
			var pendingIds = new HashSet<ulong>(_nodes.Select(t => ((SteamAddonIdentifier)t.Identifier).PublishId).ToArray());
			// Makes at most three detail requests: the given items, their missing children, and
			// those children's missing children. Children found in the third reply are never
			// fetched.
			for (var i = 0; i < 3 && pendingIds.Any(); ++i)
			{
				var reply = await _steamFacade.RequestUgcDetailAsync(pendingIds.ToArray(), UgcDetailRequestFlags.Children);
				var ids = new HashSet<ulong>();
				foreach (var file in reply.List)
				{
					// Reuses an existing node, so an item reported again is not added twice.
					var node = _nodes.FirstOrDefault(x => ((SteamAddonIdentifier)x.Identifier).PublishId == file.PublishedId);
					if (node == null)
					{
						node = DependencyNode.From(new SteamAddonIdentifier(file.PublishedId));
						_nodes.Add(node);
					}

					node.Author = file.Author;
					node.DisplayName = file.Title;
					node.SizeInBytes = file.FileSize;
					if (file.ChildrenIds.Any())
					{
						var installed = _extensionManager.ObservableExtensions.ToSyncArray();
						var installedSteamIds = installed.Select(t => t.Identifier).OfType<SteamAddonIdentifier>().Select(t => t.PublishId);
						// Drops children already requested this round or installed as Steam
						// extensions. For example, children {B, C} with B installed leave only C
						// for the next round.
						var missingIds = file.ChildrenIds.Except(pendingIds).Except(installedSteamIds);
						foreach (var childId in missingIds)
						{
							ids.Add(childId);
						}
					}
				}

				// This set is empty when no new child is missing, which ends the loop early.
				pendingIds = ids;
			}

			foreach (var node in _nodes)
			{
				var vm = new MissingDependencyItemViewModel(node.Identifier, node.DisplayName, node.Author, "URL", node.SizeInBytes, _steamFacade);
				MissingDependencies.Add(vm);
			}

			ViewName = "Items";
		}
	}
}
