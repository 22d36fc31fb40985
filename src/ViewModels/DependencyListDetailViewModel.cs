/*
 * Builds the dependency list for one extension and lets the user subscribe to missing dependencies
 * and request that they be loaded. The constructor seeds the direct dependency nodes and hooks two
 * manager events, but it does not populate the list. Filling happens in ReloadItems, which runs
 * from ForceReloadItems, from an extension-list change, and at the end of subscribe-all. When
 * Steam is reachable, ReloadItems first widens the node set by querying workshop details up to
 * three levels deep. It then merges nodes into RequiredExtensions, removes the extension itself,
 * sorts, recomputes counts, and sets per-item state and the view name on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Launcher.Configuration;
using Launcher.Extensions;
using Launcher.Extensions.Models;
using Launcher.Steam;
using SharedResources;
using SharedResources.Mvvm;
using Utils;
using Utils.Presentation;

namespace Launcher.ViewModels
{
    public class DependencyListDetailViewModel : ViewModel, IRequestCloseViewModel, IDisposable
    {
        /// <summary>
        /// The view name constants drive which panel is shown. Loading is set in the constructor,
        /// Working during subscribe-all, and Items or NoItems after every reload.
        /// </summary>
        public const string LoadingViewName = "Loading";

        public const string WorkingViewName = "Working";
        
        public const string ItemsViewName = "Items";

        public const string NoItemsViewName = "NoItems";

        private readonly ExtensionInfo _extensionInfo;
        private readonly IExtensionManager _extensionManager;
        private readonly ILoadedExtensionsManager _loadManager;
        /// <summary>
        /// Holds only the inspected extension's own identifier. Items matching it are removed after
        /// each reload, so a dependency chain leading back to the extension never lists it.
        /// </summary>
        private readonly IEnumerable<IAddonIdentifier> _originators;
        /// <summary>
        /// Direct dependencies taken from the extension's definitions. ReloadItems copies this set
        /// before querying Steam, so nodes found deeper in the tree never enter it. The node
        /// objects are shared, though, so metadata the query writes onto them persists across
        /// reloads.
        /// </summary>
        private readonly ISet<DependencyNode> _requiredDependencies;
        private readonly ILauncherSteamFacade _steamFacade;
        private ISet<DependencyNode> _originallyAvailableNotLoaded;
        private ISet<DependencyNode> _originallyMissing;

        private readonly SemaphoreSlim _extensionListSemaphoreSlim = new SemaphoreSlim(0, 1);

        private readonly NotifyingProperty<bool> IsAnyModMissingProperty = N.Create<bool>(nameof(IsAnyModMissing), false);
        private readonly NotifyingProperty<bool> IsAnyModNotLoadedProperty = N.Create<bool>(nameof(IsAnyModNotLoaded), false);
        private readonly NotifyingProperty<bool> IsDataLiveProperty = N.Create<bool>(nameof(IsDataLive), false);
        private readonly NotifyingProperty<bool> IsLoadedProperty = N.Create<bool>(nameof(IsLoaded), false);
        private readonly NotifyingProperty<bool> IsProblemFixableProperty = N.Create<bool>(nameof(IsProblemFixable), false);

        private readonly NotifyingProperty<int> MissingModsCountProperty = N.Create<int>(nameof(MissingModsCount), 0);
        private readonly NotifyingProperty<int> NotLoadedModsCountProperty = N.Create<int>(nameof(NotLoadedModsCount), 0);

        private readonly NotifyingProperty<string> ViewNameProperty = N.Create<string>(nameof(ViewName), null);

        /// <summary>
        /// Occurs when view should request to be closed. View implementation should handle this event and disconnect instance of this object from DataContext in XAML,
        /// and close actual window.
        /// </summary>
        public event EventHandler RequestClose;

        /// <summary>
        /// Items are created and updated in ReloadItems. Entries from earlier reloads stay in the
        /// list and are re-evaluated rather than rebuilt.
        /// </summary>
        public ObservableCollection<DependencyItemViewModel> RequiredExtensions { get; set; }

        public ICollectionView RequiredExtensionsView { get; set; }

        public ICommand SubscribeAll { get; private set; }

        public ICommand CancelCommand { get; private set; }

        public ICommand Subscribe { get; private set; }

        public ICommand ShowWebPage { get; private set; }

        /// <summary>
        /// Set by DoRequestClose just before RequestClose is raised. The cancel command stores 0.
        /// </summary>
        public int Result { get; set; }

        /// <summary>
        /// After each reload this is true exactly when at least one item remains once the extension
        /// itself has been removed.
        /// </summary>
        public bool ShouldBeDisplayed { get; set; }

        public string ViewName
        {
            get { return this.GetValue(this.ViewNameProperty); }
            set { this.SetValue(this.ViewNameProperty, value, false); }
        }

        public bool IsAnyModMissing
        {
            get { return this.GetValue(this.IsAnyModMissingProperty); }
            set { this.SetValue(this.IsAnyModMissingProperty, value, false); }
        }

        /// <summary>
        /// Starts true. Each reload sets it true only if the Steam client is running, initialized
        /// and online. It also gates the single Subscribe command.
        /// </summary>
        public bool IsDataLive
        {
            get { return this.GetValue(this.IsDataLiveProperty); }
            set { this.SetValue(this.IsDataLiveProperty, value, false); }
        }

        /// <summary>
        /// Whether the inspected extension itself is loaded. Items count as NotLoaded problems only
        /// while this is true.
        /// </summary>
        public bool IsLoaded
        {
            get { return this.GetValue(this.IsLoadedProperty); }
            set { this.SetValue(this.IsLoadedProperty, value, false); }
        }

        public bool IsAnyModNotLoaded
        {
            get { return this.GetValue(this.IsAnyModNotLoadedProperty); }
            set { this.SetValue(this.IsAnyModNotLoadedProperty, value, false); }
        }

        public int MissingModsCount
        {
            get { return this.GetValue(this.MissingModsCountProperty); }
            set { this.SetValue(this.MissingModsCountProperty, value, false); }
        }

        public int NotLoadedModsCount
        {
            get { return this.GetValue(this.NotLoadedModsCountProperty); }
            set { this.SetValue(this.NotLoadedModsCountProperty, value, false); }
        }

        public bool IsProblemFixable
        {
            get { return this.GetValue(this.IsProblemFixableProperty); }
            set { this.SetValue(this.IsProblemFixableProperty, value, false); }
        }

        public DependencyListDetailViewModel([NotNull] ExtensionInfo extensionInfo, [NotNull] ILauncherSteamFacade steamFacade, [NotNull]IExtensionManager extensionManager, [NotNull]ILoadedExtensionsManager loadManager)
        {
            if (extensionInfo == null) throw new ArgumentNullException(nameof(extensionInfo));
            if (steamFacade == null) throw new ArgumentNullException(nameof(steamFacade));
            if (extensionManager == null) throw new ArgumentNullException(nameof(extensionManager));
            if (loadManager == null) throw new ArgumentNullException(nameof(loadManager));

            this.IsDataLive = true;
            this.ViewName = LoadingViewName;
            this.RequiredExtensions = new ObservableCollection<DependencyItemViewModel>();
            // The identifier must be a SteamAddonIdentifier. The cast throws for any other kind.
            this._originators = new[] {(SteamAddonIdentifier) extensionInfo.Identifier};
            this._extensionInfo = extensionInfo;
            this._steamFacade = steamFacade;
            this._requiredDependencies = new HashSet<DependencyNode>();
            this._requiredDependencies.AddRange(extensionInfo.DependencyDefinitions.Select(t => DependencyNode.From((SteamDependencyInfo) t)));

            this._extensionManager = extensionManager;
            this._loadManager = loadManager;
            this._extensionManager.ExtensionsListChanged += this.ExtensionManagerOnExtensionsListChanged;
            this._loadManager.LoadedExtensionsListChanged += this.ExtensionManagerOnLoadedExtensionsListChanged;

            // A dependency counts as available when an installed extension has an equal
            // identifier. Missing is the remainder of the required set.
            var originallyAvailable = this._requiredDependencies.Where(reqExt => this._extensionManager.ObservableExtensions.Any(t => Equals(t.Identifier, reqExt.Identifier))).ToHashSet();
            this._originallyMissing = this._requiredDependencies.Except(originallyAvailable).ToHashSet();
            // Built from every required dependency, available or not, whose identifier the load
            // manager reports as not loaded.
            this._originallyAvailableNotLoaded = this._requiredDependencies.Where(reqExt => !this._loadManager.IsLoaded(reqExt.Identifier)).ToHashSet();

            this.SubscribeAll = new RelayCommand(this.SubscribeAllDependenciesExecute);
            // SubscribeAll has no can-execute check, while Subscribe is enabled only while
            // IsDataLive is true.
            this.Subscribe = new RelayCommand<DependencyItemViewModel>(this.SubscribeSingleDependencyExecute, (livm) => this.IsDataLive);

            this.CancelCommand = new RelayCommand<object>(o => this.DoRequestClose(0));

            // Items without a URL, such as those built from non-Steam identifiers in
            // CreateMissingDependencyItemViewModel, leave this command disabled.
            this.ShowWebPage = new RelayCommand<DependencyItemViewModel>(o => BrowserUtils.TryOpenUrl(o.Url), (o) => o != null && !string.IsNullOrWhiteSpace(o.Url));
        }

        /// <summary>
        /// Subscribes one item and marks it subscribed only when the facade reports success. It
        /// does not reload, so counts and state stay as they were until the next reload.
        /// </summary>
        private async void SubscribeSingleDependencyExecute(DependencyItemViewModel livm)
        {
            bool eq = await this._steamFacade.SubscribeAsync(((SteamAddonIdentifier)livm.Identifier).PublishId);
            if (eq)
            {
                livm.IsSubscribed = true;
            }
        }

        private async void SubscribeAllDependenciesExecute()
        {
            this.IsAnyModMissing = false;
            this.ViewName = WorkingViewName;
            // Bounds the whole batch to 30 seconds. The token is passed only to Task.Run, so a
            // SubscribeAsync call that has already started is not cancelled. After the timeout the
            // method moves on while such a call may still complete later and set its item's flags.
            CancellationTokenSource cts = new CancellationTokenSource(TimeSpan.FromSeconds(30));

            var ct = cts.Token;

            Func<DependencyItemViewModel, Task> subscribeTask = (itemViewModel) =>
            {
                return Task.Run(async () =>
                {
                    bool subscribeResult = await this._steamFacade.SubscribeAsync(((SteamAddonIdentifier)itemViewModel.Identifier).PublishId);
                    // Both flags take the subscribe result, so a failed subscription clears them
                    // again.
                    itemViewModel.IsSuperSubscribed = subscribeResult;
                    itemViewModel.IsSuperLoaded = subscribeResult;
                }, ct);
            };

            // Only items that are checkable, checked and not yet subscribed are sent to Steam.
            // Subscribed items are skipped here and handled by the lazy-load step below.
            var awaitableTasks = this.RequiredExtensions.Where(t => t.IsCheckable && t.IsChecked && !t.IsSubscribed).Select(subscribeTask).ToList();

            // wait for all tasks to finish or timeout (whichever comes first)
            await Task.WhenAny(Task.WhenAll(awaitableTasks), ct.AsTask());

            // Picks the checked, checkable items whose IsSubscribed is true at this point. These
            // are typically subscribed but unloaded items, which ReloadItems makes checkable only
            // while the parent extension is loaded.
            var requestLazyLoadTasks = this.RequiredExtensions.Where(t => t.IsCheckable && t.IsChecked && t.IsSubscribed).ToList();
            this._loadManager.RequestLazyLoad(requestLazyLoadTasks.Select(t => t.Identifier));

            foreach (var x in requestLazyLoadTasks)
            {
                x.IsSuperLoaded = true;
            }

            // Rebuilds the list, which also replaces the Working view with Items or NoItems.
            await this.ReloadItems();
        }

        /// <summary>
        /// Refreshes only each item's IsLoaded flag. Counts, State and IsProblemFixable are left
        /// untouched until the next full reload.
        /// </summary>
        private void ExtensionManagerOnLoadedExtensionsListChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.UpdateIsLoadedStatus();
        }

        private void UpdateIsLoadedStatus()
        {
            foreach (var requiredExtension in this.RequiredExtensions)
            {
                requiredExtension.IsLoaded = this._loadManager.IsLoaded(requiredExtension.Identifier);
            }
        }

        private void DoRequestClose(int code)
        {
            this.Result = code;
            this.RequestClose.Raise(this, EventArgs.Empty);
        }

        private async void ExtensionManagerOnExtensionsListChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (this._extensionListSemaphoreSlim.CurrentCount == 0)
            {
                this._extensionListSemaphoreSlim.Release();
            }

            await this.ReloadItems();
        }

        /// <summary>
        /// Public entry point for a reload. Because the constructor never loads items, the view
        /// remains on Loading until this or an extension-list change runs.
        /// </summary>
        public async Task ForceReloadItems()
        {
            await this.ReloadItems();
        }

        private async Task ReloadItems()
        {
            List<ExtensionInfo> allExtensions = this._extensionManager.ObservableExtensions.ToList();
            int level = 0;

            // Copies set membership only, so nodes added by the Steam query stay local to this
            // reload.
            var dependecyNodeForestMissing = new HashSet<DependencyNode>(this._requiredDependencies);
            var ids = new HashSet<ulong>(dependecyNodeForestMissing.Select(t => ((SteamAddonIdentifier)t.Identifier).PublishId));

            // Without all three Steam conditions, no workshop metadata is fetched. Nodes then keep
            // whatever DisplayName they already carry, and a node with a blank DisplayName is
            // later skipped as a missing entry.
            if (this._steamFacade.IsSteamClientRunning && this._steamFacade.IsSteamInitialized && this._steamFacade.IsOnline)
            {
                await QuerySteamForDependencies(level, ids, dependecyNodeForestMissing, allExtensions);
                this.IsDataLive = true;
            }
            else
            {
                this.IsDataLive = false;
            }

            // The same availability rule as in the constructor, applied to the widened node set.
            // It uses the snapshot taken at the start of the reload.
            var availableDependencies = dependecyNodeForestMissing.Where(reqExt => allExtensions.Any(t => Equals(t.Identifier, reqExt.Identifier))).ToHashSet();
            var missingDependencies = dependecyNodeForestMissing.Except(availableDependencies).ToHashSet();
            var intersection = missingDependencies.Intersect(availableDependencies);
            var fixedMissing = dependecyNodeForestMissing.Union(intersection).ToHashSet();

            // Runs before new items are appended. It updates items from earlier reloads, whereas
            // items created on the next lines start with IsSubscribed false.
            this.UpdateSubscriptionStatusForItems(allExtensions);

            // A missing node is turned into a new item only when it has a non-blank display name
            // and no existing item shares its identifier.
            var missingEntries = missingDependencies.Where(this.IsValidMissingEntry);
            this.RequiredExtensions.AddRange(missingEntries.Select(this.CreateMissingDependencyItemViewModel));

            // IsExtraEntry is true only when no current item has the node's identifier.
            // A node may carry no extension, which is why the extension is looked up again
            // below and skipped if none is found.
            var extraSubscribedEntries = fixedMissing.Where(this.IsExtraEntry);

            foreach (var dependencyNode in extraSubscribedEntries)
            {
                ExtensionInfo ei = dependencyNode.Extension;
                if (ei == null)
                {
                    ei = allExtensions.FirstOrDefault(t => Equals(t.Identifier, dependencyNode.Identifier));
                }
                if (ei != null)
                {
                    this.RequiredExtensions.Add(DependencyItemViewModel.FromExtension(ei));
                }
            }

            this.RequiredExtensions.RemoveWhere(this.IsOriginatorEntry);

            // sort items by name
            this.RequiredExtensions.Sort(t => t.DisplayName);

            this.UpdateIsLoadedStatus();

            // For example, with three items where one is unsubscribed and one is subscribed but
            // unloaded, MissingModsCount is 1 and NotLoadedModsCount is 1.
            this.MissingModsCount = this.RequiredExtensions.Count(t => !t.IsSubscribed);
            this.NotLoadedModsCount = this.RequiredExtensions.Count(t => t.IsSubscribed && !t.IsLoaded);

            this.IsAnyModMissing = this.MissingModsCount > 0;
            this.IsAnyModNotLoaded = this.NotLoadedModsCount > 0;
            this.IsLoaded = this._loadManager.IsLoaded(this._extensionInfo.Identifier);
            this.ShouldBeDisplayed = this.RequiredExtensions.Any();

            // Everything inside runs on the UI thread. This includes the final IsChecked,
            // IsCheckable and State values and the view switch.
            Execute.OnUIThread(() =>
            {
                this.ViewName = this.RequiredExtensions.Any() ? ItemsViewName : NoItemsViewName;

                CommandManager.InvalidateRequerySuggested();
                foreach (var requiredExtension in this.RequiredExtensions)
                {
                    // An item is checkable if it is unsubscribed, or if it is subscribed but
                    // unloaded while the parent extension is loaded. A subscribed item under an
                    // unloaded parent is therefore never checkable.
                    requiredExtension.IsCheckable = !requiredExtension.IsSubscribed || (this.IsLoaded && !requiredExtension.IsLoaded);
                    requiredExtension.IsChecked = true;

                    if (!requiredExtension.IsSubscribed)
                    {
                        requiredExtension.State = DependencyItemViewModelState.NotSubscribed;
                        continue;
                    }

                    // NotLoaded is reported only while the parent is loaded. Otherwise a
                    // subscribed item is Ok even if it is not loaded.
                    if (!requiredExtension.IsLoaded && this.IsLoaded)
                    {
                        requiredExtension.State = DependencyItemViewModelState.NotLoaded;
                        continue;
                    }

                    requiredExtension.State = DependencyItemViewModelState.Ok;
                }

                // Fixable means something is missing, or something is unloaded while the parent is
                // loaded. This mirrors the checkability rule above.
                this.IsProblemFixable = this.IsAnyModMissing || (this.IsAnyModNotLoaded && this.IsLoaded);
            });
        }

        /// <summary>
        /// An item counts as subscribed when an installed extension has an equal identifier. The
        /// match is stored on the item, or cleared when none is found. IsChecked is forced true
        /// only for unsubscribed items; for the rest it is left as it was.
        /// </summary>
        private void UpdateSubscriptionStatusForItems(IList<ExtensionInfo> allExtensions)
        {
            foreach (var requiredExtension in this.RequiredExtensions)
            {
                var extInfo = allExtensions.FirstOrDefault(ext => Equals(ext.Identifier, requiredExtension.Identifier));

                if (extInfo != null)
                {
                    requiredExtension.Extension = extInfo;
                    requiredExtension.IsSubscribed = true;
                }
                else
                {
                    requiredExtension.Extension = null;
                    requiredExtension.IsSubscribed = false;
                }

                requiredExtension.IsLoaded = this._loadManager.IsLoaded(requiredExtension.Identifier);
                requiredExtension.IsCheckable = !requiredExtension.IsSubscribed;
                if (requiredExtension.IsCheckable)
                {
                    requiredExtension.IsChecked = true;
                }
            }
        }

        /// <summary>
        /// Breadth-first walk over workshop children, capped at three request rounds. For example,
        /// a first round for {A, B} where A lists child C and B lists child A sends only {C} next.
        /// A is excluded because it was in the current request and because it is already a node.
        /// The loop ends early once a round finds no new children.
        /// </summary>
        private async Task QuerySteamForDependencies(int level, HashSet<ulong> ids, HashSet<DependencyNode> requiredDependencies, IList<ExtensionInfo> allExtensions)
        {
            while (level < 3 && ids.Any())
            {
                // Snapshots the ids for the request, because `ids` is replaced with the next
                // round's set at the end of each iteration.
                var tempCopyIds = ids.ToArray();
                UgcDetailReply reply = await Task.Run(() => this._steamFacade.RequestUgcDetailAsync(tempCopyIds, UgcDetailRequestFlags.Children));

                var tempIds = new HashSet<ulong>();

                foreach (var item in reply.List)
                {
                    // Reuses an existing node with the same publish id or adds a new one. The node
                    // is then filled with title, author and size from the reply.
                    var n = requiredDependencies.FirstOrDefault(x => ((SteamAddonIdentifier)x.Identifier).PublishId == item.PublishedId);
                    if (n == null)
                    {
                        n = DependencyNode.From(new SteamAddonIdentifier(item.PublishedId));
                        requiredDependencies.Add(n);
                    }
                    n.Author = item.Author;
                    n.DisplayName = item.Title;
                    n.SizeInBytes = item.FileSize;
                    if (n.Extension == null)
                    {
                        var ei = allExtensions.FirstOrDefault(t => Equals(t.Identifier, n.Identifier));

                        n.Extension = ei;
                    }

                    if (item.ChildrenIds.Any())
                    {
                        // Evaluated lazily against the node set as it stands now. Ids already
                        // added by earlier items in this same reply are therefore excluded too.
                        var alreadyResolved = requiredDependencies.Select(t => t.Identifier).OfType<SteamAddonIdentifier>().Select(t => t.PublishId);
                        tempIds.AddRange(item.ChildrenIds.Except(ids).Except(alreadyResolved));
                    }
                }

                ids = tempIds;
                level++;
            }
        }

        private DependencyItemViewModel CreateMissingDependencyItemViewModel(DependencyNode dependencyNode)
        {
            string uploadPage = null;
            var steamAddonIdentifier = dependencyNode.Identifier as SteamAddonIdentifier;
            if (steamAddonIdentifier != null)
            {
                // The workshop URL is formatted with the publish id. Nodes with non-Steam
                // identifiers get a null URL.
                uploadPage = String.Format(Config.AddonWorkshopUrl, steamAddonIdentifier.PublishId);
            }

            // WasMissing marks items that entered the list because their dependency was not
            // installed at reload time.
            return new DependencyItemViewModel(dependencyNode.Identifier, dependencyNode.DisplayName, dependencyNode.Author, uploadPage, dependencyNode.SizeInBytes) { IsSubscribed = false, WasMissing = true };
        }

        private bool IsValidMissingEntry(DependencyNode m)
        {
            return !string.IsNullOrWhiteSpace(m.DisplayName) && !this.RequiredExtensions.Any(t => Equals(m.Identifier, t.Identifier));
        }

        /// <summary>
        /// True only when no current item has this node's identifier. This prevents duplicate rows
        /// across repeated reloads.
        /// </summary>
        private bool IsExtraEntry(DependencyNode t)
        {
            return this.RequiredExtensions.All(m => !Equals(m.Identifier, t.Identifier));
        }

        private bool IsOriginatorEntry(DependencyItemViewModel e)
        {
            return this._originators.Any(t => Equals(t, e.Identifier));
        }

        /// <summary>
        /// Detaches both handlers so the managers stop calling into this instance.
        /// </summary>
        public void Dispose()
        {
            if (this._extensionManager != null)
            {
                this._extensionManager.ExtensionsListChanged -= this.ExtensionManagerOnExtensionsListChanged;
            }

            if (this._loadManager != null)
            {
                this._loadManager.LoadedExtensionsListChanged -= this.ExtensionManagerOnLoadedExtensionsListChanged;
            }
        }

    }
}
