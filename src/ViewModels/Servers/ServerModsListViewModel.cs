/*
 * Builds the data behind a dialog that compares a game server's required mods, signatures and DLCs
 * with the local extension library and the currently loaded set, and offers per-mod actions before
 * joining. Each refresh goes through RefreshWhileRequestedAsync, which serialises passes with a
 * lock and repeats them while the extension-manager event handlers keep setting _refreshRequested.
 * Each pass of RefreshOnceAsync rebuilds the required, additional and unsupported rows and the DLC
 * list, then swaps them into the observable collections on the dispatcher held in UIContext. A
 * choice the user already made for a row carries over to the next pass when the same action is
 * still offered. SetupModsCommandExecute waits for downloads through a WaitScreen, loads exactly
 * the chosen extensions and closes with Join. Dispose detaches the event handlers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using Launcher.Extensions;
using Launcher.Extensions.Models;
using Launcher.Steam;
using Launcher.Steam.Servers;
using Launcher.ViewModels.Servers.Actions;
using SharedResources;
using SharedResources.Mvvm;
using Utils;
using Utils.Collections;
using Utils.Threading;

namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// Acts as a dialog model: it closes itself by setting ModalResult and raising RequestClose, so
    /// the owner reads the result in its RequestClose handler.
    /// </summary>
    internal class ServerModsListViewModel : ViewModel, IRequestCloseViewModel, IDisposable
    {
        public ServerModsListViewModel(
            [NotNull] ServerRowViewModel server, 
            [NotNull] ILauncherSteamFacade steamFacade, 
            [NotNull] IExtensionManager extensionManager,
            ISteamUgcDownloadManager ugcDownloadManager,
            ILoadedExtensionsManager loadManager,
            IParametersViewModel parametersViewModel)
        {
            // The server row's flags are copied once here, so these properties do not follow later
            // changes on the row.
            _steamFacade = steamFacade;
            _extensionManager = extensionManager;
            _ugcDownloadManager = ugcDownloadManager;
            _loadManager = loadManager;
            _parametersViewModel = parametersViewModel;
            ServerRowViewModel = server;
            SameModsRequired = server.SameModsRequired;
            IsSignatureVerificationRequired = server.SignatureCheckRequired;
            IsDedicated = server.SameModsRequired;
            IsExpansionTerrainRequired = server.IsExpansionTerrainRequired;
            IsRequiredExpansionTerrainMissing = server.IsRequiredExpansionTerrainMissing;
            RequiredItems = new ObservableCollection<ServerModsListItemViewModel>();
            AdditionalItems = new ObservableCollection<ServerModsListItemViewModel>();
            UnsupportedItems = new ObservableCollection<ServerModsListItemViewModel>();
            Dlcs = new ObservableCollection<ServerDlcItem>();

            // Subscribing is enabled only while IsDataLive holds, and IsDataLive is computed once
            // near the end of this constructor.
            Subscribe = new RelayCommand<ServerModsListItemViewModel>(
                SubscribeSingleDependencyExecute,
                livm => IsDataLive);
            // Cancel closes with the None result so the owner can tell it apart from ChangeMods
            // and Join.
            CancelCommand = new RelayCommand<object>(o => DoRequestClose(ServerModsListDialogResult.None));
            ShowWebPage = new RelayCommand<ServerModsListItemViewModel>(
                o => Utils.BrowserUtils.TryOpenUrl(o.Url),
                o => o != null && !string.IsNullOrWhiteSpace(o.Url));
            SetupModsCommand = new RelayCommand(SetupModsCommandExecute);
            ChangeModsCommand = new RelayCommand(ChangeModsCommandExecute);
            JoinCommand = new RelayCommand(ExecuteJoin);
            // Refresh goes through LoadAsync, so it does nothing while a wait screen is showing.
            RefreshCommand = new RelayCommand(async () => await LoadAsync());
            ToggleDetailsCommand = new RelayCommand(() => { IsDetailExpanded = !IsDetailExpanded; });
            NavigateToSteamDlcSiteCommand =
                new RelayCommand(() => Utils.BrowserUtils.TryOpenUrl("http://store.steampowered.com/dlc/107410/"));

            // Steam data counts as live only when the client is running, the API is initialised
            // and the user is online; if any of these is false, no workshop details are requested.
            IsDataLive = _steamFacade.IsSteamClientRunning && _steamFacade.IsSteamInitialized && _steamFacade.IsOnline;
            IsModsOverflowSet = server.IsModListOverflowed;
            // At most one overflow flag is true; a mod-list overflow hides the signature-list
            // overflow.
            IsSignaturesOverflowSet = server.IsSignatureListOverflowed && !server.IsModListOverflowed;
            // These subscriptions keep this instance referenced by the managers until Dispose
            // removes them.
            _extensionManager.ExtensionsListChanged += ExtensionManagerOnExtensionsListChanged;
            _extensionManager.ModSynchronized += ExtensionManagerOnModSynchronized;
            _loadManager.LoadedExtensionsListChanged += ExtensionManagerOnLoadedExtensionsListChanged;

            // A missing required terrain takes precedence over a locked server, and Join is used
            // only when neither applies.
            ServerJoinButtonMode = IsRequiredExpansionTerrainMissing
                ? ServerJoinButtonMode.ExpansionTerrainMissing
                : (ServerRowViewModel.IsLocked ? ServerJoinButtonMode.Locked : ServerJoinButtonMode.Join);
            // Captures the dispatcher of the constructing thread, and every later Invoke marshals
            // property and collection updates onto it, so construction has to happen on the UI
            // thread.
            UIContext = new DispatcherContext(Dispatcher.CurrentDispatcher);
        }

        public bool IsRequiredExpansionTerrainMissing
        {
            get => _isRequiredExpansionTerrainMissing;
            set => SetValue(ref _isRequiredExpansionTerrainMissing, value, nameof(IsRequiredExpansionTerrainMissing));
        }

        public bool IsExpansionTerrainRequired
        {
            get => _isExpansionTerrainRequired;
            set => SetValue(ref _isExpansionTerrainRequired, value, nameof(IsExpansionTerrainRequired));
        }

        /// <inheritdoc />
        public event EventHandler RequestClose;

        public ServerRowViewModel ServerRowViewModel { get; set; }

        public bool IsDataLive
        {
            get => _isDataLive;
            set => SetValue(ref _isDataLive, value, nameof(IsDataLive));
        }

        public bool IsModsOverflowSet { get; set; }

        public bool IsSignaturesOverflowSet { get; set; }

        public bool SameModsRequired { get; set; }

        public bool IsDedicated { get; set; }

        /// <summary>
        /// Set by DoRequestClose just before RequestClose is raised.
        /// </summary>
        public ServerModsListDialogResult ModalResult { get; private set; }

        public ICommand SubscribeAllCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        public ICommand JoinCommand { get; private set; }

        public ICommand Subscribe { get; private set; }

        public ICommand ShowWebPage { get; private set; }

        public ICommand ChangeModsCommand { get; private set; }

        public ICommand SetupModsCommand { get; private set; }
        public ICommand RefreshCommand { get; private set; }

        public ICommand ToggleDetailsCommand { get; private set; }

        public ICommand NavigateToSteamDlcSiteCommand { get; set; }

        /// <summary>
        /// A collection of mods from the server that are required
        /// </summary>
        public ObservableCollection<ServerModsListItemViewModel> RequiredItems { get; private set; }

        /// <summary>
        /// A collection of mods from my workshop that match the server that I don't need to have loaded
        /// </summary>
        public ObservableCollection<ServerModsListItemViewModel> AdditionalItems { get; private set; }

        /// <summary>
        /// If signatures are required then this list contains loaded extensions that are not part of signatures
        /// </summary>
        public ObservableCollection<ServerModsListItemViewModel> UnsupportedItems { get; private set; }

        public ObservableCollection<ServerDlcItem> Dlcs { get; private set; }

        /// <summary>
        /// A filtered default view over Dlcs that shows only DLCs that are required and not owned;
        /// RefreshOnceAsync replaces it on every pass.
        /// </summary>
        public ListCollectionView MissingDlcs
        {
            get => _missingDlcs;
            private set => SetValue(ref _missingDlcs, value, nameof(MissingDlcs));
        }

        /// <summary>
        /// While this is non-null, LoadAsync and RefreshOnceAsync skip their work so the rows are
        /// not rebuilt under the wait screen.
        /// </summary>
        public WaitScreen CurrentWaitScreen
        {
            get => _currentWaitScreen;
            set => SetValue(ref _currentWaitScreen, value, nameof(CurrentWaitScreen));
        }

        /// <summary>
        /// True if the details of this subscription have been expanded
        /// </summary>
        public bool IsDetailExpanded
        {
            get => _isDetailExpanded;
            set => SetValue(ref _isDetailExpanded, value, nameof(IsDetailExpanded));
        }

        public string HostName
        {
            get => _hostName;
            set => SetValue(ref _hostName, value, nameof(HostName));
        }

        /// <summary>
        /// Holds one of the view-name constants below and selects which panel the dialog shows.
        /// </summary>
        public string ViewName
        {
            get => _viewName;
            set => SetValue(ref _viewName, value, nameof(ViewName));
        }

        public bool RequiresAnyMod
        {
            get => _requiresAnyMod;
            set => SetValue(ref _requiresAnyMod, value, nameof(RequiresAnyMod));
        }

        public bool IsSignatureVerificationRequired
        {
            get => _isSignatureVerificationRequired;
            set => SetValue(ref _isSignatureVerificationRequired, value, nameof(IsSignatureVerificationRequired));
        }

        public DispatcherContext UIContext { get; set; }
        public int SelectedTabIndex
        {
            get => _selectedTabIndex;
            set => SetValue(ref _selectedTabIndex, value, nameof(SelectedTabIndex));
        }

        public bool IsFixable
        {
            get => _isFixable;
            set => SetValue(ref _isFixable, value, nameof(IsFixable));
        }

        public bool IsSubscribeAllowed
        {
            get => _isSubscribeAllowed;
            set => SetValue(ref _isSubscribeAllowed, value, nameof(IsSubscribeAllowed));
        }

        public bool ManualChangeNeeded
        {
            get => _manualChangeNeeded;
            set => SetValue(ref _manualChangeNeeded, value, nameof(ManualChangeNeeded));
        }

        /// <summary>
        /// True when at least one DLC the server requires is not installed.
        /// </summary>
        public bool DlcRequired
        {
            get => _dlcRequired;
            set => SetValue(ref _dlcRequired, value, nameof(DlcRequired));
        }

        public ServerJoinButtonMode ServerJoinButtonMode
        {
            get => _serverJoinButtonMode;
            set => SetValue(ref _serverJoinButtonMode, value, nameof(ServerJoinButtonMode));
        }

        private readonly Launcher.Extensions.IExtensionManager _extensionManager;
        private readonly Launcher.Steam.ISteamUgcDownloadManager _ugcDownloadManager;
        private readonly ILoadedExtensionsManager _loadManager;
        private bool _isDataLive;
        /// <summary>
        /// Values assigned to ViewName by SetView; the view switches panels by these strings.
        /// </summary>
        public const string LoadingViewName = "Loading";
        public const string WorkingViewName = "Working";
        public const string ItemsViewName = "Items";
        public const string NoItemsViewName = "NoItems";
        public const string SetupModsViewName = "SetupMods";
        private bool _isFixable;

        private bool _isSubscribeAllowed;

        private bool _manualChangeNeeded;
        /// <summary>
        /// Set for the length of a refresh loop; a second caller that sees it returns at once
        /// instead of waiting on the lock.
        /// </summary>
        private bool _refreshing;

        private bool _requiresAnyMod;
        private int _selectedTabIndex;
        private string _viewName;
        private bool _isSignatureVerificationRequired;
        private readonly IParametersViewModel _parametersViewModel;
        private readonly ILauncherSteamFacade _steamFacade;

        /// <summary>
        /// Serialises refresh loops so two passes never rebuild the collections at once.
        /// </summary>
        private readonly AsyncLock _refreshLock = new AsyncLock();
        /// <summary>
        /// Starts as true so the first refresh loop runs at least one full pass; event handlers set
        /// it again to ask a running loop for another pass.
        /// </summary>
        private bool _refreshRequested = true;
        private bool _isDetailExpanded;
        private string _hostName;
        private WaitScreen _currentWaitScreen;
        private bool _dlcRequired;
        private ListCollectionView _missingDlcs;
        private bool _isExpansionTerrainRequired;
        private bool _isRequiredExpansionTerrainMissing;
        private ServerJoinButtonMode _serverJoinButtonMode;

        private static readonly IDictionary<Launcher.Steam.Servers.Dlcs, SteamDlcAppIds> DlcMap =
            new Dictionary<Launcher.Steam.Servers.Dlcs, SteamDlcAppIds>
            {
                {Launcher.Steam.Servers.Dlcs.Karts, SteamDlcAppIds.Karts},
                {Launcher.Steam.Servers.Dlcs.Helicopters, SteamDlcAppIds.Helicopters},
                {Launcher.Steam.Servers.Dlcs.Marksmen, SteamDlcAppIds.Marksmen},
                {Launcher.Steam.Servers.Dlcs.Zeus, SteamDlcAppIds.Zeus},
                {Launcher.Steam.Servers.Dlcs.Apex, SteamDlcAppIds.Apex},
                {Launcher.Steam.Servers.Dlcs.Jets, SteamDlcAppIds.Jets},
                {Launcher.Steam.Servers.Dlcs.Argo, SteamDlcAppIds.Argo},
                {Launcher.Steam.Servers.Dlcs.Orange, SteamDlcAppIds.LawsOfWar},
                {Launcher.Steam.Servers.Dlcs.Tanks, SteamDlcAppIds.Tanks}
            };

        private static readonly Regex WebAddressMatchRegex = new Regex(
            "(https?:\\/\\/(?:www\\.|(?!www))[^\\s\\.]+\\.[^\\s]{2,}|www\\.[^\\s]+\\.[^\\s]{2,})",
            RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

        /// <summary>
        /// Fallback match: five or more non-space characters, a dot, then two or more non-space
        /// characters; for example the name "play.myclan.com" matches whole, because the greedy run
        /// backtracks to the last dot.
        /// </summary>
        private static readonly Regex WebAddressMatchRegexSimple = new Regex(
            "[^\\s]{5,}\\.[^\\s]{2,}",
            RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

        /// <summary>
        /// Limits host-name resolution to the first completed pass.
        /// </summary>
        private bool _firstTimeLoad = true;

        /// <summary>
        /// ModalResult is set before the event is raised so handlers already see the result.
        /// </summary>
        private void DoRequestClose(ServerModsListDialogResult dialogResult)
        {
            ModalResult = dialogResult;
            RequestClose.Raise(this, EventArgs.Empty);
        }

        /// <summary>
        /// Flags a new pass before calling Refresh; if a loop is already running, that call returns
        /// and the running loop picks up the flag.
        /// </summary>
        private void ExtensionManagerOnLoadedExtensionsListChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            _refreshRequested = true;
            Refresh();
        }

        private void ExtensionManagerOnModSynchronized(object sender, ModSynchronizedArgs modSynchronizedArgs)
        {
            _refreshRequested = true;
            Refresh();
        }

        /// <summary>
        /// Posts the refresh onto the UI dispatcher without waiting; the async lambda is
        /// fire-and-forget, so its exceptions do not reach this caller.
        /// </summary>
        private void Refresh()
        {
            UIContext.InvokeAsync(new Action(async () => await RefreshWhileRequestedAsync(reload: true)));
        }

        /// <summary>
        /// Tries the full address pattern on the server name, then the simple pattern, then a
        /// reverse DNS lookup of the server IP. Any exception, including a failed lookup, leaves
        /// the host name null, and the result is always written on the UI thread.
        /// </summary>
        void ResolveHostName()
        {
            string hostName = null;
            try
            {
                var match = WebAddressMatchRegex.Match(ServerRowViewModel.Name);
                if (match.Success)
                {
                    hostName = match.Value;
                }
                else
                {
                    match = WebAddressMatchRegexSimple.Match(ServerRowViewModel.Name);
                    if (match.Success)
                    {
                        hostName = match.Value;
                    }
                    else
                    {
                        var ipAddress = ServerRowViewModel.IpAddress;
                        var hostEntry = Dns.GetHostEntry(ipAddress);
                        hostName = hostEntry.HostName;
                    }
                }
            }
            catch (Exception)
            {
            }
            UIContext.Invoke(() =>
            {
                HostName = hostName;
            });
        }

        /// <summary>
        /// The item's identifier is cast to a Steam identifier, so this command only suits workshop
        /// rows; the row is marked subscribed only when the subscription reports success.
        /// </summary>
        async void SubscribeSingleDependencyExecute(ServerModsListItemViewModel livm)
        {
            var success = await _steamFacade.SubscribeAsync(((SteamAddonIdentifier)livm.Identifier).PublishId);
            if (success)
            {
                livm.IsSubscribed = true;
            }
        }

        void ChangeModsCommandExecute()
        {
            DoRequestClose(ServerModsListDialogResult.ChangeMods);
        }

        /// <summary>
        /// Shows the setup panel and waits for downloads before it reads each row's chosen action,
        /// so the extensions subscribed in the meantime can be found in the library by their Steam
        /// id.
        /// </summary>
        async void SetupModsCommandExecute()
        {
            SetView(SetupModsViewName);
            await WaitForModsToInstallAsync(CancellationToken.None);
            // An ordered set, so an extension chosen by several rows is loaded once and first-seen
            // order is kept.
            var selectedLoadedMods = new OrderedSet<ExtensionInfo>();
            foreach (var modVm in RequiredItems
                .Concat(AdditionalItems)
                .Concat(UnsupportedItems))
            {
                var action = modVm.CurrentAction;
                // A subscribe-and-load row is looked up again by its Steam id, because the
                // extension exists in the library only after the download; if it is still absent,
                // the row is skipped.
                if (action is SubscribeAndLoadAction subscribeAndLoadAction)
                {
                    var steamId = subscribeAndLoadAction.SteamId;
                    var extensionInfo = _extensionManager.Get(new SteamAddonIdentifier(steamId));
                    if (extensionInfo != null)
                    {
                        selectedLoadedMods.Add(extensionInfo);
                    }
                }else if (action is ILoadModAction loadedModAction)
                {
                    var extensionInfo = loadedModAction.Extension;
                    if (extensionInfo != null)
                    {
                        selectedLoadedMods.Add(extensionInfo);
                    }
                }
            }

            // Rows whose action is neither kind add nothing here, so SetExactly leaves those
            // extensions out of the loaded set.
            var identifiersSelectedToBeLoaded = selectedLoadedMods.Select(t => t.Identifier).ToList();
            await _loadManager.SetExactly(identifiersSelectedToBeLoaded);
            DoRequestClose(ServerModsListDialogResult.Join);
        }

        /// <summary>
        /// Hands all three row lists to a new wait screen, which performs the subscriptions and
        /// reports whether the user cancelled.
        /// </summary>
        async Task WaitForModsToInstallAsync(CancellationToken cancellationToken)
        {
            var screen = new WaitScreen(_extensionManager, _ugcDownloadManager, UIContext);
            UIContext.Invoke(() => _ = CurrentWaitScreen = screen);
            var cancelled = await screen.SubscribeAsync(RequiredItems, AdditionalItems, UnsupportedItems, _steamFacade);

            // When not cancelled, a reload pass is requested; RefreshOnceAsync still returns early
            // while CurrentWaitScreen is set. On cancel, the screen is awaited before it is
            // cleared.
            if (!cancelled)
            {
                _refreshRequested = true;
                await RefreshWhileRequestedAsync(reload: true);
            }
            else
            {
                await screen.WaitAsync();
                UIContext.Invoke(() => CurrentWaitScreen = null);
            }
        }

        void ExecuteJoin()
        {
            DoRequestClose(ServerModsListDialogResult.Join);
        }

        /// <summary>
        /// Skipped while a wait screen is showing, and run on the thread pool so the Steam requests
        /// and list building do not block the caller.
        /// </summary>
        public async Task LoadAsync()
        {
            if (CurrentWaitScreen == null)
            {
                await Task.Run(() => RequestFullReloadAsync());
            }
        }

        async Task RequestFullReloadAsync()
        {
            _refreshRequested = true;
            await RefreshWhileRequestedAsync();
        }

        /// <summary>
        /// Runs refresh passes until no new request arrives. A caller that finds _refreshing set
        /// takes no lock (a null in using is allowed) and returns, relying on the flag it already
        /// set. For example, when a mod syncs during a pass, the handler sets _refreshRequested,
        /// its own call returns, and this loop clears the flag and runs one more pass.
        /// </summary>
        private async Task RefreshWhileRequestedAsync(bool reload = false)
        {
            using (_refreshing ? null : await _refreshLock.LockAsync())
            {
                if (_refreshing)
                {
                    return;
                }

                _refreshing = true;

                do
                {
                    // The flag is cleared before the pass, so a request that arrives during the
                    // pass triggers another pass instead of being lost.
                    _refreshRequested = false;
                    await RefreshOnceAsync(reload);
                } while (_refreshRequested);

                _refreshing = false;
            }
        }

        /// <summary>
        /// Rebuilds all rows and the DLC list. With reload set, the Loading panel is shown first,
        /// and the Items panel is shown at the end.
        /// </summary>
        private async Task RefreshOnceAsync(bool reload = false)
        {
            if (CurrentWaitScreen != null)
            {
                return;
            }

            if (reload)
            {
                SetView(LoadingViewName);
            }

            var steamIsOnline = _steamFacade.IsSteamClientRunning && _steamFacade.IsSteamInitialized && _steamFacade.IsOnline;

            var currentExtensions = _extensionManager.ObservableExtensions.ToList();
            var loadedExtensions = _loadManager.LoadedExtensions.ToList();

            var missingMods = ServerRowViewModel.ModList;
            var signatures = ServerRowViewModel.Signatures;
            var signaturesSimple = ServerRowViewModel.SimlifiedSignatures;
            // Saves the current choice of each required row by display name; with duplicate names,
            // the first row wins. These choices are restored after the rebuild.
            var oldActions = new Dictionary<string, IServerModAction>();
            foreach (var requiredMod in RequiredItems)
            {
                if (!oldActions.ContainsKey(requiredMod.DisplayName))
                {
                    oldActions.Add(requiredMod.DisplayName, requiredMod.CurrentAction);
                }
            }

            // Saves the choices of additional and unsupported rows keyed by extension, because
            // those rows come from the library rather than from the server's names.
            var oldAdditionalActions = new Dictionary<ExtensionInfo, IServerModAction>();
            foreach (var requiredMod in AdditionalItems)
            {
                if (!oldAdditionalActions.ContainsKey(requiredMod.Extension))
                {
                    oldAdditionalActions.Add(requiredMod.Extension, requiredMod.CurrentAction);
                }
            }
            
            var oldUnsupportedActions = new Dictionary<Launcher.Extensions.Models.ExtensionInfo, IServerModAction>();
            foreach (var unsupportedMod in UnsupportedItems)
            {
                if (!oldUnsupportedActions.ContainsKey(unsupportedMod.Extension))
                {
                    oldUnsupportedActions.Add(unsupportedMod.Extension, unsupportedMod.CurrentAction);
                }
            }

            var listOfMods1 = new OrderedSet<ServerModsListItemViewModel>();
            // Indexes the current library for lookup by signature, hash, name and Steam id;
            // loadedInterested holds the library extensions that match the server's signatures.
            var matching = new ModMatching(currentExtensions, null);
            var loadedInterested = matching.GetBySignatures(signatures);
            // Requests workshop details only for server mods whose Steam id is not already in the
            // library.
            var steamInfo = await GetSteamInfoForModsAsync(steamIsOnline, currentExtensions.Select(t => t.Identifier).OfType<SteamAddonIdentifier>().Select(t => t.PublishId).ToHashSet());
            var availableInfo = steamInfo.ToDictionarySafe(t => t.PublishedId, t => t);
            var resolver = new SuggestedModsRegistry();

            var extraModList = new List<Tuple<ModViewModel,ModViewModel[]>>();
            // A server mod with no Steam id, whose name passes this substring test and matches
            // nothing in the library by hash or name, is marked for replacement by three fixed
            // workshop entries.
            foreach (var modViewModel in missingMods)
            {
                if (modViewModel.ModName.IndexOf("CUP", StringComparison.InvariantCultureIgnoreCase) > -1 && modViewModel.ModName.IndexOf("Terrain", StringComparison.InvariantCultureIgnoreCase) > -1 && modViewModel.ModName.IndexOf("Maps", StringComparison.InvariantCultureIgnoreCase) == -1 && modViewModel.ModName.IndexOf("Core", StringComparison.InvariantCultureIgnoreCase) == -1 && modViewModel.ModName.IndexOf("CWA", StringComparison.InvariantCultureIgnoreCase) == -1)
                {
                    if (modViewModel.SteamId == 0)
                    {
                        var extQuery = matching.GetByHash(modViewModel.Hash);
                        if (extQuery == null || !extQuery.Any())
                        {
                            var extQuery2 = matching.GetByName(modViewModel.ModName);
                            if (extQuery2 == null || !extQuery2.Any())
                            {
                                extraModList.Add(Tuple.Create(modViewModel, new []
                                {
                                    new ModViewModel()
                                    {
                                        SteamId = 583496184,
                                        ModName = "CUP Terrains - Core",
                                    },
                                    new ModViewModel()
                                    {
                                        SteamId = 583544987,
                                        ModName = "CUP Terrains - Maps",
                                    },
                                    new ModViewModel()
                                    {
                                        SteamId = 853743366,
                                        ModName = "CUP Terrains - CWA",
                                    }
                                }));
                            }
                        }
                    }
                }
            }
            if (extraModList.Any())
            {
                foreach (var tuple in extraModList)
                {
                    // The list returned by ModList is edited in place. The entries are inserted in
                    // reverse at the same index so they keep their order; for example, [A, X, B]
                    // with X at index 1 becomes [A, R1, R2, R3, B].
                    var index = missingMods.IndexOf(tuple.Item1);
                    missingMods.RemoveAt(index);
                    foreach (var modViewModel in Enumerable.Reverse(tuple.Item2))
                    {
                        missingMods.Insert(index, modViewModel);
                    }
                }
            }

            // Collects Steam ids that the suggested-mods registry maps server mods to, so that
            // details for them can be requested in a second round.
            var stepTwoFileRequests = new HashSet<ulong>();
            var stepTwoFileRequestResults = new Dictionary<ulong, SteamFileInfo>();
            foreach (var modViewModel in missingMods)
            {
                var mask = resolver.ResolveMod(ServerRowViewModel, modViewModel);
                if (mask != null && mask.Data != null && mask.Data.SteamId != null)
                {
                    stepTwoFileRequests.Add(mask.Data.SteamId.Value);
                }
            }

            if (stepTwoFileRequests.Any())
            {
                // GetSteamInfoForModsAsync treats the set it is given as ids to exclude; results
                // are stored keyed by published id, and the first entry wins on duplicates.
                var steamInfoAttempt2 = await GetSteamInfoForModsAsync(steamIsOnline, stepTwoFileRequests);
                foreach (var fileInfo in steamInfoAttempt2)
                {
                    if (!stepTwoFileRequestResults.ContainsKey(fileInfo.PublishedId))
                    {
                        stepTwoFileRequestResults.Add(fileInfo.PublishedId, fileInfo);
                    }
                }
            }

            // Builds one required row per server mod; the first action added becomes the row's
            // default.
            foreach (var modViewModel in missingMods)
            {
                var modActions = new OrderedSet<IServerModAction>();

                var extensionInfo = new ServerModsListItemViewModel()
                {
                    DisplayName = modViewModel.ModName,
                    IsSteam = !(modViewModel.SteamId == 0),
                };

                // A Steam id match in the library takes priority; without one, a workshop entry
                // found in the details request gives a subscribe-and-load action instead.
                var loadlibMatch = matching.GetBySteamId(modViewModel.SteamId);
                // First search the library by SteamId
                if (loadlibMatch != null)
                {
                    AddLoadLibraryActions(new[] { loadlibMatch }, loadedInterested, modActions);
                }
                else if (availableInfo.ContainsKey(modViewModel.SteamId))
                {
                    var fileInfo = availableInfo[modViewModel.SteamId];
                    modActions.Add(new SubscribeAndLoadAction(fileInfo));
                }

                // Next, search the library by hash
                if (modViewModel.Hash > 0)
                {
                    var extInfoByHash = matching.GetByHash(modViewModel.Hash);
                    AddLoadLibraryActions(extInfoByHash, loadedInterested, modActions);
                }

                // Finally, search the library by DisplayName
                var infosByName = matching.GetByName(modViewModel.ModName);
                AddLoadLibraryActions(infosByName, loadedInterested, modActions);

                // Nothing matched, so the registry is consulted: a Steam id gives a library load
                // or a subscription (with full details when the second round returned them, else
                // only the name and id); a manual URL gives a download-from-web action preceded by
                // an easy-action marker; otherwise ActionRequired is used.
                if (!modActions.Any())
                {
                    IServerModAction action = null;


                    var resolvedMod = resolver.ResolveMod(ServerRowViewModel, modViewModel);
                    if (resolvedMod != null)
                    {
                        if (resolvedMod.Data.SteamId != null)
                        {
                            var extensionInfo2 = matching.GetBySteamId(resolvedMod.Data.SteamId.Value);
                            if (extensionInfo2 != null)
                            {
                                action = new LoadFromLibraryAction(extensionInfo2);
                            }
                            else
                            {
                                var requreAction = !stepTwoFileRequestResults.ContainsKey(resolvedMod.Data.SteamId.Value)
                                    ? new SubscribeAndLoadAction(resolvedMod.DisplayName, resolvedMod.Data.SteamId.Value, "", 0)
                                    : new SubscribeAndLoadAction(stepTwoFileRequestResults[resolvedMod.Data.SteamId.Value]);
                                action = requreAction;
                            }


                        }
                        else if (!string.IsNullOrWhiteSpace(resolvedMod.Data.ManualDownloadUrl))
                        {
                            modActions.Add(new EasyActionRequired(resolvedMod.DisplayName));
                            action = new ManualDownloadFromWebAction(resolvedMod.DisplayName, resolvedMod.Data.ManualDownloadUrl);
                        }
                    }

                    if (action == null)
                    {
                        action = new ActionRequired(modViewModel.ModName);
                    }

                    modActions.Add(action);

                    
                    modActions.Add(new IgnoreAction());
                    modActions.Add(new FindOnWorkshopAction(extensionInfo.DisplayName));
                    modActions.Add(new FindOnWebAction(extensionInfo.DisplayName));
                }
                else
                {
                    // Ignore and the two search actions come last in both branches, so they are
                    // the default only when nothing else was offered.
                    modActions.Add(new IgnoreAction());
                    modActions.Add(new FindOnWorkshopAction(extensionInfo.DisplayName));
                    modActions.Add(new FindOnWebAction(extensionInfo.DisplayName));
                }

                extensionInfo.AvailableActions.AddRange(modActions);
                listOfMods1.Add(extensionInfo);
            }

            var suggestedModsRegistry = new SuggestedModsRegistry();
            var resolvedMasks = suggestedModsRegistry.Resolve(ServerRowViewModel);

            var addtionalMods = new OrderedSet<ServerModsListItemViewModel>();
            // Starts from the signature-matched library extensions. Without mod or signature
            // restrictions, every loaded extension is added as well.
            var knownLoadedMods = loadedInterested.Except(listOfMods1.Select(t => t.Extension)).ToHashSet();
            if (!SameModsRequired && !IsSignatureVerificationRequired)
            {
                var additionalInfo = currentExtensions
                    .Where(t => loadedExtensions.Contains(t.Identifier))
                    .Where(t => !knownLoadedMods.Contains(t));
                var filtered = additionalInfo.ToHashSet();
                knownLoadedMods.UnionWith(filtered);
            }

            // The required rows have no CurrentAction yet, so their first offered action is used;
            // extensions those rows would load are kept out of the additional list.
            var loadedModActions = listOfMods1.Select(t => t.CurrentAction ?? t.AvailableActions?.FirstOrDefault()).OfType<ILoadModAction>().ToList();
            var listOfModsWithExtensionInfo = loadedModActions
                .Where(t => t.Extension != null)
                .Select(t => t.Extension)
                .ToHashSet();

            // Also excludes additional candidates that share a Steam published id with an
            // extension a required row would load.
            var knownLoadedSteamMods = listOfModsWithExtensionInfo.Select(t => t.Identifier).OfType<SteamAddonIdentifier>().Select(t => t.PublishId).ToHashSet();


            foreach (var loadedMod in knownLoadedMods)
            {
                if (!listOfModsWithExtensionInfo.Contains(loadedMod))
                {
                    var steamId = loadedMod.Identifier as SteamAddonIdentifier;
                    var steamIdVal = steamId?.PublishId ?? 0;
                    if (!(steamId != null && knownLoadedSteamMods.Contains(steamIdVal)))
                    {
                        var addtionalModViewModel = new ServerModsListItemViewModel
                        {
                            Extension = loadedMod,
                            IsSteam = steamIdVal != 0,
                            State = ServerModItemViewModelState.SignatureMatch,
                            DisplayName = loadedMod.DisplayName
                        };

                        // A loaded extension defaults to staying loaded, and an unloaded one
                        // defaults to staying unloaded, with the opposite choice offered second.
                        var mustLoad = loadedExtensions.Contains(loadedMod.Identifier);
                        if (mustLoad)
                        {
                            addtionalModViewModel.AvailableActions.Add(new KeepLoadedAction(loadedMod));
                            addtionalModViewModel.AvailableActions.Add(new UnloadAction());
                        }
                        else
                        {
                            addtionalModViewModel.AvailableActions.Add(new IgnoreAction());

                            addtionalModViewModel.AvailableActions.Add(new LoadFromLibraryAction(loadedMod));
                        }

                        addtionalMods.Add(addtionalModViewModel);
                    }
                }
            }

            // When neither restriction applies, every loaded extension was already merged into
            // knownLoadedMods, so this set can only be non-empty when the server requires the same
            // mods or signatures.
            var loadedExtensionsThatDoNotApply = currentExtensions
                .Where(t => loadedExtensions.Contains(t.Identifier))
                .Where(t => !knownLoadedMods.Contains(t))
                .ToHashSet();

            var unsupportedMods = new OrderedSet<ServerModsListItemViewModel>();

            foreach (var loadedMod in loadedExtensionsThatDoNotApply)
            {
                var addtionalModViewModel = new ServerModsListItemViewModel
                {
                    Extension = loadedMod,
                    State = ServerModItemViewModelState.SignatureMatch,
                    DisplayName = loadedMod.DisplayName,
                    IsSteam = loadedMod.Identifier is SteamAddonIdentifier,
                };

                var mustLoad = loadedExtensions.Contains(loadedMod.Identifier);
                if (mustLoad)
                {
                    // Under a restriction, the row defaults to Unload and goes to the unsupported
                    // list; otherwise it joins the additional rows with Keep as the default.
                    if (!SameModsRequired && !IsSignatureVerificationRequired)
                    {
                        addtionalModViewModel.AvailableActions.Add(new KeepLoadedAction(loadedMod));
                        addtionalModViewModel.AvailableActions.Add(new UnloadAction());
                        addtionalMods.Add(addtionalModViewModel);
                    }
                    else
                    {
                        addtionalModViewModel.AvailableActions.Add(new UnloadAction());
                        addtionalModViewModel.AvailableActions.Add(new KeepLoadedAction(loadedMod));
                        unsupportedMods.Add(addtionalModViewModel);
                    }
                }
            }

            // Each row starts on its first action, the default; saved choices below replace it.
            foreach (var item in listOfMods1.Concat(addtionalMods).Concat(unsupportedMods))
            {
                item.CurrentAction = item.AvailableActions.FirstOrDefault();
            }

            // A saved choice is restored only when an equal action is still offered; otherwise the
            // row keeps its default.
            foreach (var pair in oldActions)
            {
                var relMods = listOfMods1.FirstOrDefault(t => t.DisplayName == pair.Key);
                if (relMods != null)
                {
                    if (relMods.AvailableActions.Any(t => Equals(t, pair.Value)))
                    {
                        relMods.CurrentAction = pair.Value;
                    }
                }
            }
            foreach (var pair in oldAdditionalActions)
            {
                var relMods = addtionalMods.FirstOrDefault(t => t.Extension == pair.Key);
                if (relMods != null)
                {
                    if (relMods.AvailableActions.Any(t => Equals(t, pair.Value)))
                    {
                        relMods.CurrentAction = pair.Value;
                    }
                }
            }
            foreach (var pair in oldUnsupportedActions)
            {
                var relMods = unsupportedMods.FirstOrDefault(t => t.Extension == pair.Key);
                if (relMods != null)
                {
                    if (relMods.AvailableActions.Any(t => Equals(t, pair.Value)))
                    {
                        relMods.CurrentAction = pair.Value;
                    }
                }
            }

            // Host-name resolution may block on DNS, so it runs on its own task and only during
            // the first pass.
            if (_firstTimeLoad)
            {
                var _ = Task.Factory.StartNew(ResolveHostName);
            }

            var listOfDlcs = new OrderedSet<ServerDlcItem>();
            // Builds one row per known DLC, combining local install state with the server's
            // required-DLC flags.
            foreach (var dlc in ServerBrowserHelper.DlcMap)
            {
                var isDlcInstalled = _steamFacade.IsDlcInstalled(dlc.Value.SteamAppId);
                var isDlcRequired = ServerRowViewModel.Dlcs.HasFlag(dlc.Key);
                listOfDlcs.Add(new ServerDlcItem
                {
                    Dlc = dlc.Key,
                    DlcName = dlc.Value.DisplayName,
                    IsOwned = isDlcInstalled,
                    IsRequired = isDlcRequired
                });
            }

            // All bound collections and the filtered view are replaced in one dispatcher call, so
            // the UI never shows a half-built set of rows.
            UIContext.Invoke(() =>
            {
                Dlcs.SetRange(listOfDlcs);
                DlcRequired = listOfDlcs.Any(t => t.IsRequired && !t.IsOwned);

                MissingDlcs = (ListCollectionView)CollectionViewSource.GetDefaultView(Dlcs);
                MissingDlcs.Filter = dlc => ((ServerDlcItem)dlc).IsRequired && !((ServerDlcItem)dlc).IsOwned;


                RequiredItems.SetRange(listOfMods1);
                AdditionalItems.SetRange(addtionalMods);
                UnsupportedItems.SetRange(unsupportedMods);
            });
            SetView(ItemsViewName);
            _firstTimeLoad = false;
        }

        /// <summary>
        /// Gathers load actions for all candidates and then places plain library loads ahead of
        /// signature-mismatch loads; OrderBy is stable, so candidate order is kept within each
        /// group.
        /// </summary>
        private void AddLoadLibraryActions(ICollection<ExtensionInfo> extensions, ICollection<ExtensionInfo> signaedExtensions, OrderedSet<IServerModAction> actions)
        {
            var subActions = new OrderedSet<IServerModAction>();
            foreach (var extensionInfo in extensions)
            {
                AddLoadLibrary(signaedExtensions, extensionInfo, subActions);
            }

            actions.AddRange(subActions.OrderBy(t => t.GetType() == typeof(LoadFromLibraryAction) ? 0 : 1));
        }

        /// <summary>
        /// An extension counts as matching when the server does not check signatures, or when it is
        /// among the signature-matched extensions; otherwise it gets the mismatch variant.
        /// </summary>
        private void AddLoadLibrary(ICollection<ExtensionInfo> extensionBySignatures, ExtensionInfo extensionInfo, OrderedSet<IServerModAction> actions)
        {
            var signatureMatch = !ServerRowViewModel.SignatureCheckRequired || extensionBySignatures.Contains(extensionInfo);
            var action = signatureMatch ? new LoadFromLibraryAction(extensionInfo)
                : (IServerModAction)new LoadFromLibrarySignatureMismatchAction(extensionInfo);
            actions.Add(action);
        }

        /// <summary>
        /// Marshals the view change onto the UI thread, so it can be called from a pool thread.
        /// </summary>
        private void SetView(string view)
        {
            UIContext.Invoke(() =>
            {
                ViewName = view;
            });
        }

        /// <summary>
        /// Asks Steam for details of the server's positive Steam ids that are not in knownSteamIds.
        /// Without such ids or without live data, no request is made and an empty set is returned.
        /// </summary>
        private async Task<ISet<SteamFileInfo>> GetSteamInfoForModsAsync(bool isDataLive, ISet<ulong> knownSteamIds)
        {
            var steamIds = ServerRowViewModel.ModList
                .Where(modViewModel =>
                    modViewModel != null && modViewModel.SteamId > 0 && !knownSteamIds.Contains(modViewModel.SteamId))
                .Select(modViewModel => modViewModel.SteamId).ToArray();

            var steamInfo = steamIds.Any() && isDataLive
                ? (await _steamFacade.RequestUgcDetailAsync(steamIds, UgcDetailRequestFlags.KeyValueTags)).List
                : new HashSet<SteamFileInfo>();
            return steamInfo;
        }

        private void ExtensionManagerOnExtensionsListChanged(object sender, NotifyCollectionChangedEventArgs e)
        {

        }

        /// <summary>
        /// Detaches the three handlers so the managers no longer reference this instance or trigger
        /// refreshes after the dialog is gone.
        /// </summary>
        public void Dispose()
        {
            _extensionManager.ExtensionsListChanged -= ExtensionManagerOnExtensionsListChanged;
            _extensionManager.ModSynchronized -= ExtensionManagerOnModSynchronized;
            _loadManager.LoadedExtensionsListChanged -= ExtensionManagerOnLoadedExtensionsListChanged;
        }
    }
}
