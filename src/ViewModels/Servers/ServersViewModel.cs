/*
 * Drives the launcher's server browser: it builds one tab view model per server list source, keeps
 * server rows' mod matches current as extensions change, and turns join, direct-connect and host
 * requests into game launches. Every row is built by ServerViewModelFactoryMethod, which hands it
 * JoinRequestHandlerAsync and ToogleFavoriteHandler as callbacks, so joins from rows come back
 * here. The ServerModRegistry, built with that same factory and shared with every tab, is queried
 * by Steam publish id whenever the extension manager reports a sync or a list change. Tab switches
 * cancel the previous activation through one shared CancellationTokenSource. No tab is activated
 * until InitializeAsync or a tab change runs, and InitializeAsync also restores the sort and
 * filter settings that Save writes to a JSON file.
 */
using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

using Launcher.Extensions;
using Launcher.Extensions.Models;
using Launcher.Steam;
using Launcher.Steam.Messages;
using Launcher.Steam.Servers;
using Launcher.ViewModels.Units;
using Launcher.Views.Servers;

using log4net;

using SharedResources;
using SharedResources.Mvvm;

using Utils;
using Utils.IO;
using Utils.Messaging;
using Utils.Threading;

namespace Launcher.ViewModels.Servers
{
	internal class ServersViewModel : ViewModel
	{
		private IContext UIContext { get; set; }
		private IGameExecutor GameExecutor { get; set; }
		private IGameLauncher GameLauncher { get; set; }
		private ILauncherSteamFacade LauncherSteamFacade { get; set; }
		private IServerBrowserService ServerBrowserService { get; set; }
		private Version GameVersion { get; set; }

		/// <summary>
		/// One source shared by all tab activations; it is cancelled and replaced on each tab
		/// change, so only the latest activation keeps a live token.
		/// </summary>
		private CancellationTokenSource _commonCancellationTokenSource;

		public ServersTabViewModel InternetServersTab { get; private set; }
		public ServersTabViewModel FriendsServersTab { get; private set; }
		public ServersTabViewModel RecentServersTab { get; private set; }
		public ServersTabViewModel LanServersTab { get; private set; }
		public ServersTabViewModel FavoriteServersTab { get; private set; }
		public ServersTabViewModel UnitsServersTab { get; private set; }

		public ICommand InvokeDirectConnectCommand { get; private set; }
		public ICommand NewServerCommand { get; private set; }

		private ServersTabViewModel[] _tabs;

		/// <summary>
		/// Shared by every tab through the tab context; UpdateExtension asks it for the rows that
		/// use a given mod.
		/// </summary>
		private readonly ServerModRegistry _sharedRegistry;
		private readonly IExtensionManager _extensionManager;
		private readonly IDialogService _dialogService;
		private readonly LauncherViewModel _launcherViewModel;
		private readonly IMediator _mediator;
		private readonly IKnownPathsService _knownPathsService;
		private readonly ISteamUgcDownloadManager _ugcDownloadManager;
		private readonly IUnitsViewModel _unitsViewModel;
		private readonly ILoadedExtensionsManager _loadManager;
		private readonly IParametersViewModel _parametersViewModel;

		private readonly Func<IServerInfo, ServerRowViewModel> _serverViewModelFactory;

		private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();

		#region Tabs

		private ServerBrowserTab _currentTab = ServerBrowserTab.Favorites;
		public ServerBrowserTab CurrentTab
		{
			get { return _currentTab; }
			set
			{
				// Only a reported change triggers activation; ChangeTabRequest then assigns the
				// same value back, which re-enters this setter with no change.
				if (SetValue(ref _currentTab, value, () => CurrentTab))
				{
					ChangeTabRequest(value);
				}
			}
		}

		public ServersTabViewModel CurrentTabViewModel
		{
			get
			{
				switch (CurrentTab)
				{
					case ServerBrowserTab.Internet:
						return InternetServersTab;
					case ServerBrowserTab.Friends:
						return FriendsServersTab;
					case ServerBrowserTab.Recent:
						return RecentServersTab;
					case ServerBrowserTab.Favorites:
						return FavoriteServersTab;
					case ServerBrowserTab.Lan:
						return LanServersTab;
					case ServerBrowserTab.Units:
						return UnitsServersTab;
					default:
						// Any value outside the listed cases throws, so a new ServerBrowserTab
						// member needs a case here.
						throw new ArgumentOutOfRangeException();
				}
			}
		}
		#endregion

		public bool IsServerBrowserAvailable { get; private set; }
		private readonly BiServersList _biServersList = new BiServersList();

		public ServersViewModel(
			IGameExecutor gameExecutor, 
			IGameLauncher gameLauncher, 
			ILauncherSteamFacade steamFacade, 
			IContext uiContext,
			[CanBeNull] Version gameVersion,
			IExtensionManager extensionManager,
			IDialogService dialogService,
			LauncherViewModel launcherViewModel,
			IMediator mediator,
			IKnownPathsService knownPathsService,
			ISteamUgcDownloadManager ugcDownloadManager,
			IUnitsViewModel unitsViewModel,
			[NotNull] ILoadedExtensionsManager loadManager,
			[NotNull] IParametersViewModel parametersViewModel)
		{
			// Only these two dependencies are null-checked; steamFacade is dereferenced below
			// without a check, and unitsViewModel may be null.
			if (loadManager == null)
			{
				throw new ArgumentNullException("loadManager");
			}

			if (parametersViewModel == null)
			{
				throw new ArgumentNullException("parametersViewModel");
			}

			UIContext = uiContext;
			GameExecutor = gameExecutor;
			GameLauncher = gameLauncher;
			LauncherSteamFacade = steamFacade;
			ServerBrowserService = LauncherSteamFacade.ServerBrowserService;
			// A null game version becomes 0.0 so the status decider and mod matching always get a
			// value.
			GameVersion = gameVersion ?? new Version(0, 0);

			_serverViewModelFactory = ServerViewModelFactoryMethod;
			_sharedRegistry = new ServerModRegistry(_serverViewModelFactory);
			_extensionManager = extensionManager;
			_dialogService = dialogService;
			_launcherViewModel = launcherViewModel;
			_mediator = mediator;
			_knownPathsService = knownPathsService;
			_ugcDownloadManager = ugcDownloadManager;
			_unitsViewModel = unitsViewModel;
			_loadManager = loadManager;
			_parametersViewModel = parametersViewModel;

			extensionManager.ModSynchronized += ExtensionManagerOnModSynchronized;
			extensionManager.ExtensionsListChanged += ExtensionManagerOnExtensionsListChanged;

			// Computed once from the Steam facade; afterwards only HandleSteamStatusChange alters
			// it.
			IsServerBrowserAvailable =
				steamFacade.IsSteamInitialized &&
				steamFacade.IsSteamClientRunning &&
				steamFacade.IsOnline;

			_mediator.Register<SteamClientStatusChangedMessage>(this, HandleSteamStatusChange);

			if (unitsViewModel != null)
			{
				unitsViewModel.Servers.CollectionChanged += ServersOnCollectionChanged;
			}

			// One parameter object is shared by all five tabs, so they see the same registry,
			// executor, launcher and version.
			var sharedTabContext = new ServersTabViewModel.ServersTabViewModelParams(
				GameExecutor,
				GameLauncher,
				GameVersion,
				uiContext,
				_sharedRegistry, extensionManager, this, mediator);

			InternetServersTab = new ServersTabViewModel(sharedTabContext, new InternetServerListSource(_serverViewModelFactory, steamFacade.ServerBrowserService), ServerBrowserTab.Internet);
			FriendsServersTab = new ServersTabViewModel(sharedTabContext, new FriendsServerListSource(_serverViewModelFactory, steamFacade.ServerBrowserService), ServerBrowserTab.Friends);
			RecentServersTab = new ServersTabViewModel(sharedTabContext, new RecentServerListSource(_serverViewModelFactory, steamFacade.ServerBrowserService), ServerBrowserTab.Recent);
			FavoriteServersTab = new ServersTabViewModel(sharedTabContext, new FavoriteServerListSource(_serverViewModelFactory, steamFacade.ServerBrowserService), ServerBrowserTab.Favorites);
			UnitsServersTab = new ServersTabViewModel(sharedTabContext, new UnitsServerListSource(_serverViewModelFactory, steamFacade.ServerBrowserService, unitsViewModel), ServerBrowserTab.Units);

			_tabs = new[]  {InternetServersTab, FriendsServersTab, RecentServersTab, FavoriteServersTab, UnitsServersTab};

			NewServerCommand = new RelayCommand(ExecuteNewServerCommand);
			InvokeDirectConnectCommand = new RelayCommand(ExecuteInvokeDirectConnect);
		}

		private void ServersOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
		}

		/// <summary>
		/// Builds a fresh creation context for each row, so every row gets the current game version
		/// and callbacks. A failure is logged and rethrown, leaving the caller to handle it.
		/// </summary>
		internal ServerRowViewModel ServerViewModelFactoryMethod(IServerInfo serverInfo)
		{
			try
			{
				var creationContext = new ServerRowViewModel.ServerRowViewModelCreationContext(
					ServerStatusDeciderFactory.Create(GameVersion),
					GameExecutor,
					GameLauncher,
					JoinRequestHandlerAsync,
					ServerBrowserService,
					ToogleFavoriteHandler,
					GameVersion, _biServersList, LauncherSteamFacade, _unitsViewModel );

				return ServerRowViewModel.Create(creationContext, serverInfo);
			}
			catch (Exception e)
			{
				Logger.Error(e);
				throw;
			}
		}

		private void HandleSteamStatusChange(SteamClientStatusChangedMessage m)
		{
			// Runs on the UI context; because of &=, a message can only clear availability, never
			// set it back to true.
			UIContext.Invoke(() => IsServerBrowserAvailable &= m.Args.IsClientRunning&& m.Args.IsClientRunning);
		}

		/// <summary>
		/// Flips the favorite flag in the server browser service and returns the new state: true
		/// when the server was just added.
		/// </summary>
		private bool ToogleFavoriteHandler(ServerRowViewModel arg)
		{
			if (ServerBrowserService.IsFavorite(arg.ServerKey))
			{
				ServerBrowserService.RemoveFavorite(arg.ServerKey);
				return false;
			}
			else
			{
				ServerBrowserService.AddFavorite(arg.ServerKey);
				return true;
			}
			
		}

		/// <summary>
		/// The checks run in order: mods dialog, file patching, anti-cheat, running game, password.
		/// Each one can abort the join. A declined prompt returns without starting the game, but
		/// settings changed by earlier prompts stay changed. A known password skips its prompt.
		/// </summary>
		private async void JoinRequestHandlerAsync(ServerRowViewModel serverRowViewModel, string password)
		{
			// Any null among the row, launcher view model or its parameters ends the handler with
			// no prompt and no launch.
			if (serverRowViewModel != null && _launcherViewModel != null && _launcherViewModel.Parameters != null)
			{
				// These three values are read before the mods dialog opens, so the checks below
				// use the settings as they stood at that moment.
				var isFilePatchingEnabled = _launcherViewModel.Parameters.IsFilePatchingEnabled;
				var isHeadlessClientEnabled = _launcherViewModel.Parameters.IsHeadlessClientEnabled;
				var isBattlEyeEnabled = _launcherViewModel.Parameters.IsBattlEyeEnabled;

				// The mods list view model is disposed as soon as its dialog result has been read,
				// before any later prompt.
				using (var lvm = new ServerModsListViewModel(serverRowViewModel, LauncherSteamFacade, _extensionManager, _ugcDownloadManager, _loadManager, _parametersViewModel))
				{
					var window = new ServerModsWindow(lvm);

					// The dialog is shown with lvm.LoadAsync as its load step; the handler resumes
					// once the dialog has closed.
					await _dialogService.ShowDialog(window, () => lvm.LoadAsync());

					if (lvm.ModalResult == ServerModsListDialogResult.ChangeMods)
					{
						_launcherViewModel.MainViewMode = MainViewMode.Addons;
						return;
					}

					// Any result other than Join or ChangeMods, such as closing the dialog,
					// cancels the join.
					if (lvm.ModalResult != ServerModsListDialogResult.Join)
					{
						return;
					}
				}

				// Dedicated servers allow patching for AllowForEveryone, and for
				// AllowForHeadClient only with the headless client enabled; any other server
				// allows it only for AllowForEveryone. Example: a dedicated server with
				// AllowForHeadClient and headless off gives (false) || (true) = true, so patching
				// is disallowed.
				var isFilePatchingDisallowed = serverRowViewModel.IsDedicated
					? (serverRowViewModel.AllowedFilePatchingMode != AllowedFilePatchingMode.AllowForEveryone &&
						 serverRowViewModel.AllowedFilePatchingMode != AllowedFilePatchingMode.AllowForHeadClient) ||
						(serverRowViewModel.AllowedFilePatchingMode == AllowedFilePatchingMode.AllowForHeadClient && isHeadlessClientEnabled == false)
					: serverRowViewModel.AllowedFilePatchingMode != AllowedFilePatchingMode.AllowForEveryone;

				if (isFilePatchingEnabled && isFilePatchingDisallowed)
				{
					var result = ModernMessageBox.Show(
						MessageBoxTemplates.SBFilePatchingMismatch_PatchingNotAllowed);
					if (result != MessageBoxResult.Yes)
					{
						return;
					}
					else
					{
						// A Yes turns file patching off in the launcher parameters and the join
						// continues; the change stays even if a later prompt cancels.
						_launcherViewModel.Parameters.IsFilePatchingEnabled = false;
					}
				}

				if (!isBattlEyeEnabled)
				{
					if (serverRowViewModel.IsAntiCheatEnabled)
					{
						var result = ModernMessageBox.Show(
							MessageBoxTemplates.SBBattlEyeRequired);
						if (result != MessageBoxResult.Yes)
						{
							return;
						}
						else
						{
							// Accepting turns BattlEye on in the parameters before the join
							// continues.
							_launcherViewModel.Parameters.IsBattlEyeEnabled = true;
						}
					}
				}

				if (GameExecutor.GetRunningGameInstanciesInCurrentSession())
				{
					var result = ModernMessageBox.Show(MessageBoxTemplates.SBRestartGame);
					if (result == MessageBoxResult.Yes)
					{
						// If the running game cannot be closed, the join stops here.
						if (!GameExecutor.CloseGameInstancies())
						{
							return;
						}
					}
					else {
						return;
					}
				}
				var passwordOrNull = password;

				// The prompt appears only when the server needs a password and none, or an empty
				// one, was supplied.
				if (serverRowViewModel.IsPasswordRequired && string.IsNullOrEmpty(passwordOrNull))
				{
					var viewModel = new ServerPasswordViewModel(serverRowViewModel);
					var window = new ServerPasswordWindow(viewModel)
					{
						Owner = Application.Current.MainWindow
					};

					var result = window.ShowDialog();
					// Only an explicit true dialog result accepts; false or null cancels the join.
					if (result.HasValue && result.GetValueOrDefault())
					{
						passwordOrNull = viewModel.Password;
					}
					else
					{
						return;
					}
				}

				var gameParameterProcessorContext = new GameParameterProcessorContext()
				{
					DirectConnectPort = (ushort)serverRowViewModel.ConnectionPort,
					DirectConnectIpAddress = serverRowViewModel.IpAddress.ToString(),
					MissionName = serverRowViewModel.Mission
				};

				// Only null is skipped, so an empty password supplied for a server that does not
				// require one is still passed on.
				if (passwordOrNull != null)
				{
					gameParameterProcessorContext.DirectConnectPassword = passwordOrNull;
				}

				// The launch is awaited, but the handler is async void, so its caller cannot await
				// it.
				await GameLauncher.PlayAsync(gameParameterProcessorContext, GameLauncherInvocationSource.JoinServer);
			}
		}

		/// <summary>
		/// Add and Remove update only the changed items, and Reset rechecks every known extension.
		/// Replace and Move leave the array empty, so nothing is updated for them.
		/// </summary>
		private void ExtensionManagerOnExtensionsListChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			Logger.InfoFormat("Action: {0}", e.Action);

			var extensions = new ExtensionInfo[0];

			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add:
				case NotifyCollectionChangedAction.Remove:
					// For Add, NewItems is set and is used; for Remove, only OldItems is set, so
					// the fallback picks it.
					extensions = (e.NewItems ?? e.OldItems).OfType<ExtensionInfo>().ToArray();
					break;
				case NotifyCollectionChangedAction.Reset:
					extensions = _extensionManager.ObservableExtensions.ToSyncArray();
					break;
			}

			foreach (var extension in extensions)
			{
				Logger.DebugFormat("Updating mod - list updated {0}", extension.Identifier);
				UpdateExtension(extension);
			}
		}

		private void ExtensionManagerOnModSynchronized(object sender, ModSynchronizedArgs e)
		{
			Logger.DebugFormat("Updating mod - synchronized {0}", e.Extension.Identifier);
			UpdateExtension(e.Extension);
		}

		/// <summary>
		/// Only Steam addons are handled; other identifier types are ignored. Every server row that
		/// lists the addon's publish id gets its mod match recomputed against the full current
		/// extension list.
		/// </summary>
		private void UpdateExtension(ExtensionInfo extension)
		{
			var steamIdentifier = extension.Identifier as SteamAddonIdentifier;

			if (steamIdentifier != null)
			{
				var serversWithMod = _sharedRegistry.GetAllServersWithModId(steamIdentifier.PublishId).ToList();

				// ToDictionary throws if two extensions share an identifier. The dictionary is
				// built even when no server uses the mod.
				var availableMods = _extensionManager.ObservableExtensions.ToSyncArray()
					.ToDictionary(t => t.Identifier, t => t);

				if (serversWithMod.Count > 0)
				{
					Logger.DebugFormat("Updating {0} servers with mod {1}", serversWithMod.Count, steamIdentifier);
				}

				foreach (var server in serversWithMod)
				{
					ServerModMatchHelper.UpdateModMatch(GameVersion, server, availableMods);
				}
			}
		}

		/// <summary>
		/// The previous source is cancelled before it is disposed, so the old tab's activation sees
		/// cancellation. A new source is then made for this activation, and force is passed through
		/// to Activate.
		/// </summary>
		internal void ChangeTabRequest(ServerBrowserTab value, bool force = false)
		{
			if (_commonCancellationTokenSource != null)
			{
				_commonCancellationTokenSource.Cancel();
				_commonCancellationTokenSource.Dispose();
			}

			_commonCancellationTokenSource = new CancellationTokenSource();
			// Called from the setter, the value is already stored. Called directly with a
			// different tab, this assignment runs the setter, which calls this method again before
			// Activate below runs.
			CurrentTab = value;
			this.CurrentTabViewModel.Activate(_commonCancellationTokenSource.Token, force);
		}

		/// <summary>
		/// The shared server list is initialized before any tab is activated, since every row is
		/// created with it. Each stage has its own try block, so a failure there is logged without
		/// stopping the settings load.
		/// </summary>
		public async Task InitializeAsync()
		{
			try
			{
				await _biServersList.InitializeAsync();
				// Favorites is already the default, so this assignment usually causes no change,
				// and the explicit call below is what activates the tab.
				CurrentTab = ServerBrowserTab.Favorites;
				ChangeTabRequest(ServerBrowserTab.Favorites);
				this.NotifyPropertyChanged("ServersViewModel");
			}
			catch (Exception e)
			{
				Logger.Error(e);
			}
			try
			{ 
				// Settings are applied through the UI context because they set filter and sort on
				// bound tab view models.
				UIContext.Invoke(LoadGameBrowserSettings);
			}
			catch (Exception e)
			{
				Logger.Error(e);
			}
		}

		/// <summary>
		/// Sort and filter are saved for five tabs; LanServersTab is not included. Any failure,
		/// including a write error, is logged and does not propagate.
		/// </summary>
		public void Save()
		{
			try
			{
				var settings = new ServerBrowserSettings()
				{
					FavoritesTab = SaveTabSettings(FavoriteServersTab),
					RecentTab = SaveTabSettings(RecentServersTab),
					FriendsTab = SaveTabSettings(FriendsServersTab),
					InternetTab = SaveTabSettings(InternetServersTab),
					UnitsTab = SaveTabSettings(UnitsServersTab)
				};


				JsonSerializerHelper.SerializeToFile(GetSettingsFilePath(), settings);
			}
			catch (Exception e)
			{
				Logger.Error(e);
			}
		}

		private string GetSettingsFilePath()
		{
			return System.IO.Path.Combine(_knownPathsService.AppDataFolderPath, "ServerBrowser.Settings.json");
		}

		/// <summary>
		/// A null tab yields empty default settings, so the saved file always has an entry for
		/// every saved tab.
		/// </summary>
		[NotNull]
		private ServerBrowserTabSettings SaveTabSettings([CanBeNull] ServersTabViewModel tab)
		{
			if (tab == null)
			{
				return new ServerBrowserTabSettings();
			}

			// Sort is stored as its enum name so that LoadTabSettings can read it back with
			// Enum.TryParse; the filter is saved as a single entry.
			return new ServerBrowserTabSettings()
			{
				Sort = tab.Sort.ToString(),
				IsSortReversed = tab.SortReversed,
				Filters = new[]
				{
					tab.Filter.ToString()
				}
			};
		}

		/// <summary>
		/// Null tabs or settings are skipped. Only the first saved filter is applied, and errors
		/// are logged per tab, so one bad entry does not block the other tabs.
		/// </summary>
		private void LoadTabSettings([CanBeNull] ServersTabViewModel tab, [CanBeNull] ServerBrowserTabSettings tabSettings)
		{
			if (tab == null)
			{
				return;
			}

			if (tabSettings == null)
			{
				return;
			}

			try
			{
				if (tabSettings.Filters != null && tabSettings.Filters.Length > 0)
				{
					tab.Filter.FilterText = tabSettings.Filters[0];
					tab.Filter.Update(true);
				}

				PingSorterMode psm;
				// If Sort is missing or does not parse as a PingSorterMode, both the sort and its
				// reversal flag keep their current values.
				if (Enum.TryParse(tabSettings.Sort, out psm))
				{
					tab.Sort = psm;
					tab.SortReversed = tabSettings.IsSortReversed;
				}

			}
			catch (Exception e)
			{
				Logger.Error(e);
			}
		}

		private void LoadGameBrowserSettings()
		{
			// A new ServerBrowserSettings is passed as the default; any tab entry that comes back
			// null is skipped by LoadTabSettings.
			var settings = JsonSerializerHelper.DeserializeFromFile(GetSettingsFilePath(),
				new ServerBrowserSettings());


			LoadTabSettings(FavoriteServersTab, settings.FavoritesTab);
			LoadTabSettings(RecentServersTab, settings.RecentTab);
			LoadTabSettings(FriendsServersTab, settings.FriendsTab);
			LoadTabSettings(InternetServersTab, settings.InternetTab);
			LoadTabSettings(UnitsServersTab, settings.UnitsTab);
		}

		#region Commands

		/// <summary>
		/// Opens the direct-connect dialog and launches only on an explicit OK. A running game must
		/// be closed first, the same way a join requires.
		/// </summary>
		private void ExecuteInvokeDirectConnect()
		{
			var viewModel = new DirectConnectViewModel();
			var window = new DirectConnectWindow(viewModel);

			var boxResult = window.ShowDialog();
			

			if (boxResult.GetValueOrDefault())
			{
				if (GameExecutor.GetRunningGameInstanciesInCurrentSession())
				{
					var result = ModernMessageBox.Show(MessageBoxTemplates.SBRestartGame);
					if (result == MessageBoxResult.Yes)
					{
						if (!GameExecutor.CloseGameInstancies())
						{
							return;
						}
					} else {
						return;
					}
				}

				var gameParameterProcessorContext = new GameParameterProcessorContext()
				{
					DirectConnectPort = (ushort)(viewModel.Port ?? 2302),
					DirectConnectIpAddress = viewModel.ServerAddress
				};

				if (viewModel.Password != null)
				{
					gameParameterProcessorContext.DirectConnectPassword = viewModel.Password;
				}

				// The returned task is not awaited, so the command returns while the launch is
				// still in progress.
				GameLauncher.PlayAsync(gameParameterProcessorContext, GameLauncherInvocationSource.DirectConnect);
			}
		}

		/// <summary>
		/// Starts the game with -setupHost after any running instance has been closed; a declined
		/// prompt or a failed close means no launch.
		/// </summary>
		private void ExecuteNewServerCommand()
		{
			if (GameExecutor.GetRunningGameInstanciesInCurrentSession())
			{
				var result = ModernMessageBox.Show(MessageBoxTemplates.SBRestartGame);
				if (result == MessageBoxResult.Yes)
				{
					if (!GameExecutor.CloseGameInstancies())
					{
						return;
					}
				} else {
					return;
				}
			}

			var gameParameterProcessorContext = new GameParameterProcessorContext()
			{
				ExtraParameters = "-setupHost"
			};

			GameLauncher.PlayAsync(gameParameterProcessorContext, GameLauncherInvocationSource.HostServer);
		}
		#endregion

		/// <summary>
		/// Cancels the current tab activation without disposing the source.
		/// </summary>
		public void Shutdown()
		{
			if (_commonCancellationTokenSource != null)
			{
				_commonCancellationTokenSource.Cancel();
			}
		}

		/// <summary>
		/// Stops the running refresh by cancelling the shared token; the next tab change replaces
		/// the source.
		/// </summary>
		public void CancelRefresh()
		{
			if (_commonCancellationTokenSource != null)
			{
				_commonCancellationTokenSource.Cancel();
			}
		}
	}
}
