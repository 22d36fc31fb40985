/*
 * Backs one tab of the server browser: it fills an observable list of server rows from an
 * IServerListSource, filters and sorts them through a ListCollectionView, and can export them to
 * XML. A refresh starts in Activate, which clears the rows and their entries in the shared
 * ServerModRegistry and then calls RefreshAsync. The source raises ExpandedRaw with batches of
 * servers, which are registered, matched against installed extensions and appended on the UI
 * context, and then Completed, which records the time used to throttle later activations. Filter
 * input is parsed into a ServerBrowserFilter that the view's predicate reads for each row, and
 * sort choices go into a PingSorter set as the view's custom sort. Steam client status messages
 * from the mediator switch availability and cancel a running refresh through the parent view
 * model.
 */
namespace Launcher.ViewModels.Servers
{
    using log4net;
    using Microsoft.Win32;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Xml.Linq;

    using Launcher.Steam.Servers;

    using Launcher.Extensions;
    using Launcher.Extensions.Models;
    using Launcher.Steam.Messages;

    using Utils.Collections;
    using Utils.Threading;

    /// <summary>
    /// Server registrations made here are keyed by the ServerBrowserTab given to the constructor,
    /// so entries in the shared registry can be told apart by tab.
    /// </summary>
    internal class ServersTabViewModel 
        : SharedResources.Mvvm.ViewModel
    {
        /// <summary>
        /// Holds the dependencies that do not vary per tab, so the same value can be passed
        /// alongside a different source and tab to each constructor; several constructor lambdas
        /// capture it and read SharedRegistry and ParentViewModel from it when they run.
        /// </summary>
        public struct ServersTabViewModelParams
        {
            private IGameExecutor _gameExecutor;
            private IGameLauncher _gameLauncher;
            private Version _gameVersion;
            private IContext _uiContext;
            private ServerModRegistry _sharedRegistry;
            private IExtensionManager _extensionManager;
            private ServersViewModel _parentViewModel;
            private Utils.Messaging.IMediator _mediator;

            public ServersTabViewModelParams(IGameExecutor gameExecutor, IGameLauncher gameLauncher, Version gameVersion, IContext uiContext, ServerModRegistry sharedRegistry, IExtensionManager extensionManager, ServersViewModel parentViewModel, Utils.Messaging.IMediator mediator)
            {
                this._gameExecutor = gameExecutor;
                this._gameLauncher = gameLauncher;
                this._gameVersion = gameVersion;
                this._uiContext = uiContext;
                this._sharedRegistry = sharedRegistry;
                this._extensionManager = extensionManager;
                this._parentViewModel = parentViewModel;
                this._mediator = mediator;
            }
            public IGameExecutor GameExecutor { get { return this._gameExecutor; } }
            public IGameLauncher GameLauncher { get { return this._gameLauncher; } }
            public Version GameVersion { get { return this._gameVersion; } }
            public IContext UIContext { get { return this._uiContext; } }
            public ServerModRegistry SharedRegistry { get { return this._sharedRegistry; } }
            public IExtensionManager ExtensionManager { get { return this._extensionManager; } }
            public ServersViewModel ParentViewModel { get { return this._parentViewModel; } }
            public Utils.Messaging.IMediator Mediator { get { return this._mediator; } }
        }
        private static readonly ILog Logger = LogManager.GetLogger("ServersTabViewModel");
        /// <summary>
        /// Splits only on whitespace that is followed by an even number of double quotes up to the
        /// end, that is, whitespace outside a quoted section; for example `alpha "red base" -beta`
        /// gives alpha, "red base" and -beta. ExplicitCapture keeps the lookahead group from being
        /// captured, so Split does not add group text to its results.
        /// </summary>
        private static readonly Regex SplitRegex = new Regex(@"\s+(?=([^\""]*\""[^\""]*\"")*[^\""]*$)", RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture | RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
        /// <summary>
        /// Used only when the filter's game type is Zeus: a server then passes if its game type is
        /// any member of this family, not just the plain Zeus value.
        /// </summary>
        private static readonly GameType[] ZeusGameTypes = new[]
        {
            GameType.Zeus,
            GameType.ZeusCaptureTheFlag,
            GameType.ZeusCaptureTheIsland,
            GameType.ZeusCooperativeMission,
            GameType.ZeusDeathMatch,
            GameType.ZeusGameMaster,
            GameType.ZeusRolePlayingGame,
            GameType.ZeusSectorControl,
            GameType.ZeusTeamDeathMatch,
            GameType.ZeusVsPlayers,
            GameType.ZeusVsZeus
        };

        /// <summary>
        /// Minimum age of the last completed refresh before Activate refreshes again without force:
        /// one minute for the Internet tab, ten seconds for every other tab.
        /// </summary>
        private static readonly TimeSpan InternetListNoAutoRefreshTimeSpan = TimeSpan.FromMinutes(1);
        private static readonly TimeSpan ShortListNoAutoRefreshTimeSpan = TimeSpan.FromSeconds(10);
        /// <summary>
        /// Set when the source reports completion; reset to null when a refresh is cancelled while
        /// still running, so the next Activate is never throttled after an aborted refresh.
        /// </summary>
        private DateTime? _refreshCompleted = null;

        private readonly Version _gameVersion;
        private readonly ServerModRegistry _sharedRegistry;
        private readonly IExtensionManager _extensionManager;
        private readonly ServersViewModel _parentViewModel;
        private readonly Utils.Messaging.IMediator _mediator;

        /// <summary>
        /// Read by FilterFnc for every row; it is replaced as a whole by ParseFilter rather than
        /// edited in place, and while it is null every row passes.
        /// </summary>
        private ServerBrowserFilter _currentServerBrowserFilter;
        /// <summary>
        /// Assigned as the view's CustomSort; the Sort and SortReversed setters push their values
        /// into it and then refresh the view.
        /// </summary>
        private PingSorter _sorter;

        private bool _isEmpty;
        private bool _isFilterPopupOpen;

        public UIObservableCollection<ServerRowViewModel> Servers { get; private set; }
        public ICollectionView ServersView { get; private set; }

        private IGameExecutor GameExecutor { get; set; }
        private IGameLauncher GameLauncher { get; set; }
        private IContext UIContext { get; set; }

        #region Server sources
        private IServerListSource ServerListSource { get; set; }
        private ServerBrowserTab ServerBrowserTab { get; set; }
        #endregion

        /// <summary>
        /// True only for the Units tab.
        /// </summary>
        public bool IsUnitType
        {
            get { return ServerBrowserTab == ServerBrowserTab.Units; }
        }

        /// <summary>
        /// Token of the most recent Activate call; a cancellation callback is registered on it each
        /// time Activate passes the availability check.
        /// </summary>
        private CancellationToken _cancellationToken;
        public bool IsFilterPopupOpen
        {
            get { return _isFilterPopupOpen; }
            set { SetValue(ref _isFilterPopupOpen, value); }
        }
        public bool IsEmpty
        {
            get { return _isEmpty; }
            set { SetValue(ref _isEmpty, value); }
        }

        private readonly SharedResources.NotifyingProperty<bool> IsFilterActiveProperty = SharedResources.N.Create("IsFilterActive", false);
        private readonly SharedResources.NotifyingProperty<int> MaxServerCountProperty = SharedResources.N.Create("MaxServerCount", 0);
        private readonly SharedResources.NotifyingProperty<int> CurrentServerCountProperty = SharedResources.N.Create("CurrentServerCount", 0);
        private readonly SharedResources.NotifyingProperty<ServersFilterViewModel> FilterProperty = SharedResources.N.Create<ServersFilterViewModel>("Filter", null);
        private readonly SharedResources.NotifyingProperty<PingSorterMode> SortProperty = SharedResources.N.Create("Sort", PingSorterMode.None);

        private bool _sortReversed;
        private readonly SharedResources.NotifyingProperty<bool> IsRefreshingProperty = SharedResources.N.Create("IsRefreshing", false);

        private bool _isServerBrowserAvailable;

        public ServersTabViewModel(ServersTabViewModelParams serversTabViewModelParams, IServerListSource source, ServerBrowserTab tab)
        {
            this._gameVersion = serversTabViewModelParams.GameVersion;
            this._sharedRegistry = serversTabViewModelParams.SharedRegistry;
            this._extensionManager = serversTabViewModelParams.ExtensionManager;
            this._parentViewModel = serversTabViewModelParams.ParentViewModel;
            this._mediator = serversTabViewModelParams.Mediator;

            GameExecutor = serversTabViewModelParams.GameExecutor;
            GameLauncher = serversTabViewModelParams.GameLauncher;
            UIContext = serversTabViewModelParams.UIContext;
            // Starts from the parent's current availability; after this only Steam status messages
            // change it.
            this.IsServerBrowserAvailable = this._parentViewModel.IsServerBrowserAvailable;
            Servers = new UIObservableCollection<ServerRowViewModel>();
            // Collection changes can be raised off the UI thread by the source's batches, so the
            // count and the empty flag are updated through the UI context.
            Servers.CollectionChanged += (sender, args) =>
            {
                UIContext.InvokeAsync(() =>
                {
                    this.CurrentServerCount = this.Servers.Count;
                    IsEmpty = CurrentServerCount == 0;
                });
            };

            // The view must exist before Filter is assigned below, because the Filter setter
            // refreshes it.
            ServersView = new ListCollectionView(Servers);
            ServersView.Filter += FilterFnc;
            _sorter = new PingSorter();
            ((ListCollectionView)ServersView).CustomSort = _sorter;
            // The FilterStringUpdated handler is attached to this instance only; another object
            // later assigned to Filter does not receive it.
            Filter = new ServersFilterViewModel();
            Filter.FilterStringUpdated += (sender, args) =>
            {
                ParseFilter();
                ServersView.Refresh();
                IsFilterActive = !string.IsNullOrWhiteSpace(Filter.FilterText);
            };

            ClearFilterCommand = new SharedResources.RelayCommand(ExecuteClearFilterCommand);
            SaveDataCommand = new SharedResources.RelayCommand(ExecutaSaveDataCommand);

            ServerListSource = source;
            // Runs once per batch reported by the source. Each server is processed in its own try
            // block, so one failure is logged and the rest of the batch still loads.
            ServerListSource.ExpandedRaw += (sender, args) =>
            {
                // Installed extensions keyed by identifier, taken as one snapshot per batch and
                // used by the mod match step for every server in it.
                Dictionary<IAddonIdentifier, ExtensionInfo> parametersDictionary = _extensionManager
                    .ObservableExtensions.ToSyncArray().ToDictionary(t => t.Identifier, t => t);
                List<ServerRegistrationInfo> registeredServers = new List<ServerRegistrationInfo>();

                foreach (IServerInfo info in args.Servers)
                {
                    try
                    {
                        // The tab passed here is read from the ServerBrowserTab property when the
                        // handler runs, not when the handler was attached.
                        var serverRegistration = serversTabViewModelParams.SharedRegistry.RegisterServer(info, ServerBrowserTab);
                        registeredServers.Add(serverRegistration);
                        // The registration is already in the list to be shown, so a server whose
                        // mod lookup, mod registration or match step throws still appears, without
                        // the later steps applied.
                        var detailed = args.Servers.First(t => Equals(t.Key, serverRegistration.Key));
                        serversTabViewModelParams.SharedRegistry.RegisterMods(serverRegistration.Key, ConvertRawModList(detailed));
                        Logger.DebugFormat("Server registered: {0} (mods: {1})", serverRegistration.Key, string.Join(";",
                            serverRegistration.Mods.Select(t => t.PublishedId)));
                        // Compares the server's registered mods with the extension snapshot and
                        // the game version; its result is stored on the registration, which this
                        // handler does not read.
                        ServerModMatchHelper.UpdateModMatch(_gameVersion, serverRegistration, parametersDictionary);
                    }
                    catch (Exception e)
                    {
                        Logger.Error(e);
                    }
                }

                // Rows are appended in one batch on the UI context, after all registry work for
                // the batch is done off it.
                UIContext.InvokeAsync(() =>
                {
                    Servers.AddRange(registeredServers.Select(t => t.ViewModel));
                });
            };

            // The time is taken on the calling thread before the UI update, so Activate sees the
            // completion even if the UI work has not run yet.
            ServerListSource.Completed += (sender, args) =>
            {
                _refreshCompleted = DateTime.Now;
                UIContext.InvokeAsync(() =>
                {
                    IsRefreshing = false;
                    IsEmpty = CurrentServerCount == 0;
                });
            };
            // Set after the handlers are attached; the handlers look it up when they run.
            ServerBrowserTab = tab;

            // Refresh goes through the parent's ChangeTabRequest for this tab instead of calling
            // Activate directly.
            RefreshCommand = new SharedResources.RelayCommand(() =>
            {
                serversTabViewModelParams.ParentViewModel.ChangeTabRequest(tab, true);
            });
            CancelCommand = new SharedResources.RelayCommand(() =>
            {
                serversTabViewModelParams.ParentViewModel.CancelRefresh();
            });
            // Choosing a new mode sorts it ascending; choosing the current mode again flips the
            // direction. For example Ping, then Ping, gives reversed Ping; then Name gives Name
            // not reversed.
            ToggleSortMode = new SharedResources.RelayCommand<PingSorterMode>((m) =>
            {
                if (Sort != m)
                {
                    Sort = m;
                    SortReversed = false;
                }
                else
                {
                    SortReversed = !SortReversed;
                }
            });

            // Status messages can arrive from any thread; the handler marshals its work to the UI
            // context.
            this._mediator.Register<SteamClientStatusChangedMessage>(this, (m) => this.HandleSteamStatusChange(m));
        }

        /// <summary>
        /// Drops any mod whose name contains "server" or "extDb" in any letter case, so "My Server
        /// Tools" is left out, and turns the rest into registry keys of published ID and short
        /// hash. The result is lazy and is enumerated by RegisterMods.
        /// </summary>
        private static IEnumerable<ServerModRegistry.ModHashKey> ConvertRawModList(IServerInfo m)
        {
            return m.ModList
                .Where( mm =>
                {
                    if (mm.Name.IndexOf("server", StringComparison.InvariantCultureIgnoreCase) > -1)
                        return false;
                    if (mm.Name.IndexOf("extDb", StringComparison.InvariantCultureIgnoreCase) > -1)
                        return false;
                    return true;
                })
                .Select(mm => new ServerModRegistry.ModHashKey()
                    {
                        PublishedId = mm.PublishedId,
                        ShortHash = mm.Hash
                    });
        }

        /// <summary>
        /// Runs synchronously on the UI context. The browser counts as available only when the
        /// Steam client is both running and online; losing either cancels any refresh in progress.
        /// </summary>
        private void HandleSteamStatusChange(SteamClientStatusChangedMessage m)
        {
            this.UIContext.Invoke(() =>
            {
                this.IsServerBrowserAvailable = m.Args.IsClientRunning && m.Args.IsClientOnline;
                if (!this.IsServerBrowserAvailable)
                {
                    this._parentViewModel.CancelRefresh();
                }
            });
        }

        /// <summary>
        /// Does nothing while the browser is unavailable. Without force, a recent completed refresh
        /// makes it return before any rows are cleared, so switching back to a tab keeps its list.
        /// </summary>
        public void Activate(CancellationToken cancellationToken, bool force = false)
        {
            if (!this.IsServerBrowserAvailable)
                return;
            _cancellationToken = cancellationToken;
            // When the token is cancelled, the UI state is reset; clearing the completion time
            // only while a refresh was running means an aborted refresh never counts as fresh.
            _cancellationToken.Register(() =>
            {
                UIContext.Invoke(()=>
                {
                    if (IsRefreshing)
                        _refreshCompleted = null;
                    IsRefreshing = false;
                });
            });
            // A null completion time compares as false, so a tab that has never completed a
            // refresh always refreshes. For example, on the Internet tab, a refresh completed 30
            // seconds ago is newer than one minute ago, so Activate returns.
            if (!force && ServerBrowserTab == ServerBrowserTab.Internet && _refreshCompleted > DateTime.Now.Subtract(InternetListNoAutoRefreshTimeSpan))
                return;
            if (!force && ServerBrowserTab != ServerBrowserTab.Internet && _refreshCompleted > DateTime.Now.Subtract(ShortListNoAutoRefreshTimeSpan))
                return;
            try
            {
                // Runs synchronously on the UI context so every old row is unregistered for this
                // tab and removed before the new refresh can report servers.
                UIContext.Invoke(() =>
                {
                    IsRefreshing = true;
                    foreach (var viewModel in Servers)
                    {
                        _sharedRegistry.UnregisterServer(viewModel.ServerKey, ServerBrowserTab);
                    }
                    Servers.Clear();
                });
                // Not awaited; results arrive through ExpandedRaw and Completed, and the catch
                // only covers a cancellation thrown before the call returns.
                ServerListSource.RefreshAsync(cancellationToken);
            }
            catch (OperationCanceledException)
            {
                Logger.DebugFormat("Cancelled");
            }
        }

        /// <summary>
        /// Builds a new ServerBrowserFilter from the filter view model and makes it active; callers
        /// refresh the view afterwards. Hiding passworded servers maps to PasswordRequired false,
        /// so only servers without a password pass; otherwise null leaves it unchecked.
        /// </summary>
        private void ParseFilter()
        {
            ServerBrowserFilter f = new ServerBrowserFilter();
            f.GameType = Filter.GameType;
            f.ServerName = Filter.ServerName;
            f.BattlEyeEnabled = Filter.BattlEye;
            f.MissionName = Filter.MissionName;
            f.MapName = Filter.MapName;
            f.MinPlayers = Filter.MinPlayers;
            f.MaxPlayers = Filter.MaxPlayers;
            f.PasswordRequired = Filter.HidePasswordedServers ? false : (bool?) null;
            f.HideEmpty = Filter.HideEmptyServers;
            f.HideFull = Filter.HideFullServers;
            f.HideMonetized = Filter.HideMonetizedServers;
            f.OnlyOfficials = Filter.ShowOfficialServersOnly;
            f.MaxPing = Filter.Ping;
            f.AiLevel = Filter.AiLevel;
            f.Difficulty = Filter.Difficulty;
            f.HelicopterFlightModel = Filter.HelicoperFlightModel;
            f.WeaponsCrosshair = Filter.WeaponCrosshairEnabled;
            f.ThirdPersonCamera = Filter.ThirdPersonCameraEnabled;
            // A null free text is treated as empty, which splits into one empty term that
            // FilterFnc skips as whitespace.
            string[] critters = SplitRegex.Split(Filter.FreeText ?? "");

            // Terms without a leading minus must all be found; surrounding quotes are removed, so
            // "red base" searches for the phrase red base.
            f.FreeTextSearch = critters.Where(t => !t.StartsWith("-")).Select(t => t.Trim('\"')).ToArray();
            // Terms with a leading minus exclude rows; all leading minus signs and then quotes are
            // trimmed, so -"red base" excludes the phrase red base.
            f.FreeTextSearchExclude = critters.Where(t => t.StartsWith("-")).Select(t => t.TrimStart('-').Trim('\"')).ToArray();
            SetActiveFilter(f);
        }

        private void SetActiveFilter(ServerBrowserFilter serverBrowserFilter)
        {
            _currentServerBrowserFilter = serverBrowserFilter;
        }

        /// <summary>
        /// A row passes only if every set criterion accepts it; a null nullable criterion or a
        /// false flag is not applied. Text criteria are case-insensitive substring matches.
        /// </summary>
        private bool FilterFnc(object o)
        {
            // With no parsed filter every row is shown.
            if (_currentServerBrowserFilter == null)
                return true;
            var server = (ServerRowViewModel)o;
            var filter = _currentServerBrowserFilter;
            #region String filter stuff
            if (!string.IsNullOrWhiteSpace(filter.MapName))
            {
                if (server.Map.IndexOf(filter.MapName, StringComparison.InvariantCultureIgnoreCase) == -1)
                    return false;
            }
            if (!string.IsNullOrWhiteSpace(filter.MissionName))
            {
                if (server.Mission.IndexOf(filter.MissionName, StringComparison.InvariantCultureIgnoreCase) == -1)
                    return false;
            }
            if (!string.IsNullOrWhiteSpace(filter.ServerName))
            {
                // The server name criterion also passes a row whose IP address text equals it
                // exactly, so typing an address finds that server.
                if (server.Name.IndexOf(filter.ServerName, StringComparison.InvariantCultureIgnoreCase) == -1 && server.IpAddress.ToString() != filter.ServerName)
                    return false;
            }
            if (filter.BattlEyeEnabled != null)
            {
                if (server.IsAntiCheatEnabled != filter.BattlEyeEnabled)
                    return false;
            }
            if (filter.PasswordRequired != null)
            {
                if (server.IsPasswordRequired != filter.PasswordRequired)
                    return false;
            }
            if (filter.DedicatedServer != null)
            {
                if (server.IsDedicated != filter.DedicatedServer)
                    return false;
            }
            // Any game type other than Zeus must match exactly.
            if (filter.GameType != null && filter.GameType != GameType.Zeus)
            {
                if (server.GameType != filter.GameType)
                    return false;
            }
            // Zeus selects the whole Zeus family through ZeusGameTypes.
            if (filter.GameType == GameType.Zeus && filter.GameType != null)
            {
                if (Array.IndexOf(ZeusGameTypes, server.GameType) == -1)
                    return false;
            }
            // Both player bounds are inclusive: with MinPlayers 2 and MaxPlayers 10, servers with
            // 2 to 10 current players pass.
            if (filter.MinPlayers != null)
            {
                if (server.CurrentPlayers < filter.MinPlayers && filter.MinPlayers != null)
                    return false;
            }
            if (filter.MaxPlayers != null)
            {
                if (server.CurrentPlayers > filter.MaxPlayers && filter.MaxPlayers != null)
                    return false;
            }
            // Hides only servers with zero current players.
            if (filter.HideEmpty && server.CurrentPlayers == 0)
                return false;
            // A server counts as full when current players equal maximum players, so 0 of 0 is
            // hidden as full.
            if (filter.HideFull && server.CurrentPlayers == server.MaxPlayers)
                return false;
            if (filter.AiLevel != null)
            {
                if (server.AiLevel != filter.AiLevel)
                    return false;
            }
            if (filter.Difficulty != null)
            {
                if (server.Difficulty != filter.Difficulty)
                    return false;
            }
            if (filter.ThirdPersonCamera != null)
            {
                if (server.IsThirdPersonViewEnabled != filter.ThirdPersonCamera)
                    return false;
            }
            if (filter.WeaponsCrosshair != null)
            {
                if (server.IsWeaponCrosshairEnabled != filter.WeaponsCrosshair)
                    return false;
            }
            if (filter.HelicopterFlightModel != null)
            {
                if (server.HelicopterFlightModel != filter.HelicopterFlightModel)
                    return false;
            }
            // ReSharper disable once PossibleInvalidOperationException
            if (filter.DedicatedServer != null && server.IsDedicated != filter.DedicatedServer)
                return false;
            // Ping equal to the limit still passes.
            if (filter.MaxPing != null)
            {
                if (server.Ping > filter.MaxPing)
                    return false;
            }
            if (filter.OnlyOfficials && !server.IsOfficial)
                return false;
            if (filter.HideMonetized && server.IsMonetized)
                return false;
            // Every non-blank include term must appear in the map, the mission or the name; two
            // terms found in different fields still pass.
            if (filter.FreeTextSearch != null)
            {
                foreach (string s in filter.FreeTextSearch)
                {
                    if (!string.IsNullOrWhiteSpace(s))
                    {
                        if (server.Map.IndexOf(s, StringComparison.InvariantCultureIgnoreCase) == -1
                            && server.Mission.IndexOf(s, StringComparison.InvariantCultureIgnoreCase) == -1
                            && server.Name.IndexOf(s, StringComparison.InvariantCultureIgnoreCase) == -1)
                        {
                            return false;
                        }
                    }
                }
            }

            // A non-blank exclude term found in any of the three fields rejects the row.
            if (filter.FreeTextSearchExclude != null)
            {
                foreach (string s in filter.FreeTextSearchExclude)
                {
                    if (!string.IsNullOrWhiteSpace(s))
                    {
                        if (server.Map.IndexOf(s, StringComparison.InvariantCultureIgnoreCase) != -1
                            || server.Mission.IndexOf(s, StringComparison.InvariantCultureIgnoreCase) != -1
                            || server.Name.IndexOf(s, StringComparison.InvariantCultureIgnoreCase) != -1)
                        {
                            return false;
                        }
                    }
                }
            }
            #endregion

            return true;
        }

        public ICommand ClearFilterCommand { get; private set; }
        public ICommand RefreshCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }
        public ICommand ForceRefreshCommand { get; private set; }
        public ICommand SaveDataCommand { get; private set; }
        public ICommand ToggleSortMode { get; private set; }

        /// <summary>
        /// Reset on the filter view model is expected to raise FilterStringUpdated, which reparses
        /// and refreshes the view.
        /// </summary>
        private void ExecuteClearFilterCommand()
        {
            Filter.Reset();
        }

        /// <summary>
        /// Builds the XML from a snapshot of all loaded rows, filtered or not, then asks for a
        /// target file; cancelling the dialog discards the document. Any exception in building, the
        /// dialog or saving is shown in a message box.
        /// </summary>
        private void ExecutaSaveDataCommand()
        {
            try
            {
                // Copying first means the query below does not enumerate the live collection that
                // batches may append to.
                var serversList = Servers.ToList();
                XDocument doc = new XDocument(
                    new XElement("servers",
                        from server in serversList
                        select
                            new XElement("server",
                                new XAttribute("name", StringNormalize(server.Name)),
                                new XAttribute("mission", server.Mission),
                                new XAttribute("map", server.Map),
                                new XAttribute("gameType", server.GameType),
                                new XAttribute("state", server.SessionState),
                                new XAttribute("ipAddress", server.IpAddress),
                                new XAttribute("port", server.Port),
                                new XAttribute("players", server.CurrentPlayers),
                                new XAttribute("maxPlayers", server.MaxPlayers),
                                new XAttribute("version", server.CurrentGameVersion),
                                new XAttribute("battlEye", server.IsAntiCheatEnabled),
                                new XAttribute("isDedicated", server.IsDedicated),
                                new XAttribute("isPasswordRequired", server.IsPasswordRequired),
                                new XAttribute("isLocked", server.IsLocked),
                                new XAttribute("allowedFilePatchingMode", server.AllowedFilePatchingMode),
                                new XAttribute("sameModsRequired", server.SameModsRequired),
                                new XAttribute("signatureCheckRequired", server.SignatureCheckRequired),
                                new XAttribute("tags", server.Tags),
                                new XElement("mods",
                                    from mod in server.ModList
                                    select
                                        new XElement("mod",
                                            new XAttribute("name", mod.ModName),
                                            new XAttribute("hash", mod.Hash),
                                            new XAttribute("steamId", mod.SteamId))),
                                new XElement("signatures",
                                    from sig in server.Signatures
                                    select new XElement("signature", sig))
                            )
                    ));

                SaveFileDialog saveFileDialog = new SaveFileDialog()
                {
                    Filter = "XML file|*.xml|All files|*.*"
                };
                // ShowDialog returns a nullable result, so only an explicit true saves.
                bool? result = saveFileDialog.ShowDialog();
                if (result == true)
                {
                    doc.Save(saveFileDialog.FileName);
                }
            }
            catch (Exception e)
            {
                SharedResources.ModernMessageBox.Show(e.ToString(), "Save error");
            }
        }
        /// <summary>
        /// Removes every control character so the server name can be written as an XML attribute;
        /// for example a name with a tab between two words comes out with the words joined.
        /// </summary>
        static string StringNormalize(string s)
        {
            return new string(s.Where(c => !char.IsControl(c)).ToArray());
        }

        public bool IsFilterActive
        {
            get { return GetValue(IsFilterActiveProperty); }
            set { SetValue(IsFilterActiveProperty, value); }
        }

        public int MaxServerCount
        {
            get { return GetValue(MaxServerCountProperty); }
            set { SetValue(MaxServerCountProperty, value); }
        }

        public int CurrentServerCount
        {
            get { return GetValue(CurrentServerCountProperty); }
            set { SetValue(CurrentServerCountProperty, value); }
        }

        /// <summary>
        /// The setter is private so only the constructor and Steam status messages change it.
        /// </summary>
        public bool IsServerBrowserAvailable
        {
            get { return this._isServerBrowserAvailable; }
            private set { this.SetValue(ref this._isServerBrowserAvailable, value); }
        }
        /// <summary>
        /// Assigning a filter clears IsFilterActive, reparses and refreshes; it relies on
        /// ServersView already existing.
        /// </summary>
        public ServersFilterViewModel Filter
        {
            get { return GetValue(FilterProperty); }
            set
            {
                SetValue(FilterProperty, value);
                IsFilterActive = false;
                ParseFilter();
                ServersView.Refresh();
            }
        }

        /// <summary>
        /// Sets the sorter's mode before refreshing, because the view sorts with the sorter's
        /// current state.
        /// </summary>
        public PingSorterMode Sort
        {
            get { return GetValue(SortProperty); }
            set
            {
                SetValue(SortProperty, value);
                _sorter.Mode = value;
                ServersView.Refresh();
            }
        }

        /// <summary>
        /// Each change refreshes the view, so ToggleSortMode choosing a new mode refreshes twice:
        /// once for the mode and once for the direction reset.
        /// </summary>
        public bool SortReversed
        {
            get { return _sortReversed; }
            set
            {
                SetValue(ref _sortReversed, value);
                _sorter.IsReversed = value;
                ServersView.Refresh();
            }
        }

        /// <summary>
        /// Set true by Activate and false on completion or cancellation, both on the UI context.
        /// </summary>
        public bool IsRefreshing
        {
            get { return GetValue(IsRefreshingProperty); }
            private set { SetValue(IsRefreshingProperty, value); }
        }

    }
}
