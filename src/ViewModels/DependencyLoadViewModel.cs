/*
 * Builds the list of dependency items shown before addons load, and lets the user subscribe to the
 * missing ones through Steam. The constructor stores the required dependency nodes, hooks the
 * extension manager's list-changed event and wires the commands. LoadAndShowItems then runs
 * LoadDependencies, which asks Steam for item details over up to three rounds of children and
 * rebuilds RequiredExtensions. Each list change reruns LoadDependencies and signals a semaphore
 * that OkCommand waits on while it checks whether the newly subscribed items have appeared. Every
 * closing command sets Result and then raises RequestClose, and Dispose unhooks the list-changed
 * handler.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Launcher.Configuration;
using Launcher.Extensions;
using Launcher.Extensions.Models;
using Launcher.Steam;
using log4net;
using SharedResources;
using SharedResources.Mvvm;
using SteamLayerWrap;
using Utils;

namespace Launcher.ViewModels
{
    public class DependencyLoadViewModel : ViewModel, IRequestCloseViewModel, IDisposable
    {
        /// <summary>
        /// Hash set copied from the constructor argument. LoadDependencies copies it again, so
        /// children it discovers never enter this set, but it does write Author, DisplayName and
        /// size onto these same node objects.
        /// </summary>
        private readonly ISet<DependencyNode> _requiredDependencies;
        /// <summary>
        /// Backing delegate for RequestClose. It is changed only through compare-exchange loops, so
        /// concurrent add and remove calls cannot lose each other's handlers.
        /// </summary>
        private EventHandler _requestClose;
        private readonly IEnumerable<IAddonIdentifier> _originators;
        private readonly ILauncherSteamFacade _steamFacade;
        private readonly IExtensionManager _extensionManager;
        private readonly ILoadedExtensionsManager _loadManager;
        /// <summary>
        /// Required nodes that the load manager reported as not loaded at construction, whether or
        /// not they were in the extension list at that time.
        /// </summary>
        private ISet<DependencyNode> _originallyAvailableNotLoaded;
        /// <summary>
        /// Required nodes with no matching identifier in ObservableExtensions at construction.
        /// </summary>
        private ISet<DependencyNode> _originallyMissing;

        public event EventHandler RequestClose
        {
            add
            {
                // Lock-free add: build the combined delegate from a snapshot and store it only if
                // the field still holds that snapshot. If another thread changed it first,
                // CompareExchange returns the newer value and the loop retries with it.
                var handler = _requestClose;
                EventHandler snapshotComparand;
                do
                {
                    snapshotComparand = handler;
                    var newHandler = (EventHandler) Delegate.Combine(snapshotComparand, value);
                    handler = Interlocked.CompareExchange(ref _requestClose, newHandler, snapshotComparand);
                }
                while (handler != snapshotComparand);
            }
            remove
            {
                // Same retry loop as add, with Delegate.Remove. Removing a handler that was never
                // added leaves the delegate unchanged.
                var handler = _requestClose;
                EventHandler snapshotComparand;
                do
                {
                    snapshotComparand = handler;
                    var newHandler = (EventHandler)Delegate.Remove(snapshotComparand, value);
                    handler = Interlocked.CompareExchange(ref _requestClose, newHandler, snapshotComparand);
                }
                while (handler != snapshotComparand);
            }
        }

        public ObservableCollection<LoadItemViewModel> RequiredExtensions { get; set; }

        public ICollectionView RequiredExtensionsView { get; set; }

        public ICommand SubscribeAll { get; private set; }

        public ICommand CancelCommand { get; private set; }

        public ICommand OkCommand { get; private set; }

        public ICommand IgnoreCommand { get; private set; }

        public ICommand Subscribe { get; set; }

        public ICommand ShowWebPage { get; private set; }

        /// <summary>
        /// Selects the visible view: the OK command sets "Working", and LoadAndShowItems sets
        /// "Items" once loading finishes.
        /// </summary>
        private readonly NotifyingProperty<string> ViewNameProperty = N.Create<string>("ViewName");

        public DependencyLoadViewModelResult Result { get; private set; }

        public string ViewName
        {
            get { return GetValue<string>(ViewNameProperty); }
            set { SetValue(ViewNameProperty, value); }
        }

        private readonly NotifyingProperty<bool> IsDataLiveProperty = N.Create<bool>("IsDataLive");

        public bool IsDataLive
        {
            get { return GetValue(IsDataLiveProperty); }
            set { SetValue(IsDataLiveProperty, value); }
        }

        /// <summary>
        /// Set by LoadDependencies: true when at least one item is left after the originators are
        /// removed.
        /// </summary>
        public bool ShouldBeDisplayed { get; set; }

        /// <summary>
        /// Throws ArgumentNullException for any null argument. No items are built here;
        /// LoadAndShowItems must be awaited to fill RequiredExtensions.
        /// </summary>
        public DependencyLoadViewModel([NotNull] IEnumerable<IAddonIdentifier> originators,
            [NotNull] IEnumerable<DependencyNode> requiredDependencies,
            [NotNull] ILauncherSteamFacade steamFacade,
            [NotNull] IExtensionManager extensionManager,
            [NotNull] ILoadedExtensionsManager loadManager)
        {
            if (originators == null)
            {
                throw new ArgumentNullException("originators");
            }
            if (requiredDependencies == null)
            {
                throw new ArgumentNullException("requiredDependencies");
            }
            if (steamFacade == null)
            {
                throw new ArgumentNullException("steamFacade");
            }
            if (extensionManager == null)
            {
                throw new ArgumentNullException("extensionManager");
            }
            if (loadManager == null)
            {
                throw new ArgumentNullException("loadManager");
            }

            IsDataLive = true;
            // Duplicates in the input collapse according to DependencyNode equality.
            _requiredDependencies = requiredDependencies.ToHashSet();
            RequiredExtensions = new ObservableCollection<LoadItemViewModel>();
            _originators = originators;
            _steamFacade = steamFacade;
            _extensionManager = extensionManager;
            _loadManager = loadManager;
            // This handler is removed again in Dispose. Without that, the extension manager keeps
            // this view model alive and keeps calling LoadDependencies.
            _extensionManager.ExtensionsListChanged += ExtensionManagerOnExtensionsListChanged;
            
            // Required nodes whose identifier matches an extension already present in the
            // extension manager.
            var availableRequired =
                _requiredDependencies.Where(reqExt => _extensionManager.ObservableExtensions.Any(t => Equals(t.Identifier, reqExt.Identifier)))
                    .ToHashSet();

            _originallyMissing = _requiredDependencies.Except(availableRequired).ToHashSet();
            _originallyAvailableNotLoaded =
                _requiredDependencies.Where(reqExt => !_loadManager.IsLoaded(reqExt.Identifier)).ToHashSet();
            

            // Subscribes every item that isn't subscribed yet, each on the thread pool. The token
            // only stops a Task.Run that hasn't started; SubscribeAsync itself never receives it.
            // The dialog closes with SubscribeAll whatever the outcome.
            SubscribeAll = new RelayCommand(async () =>
            {
                using (var cts = new CancellationTokenSource(TimeSpan.FromSeconds(30)))
                {
                    var ct = cts.Token;
                    var itemsWeCanSubscribeTo = RequiredExtensions.Where(t => !t.IsSubscribed);
                    var tasks =
                        itemsWeCanSubscribeTo.Select(
                            async itemViewModel =>
                                await Task.Run(async () =>
                                {
                                    itemViewModel.IsSubscribed = await _steamFacade.SubscribeAsync(((SteamAddonIdentifier)itemViewModel.Identifier).PublishId);
                                }, ct)
                        ).ToList();

                    // WhenAny ends the wait when either side completes and does not rethrow faults
                    // from the subscription tasks.
                    await Task.WhenAny(Task.WhenAll(tasks), ct.AsTask());
                }
                DoRequestClose(DependencyLoadViewModelResult.SubscribeAll);
            });

            // Unchecks every item, then closes with the same SubscribeAll result that the
            // subscribing commands use.
            IgnoreCommand = new RelayCommand(() =>
            {
                RequiredExtensions.Apply(t => t.IsChecked = false);
                DoRequestClose(DependencyLoadViewModelResult.SubscribeAll);
            });

            // Subscribes a single item and marks it only on success, so a failed call leaves it
            // unsubscribed. The cast requires a SteamAddonIdentifier and throws
            // InvalidCastException for any other identifier type.
            Subscribe = new RelayCommand<LoadItemViewModel>(async (livm) =>
            {
                var success = await _steamFacade.SubscribeAsync(((SteamAddonIdentifier) livm.Identifier).PublishId);
                if (success)
                {
                    livm.IsSubscribed = true;
                }
            });

            CancelCommand = new RelayCommand(() => DoRequestClose(DependencyLoadViewModelResult.None));

            // Enabled only for a non-null item with a non-blank Url. Missing items get their Url
            // from CreateMissingDependencyItemViewModel.
            ShowWebPage = new RelayCommand<LoadItemViewModel>(o => BrowserUtils.TryOpenUrl(o.Url),
                o => o != null && !string.IsNullOrWhiteSpace(o.Url));

            // Shows the Working view, subscribes the checked items that aren't subscribed, and
            // then waits until all of their Steam ids appear in the extension list, or until 30
            // seconds pass. It closes with SubscribeAll either way.
            OkCommand = new RelayCommand(async () =>
            {
                using (var cts = new CancellationTokenSource(TimeSpan.FromSeconds(30)))
                {
                    ViewName = "Working";
                    var ct = cts.Token;
                    var itemsWeCanSubscribeTo = RequiredExtensions.Where(t => t.IsChecked && !t.IsSubscribed).ToList();

                    // Taken before subscribing, so the wait below covers exactly the items this
                    // click tried to subscribe, limited to Steam identifiers.
                    var idsToSubscribe =
                        itemsWeCanSubscribeTo.Select(t => t.Identifier).OfType<SteamAddonIdentifier>().ToList();

                    var tasks =
                        itemsWeCanSubscribeTo.Select(
                            async itemViewModel =>
                                await Task.Run(async () =>
                                {
                                    itemViewModel.IsSubscribed = await _steamFacade.SubscribeAsync(((SteamAddonIdentifier) itemViewModel.Identifier).PublishId);
                                }, ct)
                        ).ToList();

                    await Task.WhenAny(Task.WhenAll(tasks), ct.AsTask());

                    // Checks the extension list, then sleeps until
                    // ExtensionManagerOnExtensionsListChanged releases the semaphore, so each list
                    // change causes one recheck. The true or false result is not used.
                    await Task.Run(async () =>
                    {
                        while (!ct.IsCancellationRequested)
                        {
                            if (idsToSubscribe.All(s => _extensionManager.ObservableExtensions.Any(t => Equals(t.Identifier, s))))
                            {
                                return true;
                            }
                            try
                            {
                                // When the 30-second token expires, WaitAsync throws
                                // OperationCanceledException, which ends the loop with false.
                                await _extensionListSemaphoreSlim.WaitAsync(ct);
                            }
                            catch (OperationCanceledException)
                            {
                                return false;
                            }
                        }
                        return false;
                    });
                }

                DoRequestClose(DependencyLoadViewModelResult.SubscribeAll);
            });
        }

        /// <summary>
        /// Reloads the items on a subscribe notification. Being async void, any exception from
        /// LoadDependencies is not seen by the event's raiser.
        /// </summary>
        private async void SteamFacadeOnSubscribed(object sender, SubscribeArgs e)
        {
            await LoadDependencies();
        }

        private void DoRequestClose(DependencyLoadViewModelResult code)
        {
            // Result is set before the event is raised, so close handlers read the final code.
            Result = code;
            _requestClose.Raise(this, EventArgs.Empty);
        }

        /// <summary>
        /// Starts at zero with a maximum of one, so it acts as a single pending signal. Several
        /// list changes between two waits collapse into one wake-up.
        /// </summary>
        private SemaphoreSlim _extensionListSemaphoreSlim = new SemaphoreSlim(0, 1);

        private async void ExtensionManagerOnExtensionsListChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Release on a full semaphore would throw SemaphoreFullException, so it is released
            // only when it is empty.
            if (_extensionListSemaphoreSlim.CurrentCount == 0)
            {
                _extensionListSemaphoreSlim.Release();
            }
            await LoadDependencies();
        }

        /// <summary>
        /// Items are visible only after this has been awaited, because the view switches to "Items"
        /// after the load.
        /// </summary>
        public async Task LoadAndShowItems()
        {
            await LoadDependencies();
            ViewName = "Items";
        }

        private async Task LoadDependencies()
        {
            var allExtensions = _extensionManager.ObservableExtensions;
            // Trying to collect as many ugc details as possible which are reasonable to wait for
            int count = 0;
            // Working copy that can grow with discovered children without touching
            // _requiredDependencies.
            var reqExtensions = new HashSet<DependencyNode>(_requiredDependencies);
            // Assumes every required identifier is a SteamAddonIdentifier; the cast throws
            // otherwise.
            var reqIds = new HashSet<ulong>(reqExtensions.Select(t => ((SteamAddonIdentifier) t.Identifier).PublishId));

            // Without a running, initialized and online Steam client, IsDataLive is false and no
            // node gains new details, so the list is built only from what is already known.
            if (_steamFacade.IsSteamClientRunning && _steamFacade.IsSteamInitialized && _steamFacade.IsOnline)
            {
                IsDataLive = true;
                // At most three request rounds. For example, if A needs B, B needs C and C needs
                // D, the rounds fetch A, then B, then C. D's id is gathered in round three but
                // never requested, so no node is made for D.
                while (count < 3 && reqIds.Any())
                {
                    // Requests all required dependency details
                    var reply = await _steamFacade.RequestUgcDetailAsync(reqIds.ToArray(), UgcDetailRequestFlags.Children);
                    var newReqIds = new HashSet<ulong>();
                    foreach (var item in reply.List)
                    {
                        // Replies without a "Mod" tag (any case) are skipped entirely, including
                        // their children.
                        if (item.Tags.Contains("Mod", StringComparer.InvariantCultureIgnoreCase))
                        {
                            var n =
                                reqExtensions.FirstOrDefault(
                                    x => ((SteamAddonIdentifier) x.Identifier).PublishId == item.PublishedId);
                            // A child found in an earlier round gets its own node here when its
                            // details arrive.
                            if (n == null)
                            {
                                n = DependencyNode.From(new SteamAddonIdentifier(item.PublishedId));
                                reqExtensions.Add(n);
                            }
                            n.Author = item.Author;
                            n.DisplayName = item.Title;
                            n.SizeInBytes = item.FileSize;

                            // An Extension already attached to the node is kept as it is.
                            if (n.Extension == null)
                            {
                                var ext = allExtensions.FirstOrDefault(t => Equals(t.Identifier, n.Identifier));
                                n.Extension = ext;
                            }

                            if (item.ChildrenIds.Any())
                            {
                                // Add all children as new dependencies
                                var newSteamIds =
                                    reqExtensions.Select(t => t.Identifier)
                                        .OfType<SteamAddonIdentifier>()
                                        .Select(t => t.PublishId);

                                // Skips ids requested in this round and ids that already have
                                // nodes, so dependency cycles are not requested again.
                                newReqIds.AddRange(item.ChildrenIds.Except(reqIds).Except(newSteamIds));
                            }
                        }
                    }

                    reqIds = newReqIds;
                    count++;
                }
            }
            else
            {
                IsDataLive = false;
            }

            var availableRequired =
                reqExtensions.Where(reqExt => allExtensions.Any(t => Equals(t.Identifier, reqExt.Identifier))).ToHashSet();

            // Nodes whose identifier is not in the extension list, meaning dependencies that are
            // still missing.
            var availableNotRequired = reqExtensions.Except(availableRequired).ToHashSet();
            var updateExtensions = availableRequired.Intersect(availableNotRequired);
            availableNotRequired.ExceptWith(availableRequired);
            // Every collected node that the load manager doesn't report as loaded, whether present
            // or missing.
            var missingAndNotRequired = reqExtensions.Union(updateExtensions).Where(n => !_loadManager.IsLoaded(n.Identifier)).ToHashSet();

            // Refreshes the items already listed. An item whose extension has disappeared goes
            // back to unsubscribed.
            foreach (var requiredExtension in RequiredExtensions)
            {
                var exists = allExtensions.FirstOrDefault(ext => Equals(ext.Identifier, requiredExtension.Identifier));

                if (exists != null)
                {
                    requiredExtension.Extension = exists;
                    requiredExtension.IsSubscribed = true;
                }
                else
                {
                    requiredExtension.Extension = null;
                    requiredExtension.IsSubscribed = false;
                }
            }

            // Missing nodes are listed only if they have a display name, so a node that no Steam
            // reply described is left out. Nodes already shown are skipped.
            var missingOriginalNodes =
                availableNotRequired.Where(
                    m => !string.IsNullOrWhiteSpace(m.DisplayName) &&
                        !RequiredExtensions.Any(t => Equals(m.Identifier, t.Identifier)));
            RequiredExtensions.AddRange(
                missingOriginalNodes.Select(
                    CreateMissingDependencyItemViewModel));

            // Present but unloaded extensions are added from their extension object. Missing nodes
            // have no extension and are skipped here. The All check runs lazily, so an item added
            // earlier in this loop prevents a duplicate.
            var needsUpdate = missingAndNotRequired.Where(t => RequiredExtensions.All(m => !Equals(m.Identifier, t.Identifier)));
            foreach (var dependencyNode in needsUpdate)
            {
                var n = dependencyNode.Extension ??
                    allExtensions.FirstOrDefault(t => Equals(t.Identifier, dependencyNode.Identifier));
                if (n != null)
                {
                    RequiredExtensions.Add(LoadItemViewModel.FromExtension(n));
                }
            }

            // The addons that requested this dialog are never listed as their own dependencies.
            RequiredExtensions.RemoveWhere(
                e => _originators.Any(t => Equals(t, e.Identifier))
                );
            RequiredExtensions.Sort(x => x.DisplayName);
            ShouldBeDisplayed = RequiredExtensions.Any();
            CommandManager.InvalidateRequerySuggested();

            // Every reload rechecks all items, so unchecks made before a list change are reset.
            // State follows IsSubscribed.
            foreach (var item in RequiredExtensions)
            {
                item.IsChecked = true;
                item.State = item.IsSubscribed ? DependencyItemViewModelState.Subscribed : DependencyItemViewModelState.Unsubscribed;
            }
        }
        
        /// <summary>
        /// Missing items get a workshop URL formatted from the Steam publish id. A non-Steam
        /// identifier gets no URL, which keeps ShowWebPage disabled for that item.
        /// </summary>
        private LoadItemViewModel CreateMissingDependencyItemViewModel(DependencyNode dependencyNode)
        {
            string url = null;
            var steamDep = dependencyNode.Identifier as SteamAddonIdentifier;
            if (steamDep != null)
            {
                url = string.Format(Config.AddonWorkshopUrl, steamDep.PublishId);
            }
            return new LoadItemViewModel(dependencyNode.Identifier, dependencyNode.DisplayName, dependencyNode.Author, url, dependencyNode.SizeInBytes) { IsSubscribed = false, WasMissing = true, };
        }

        public void Dispose()
        {
            // Unhooking here is what stops further reloads and semaphore releases after the dialog
            // is gone.
            if (_extensionManager != null)
            {
                _extensionManager.ExtensionsListChanged -= ExtensionManagerOnExtensionsListChanged;
            }
        }
    }
}
