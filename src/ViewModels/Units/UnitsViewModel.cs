/*
 * Loads the units of the signed-in Steam user, shows them as a selectable list and keeps the
 * player's preselected unit in application settings. Setup must supply the Steam facade before
 * Initialize runs. Initialize waits for the units service, saves the current choice, rebuilds
 * Units and Servers through Refresh, then reads the saved choice back and raises
 * InitializationCompleted. ViewStatus starts at InProgress, and SetStatus moves it to Ready,
 * NotConnected, Error or SteamUserUnknown. SelectedUnitId, IsUnitPreselected and
 * DoNotSelectUnitActive are linked setters that assign one another and recompute each unit's
 * IsSelected.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Web.UI;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Launcher.Steam;
using Launcher.Units;
using log4net;
using SharedResources;
using SharedResources.Mvvm;
using Utils;
using Utils.Threading;

namespace Launcher.ViewModels.Units
{
    public class UnitsViewModel : ViewModel, IUnitsViewModel
    {
        public event EventHandler InitializationCompleted;

        public UnitsViewStatus ViewStatus
        {
            get
            {
                return _viewStatus;
            }
            private set
            {
                SetValue(ref _viewStatus, value);
            }
        }

        /// <summary>
        /// Starts as InProgress so the view shows loading until Refresh or a failure sets another
        /// status.
        /// </summary>
        private UnitsViewStatus _viewStatus = UnitsViewStatus.InProgress;

        /// <summary>
        /// Set only by Setup. Initialize throws InvalidOperationException while it is null, and
        /// Refresh reads the Steam user id from it.
        /// </summary>
        private ILauncherSteamFacade _steamFacade;
        private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();

        /// <summary>
        /// The constructor does not check this for null; SetStatus skips status updates when it is
        /// null.
        /// </summary>
        private readonly IContext _uiContext;
        private readonly IAppSettings _settings;
        private readonly IUnitsService _unitsService;

        private bool _hasOneOrMoreUnits;

        private bool _isUnitPreselected;

        private string _selectedUnitId;

        private UnitViewModel _unit1;

        private UnitViewModel _unit2;

        private UnitViewModel _unit3;

        /// <summary>
        /// The {0} slot receives the client id from the units service when the account-connect
        /// command runs.
        /// </summary>
        private static readonly string ConnectToBiAccountUrlTemplate = "https://account.example/connect/steam?client_id={0}";

        private static readonly string Arma3UnitsUrlTemplate = "https://game.example/units";
        /// <summary>
        /// Changed only in the fallback branch of SelectedUnitId, where it is set to match
        /// DoNotSelectUnitActive.
        /// </summary>
        private bool _useLastUnitActive;

        public UnitsViewModel(IUnitsService unitsService, IContext uiContext, IAppSettings settings)
        {
            if (unitsService == null) throw new ArgumentNullException("unitsService");
            if (settings == null) throw new ArgumentNullException("settings");

            _unitsService = unitsService;
			this._uiContext = uiContext;
		    _settings = settings;

            this.Units = new ObservableCollection<UnitViewModel>();
            this.Servers = new ObservableCollection<IPEndPoint>();

            this.ToggleSelectedCommand = new RelayCommand<string>(SelectUnit);
            this.FindUnitCommand = new RelayCommand<string>(p => LauncherWebBrowserHelper.Default.TryOpenUrl(Arma3UnitsUrlTemplate, "Find unit", "Dashboard", ""));
            this.ConnectToSelrovelAccountCommand = new RelayCommand(() => LauncherWebBrowserHelper.Default.TryOpenUrl(string.Format(ConnectToBiAccountUrlTemplate, _unitsService != null ? _unitsService.GetClientId() : "unknown"), "Connect my Selrovel Account to my Steam account", "Dashboard", ""));
			// The status is set to InProgress first so the view shows loading at once; Initialize
			// sets it again once the service reports it is initialized.
			this.RefreshViewCommand = new RelayCommand((() =>
			{
				SetStatus(UnitsViewStatus.InProgress);
			    Initialize();
			}));
		}

        public void Shutdown()
        {
            // Persists the current choice so that a later Initialize can read it back from
            // settings.
            SaveSelection();
        }

        /// <summary>
        /// Saves the choice; an empty id with IsUnitPreselected true means the player chose no
        /// unit. Before any list has loaded the saved choice stays as it is.
        /// </summary>
        private void SaveSelection()
        {
            if (Units.Any())
            {
                _settings.ApplicationSettings.PreselectedUnitValue = SelectedUnitId;
                _settings.ApplicationSettings.PreselectedUnit = IsUnitPreselected;
            }
        }

        public void InitializationFailed()
        {
            // Sets SteamUserUnknown without touching Units or the saved choice.
            SetStatus(UnitsViewStatus.SteamUserUnknown);
        }

		/// <summary>
		/// Toggles the preselection. Clicking the unit that is already preselected clears
		/// IsUnitPreselected and keeps the id; any other id is assigned first and then preselected.
		/// Example: with A preselected, clicking A leaves nothing selected, while clicking B stores
		/// B and makes B the only unit with IsSelected true. An id that is not in Units leaves the
		/// stored id unchanged.
		/// </summary>
		private void SelectUnit(string p)
        {
            if (IsUnitPreselected && SelectedUnitId == p)
            {
                IsUnitPreselected = false;
                return;
            }
            SelectedUnitId = p;
	        IsUnitPreselected = true;
        }

		/// <summary>
		/// Unit1 to Unit3 are the first three real units; Refresh fills them from positions 1 to 3
		/// of Units, after the no-unit entry.
		/// </summary>
		public UnitViewModel Unit1
        {
            get
            {
                return _unit1;
            }
            set
            {
                SetValue(ref _unit1, value);
            }
        }

        public UnitViewModel Unit2
        {
            get
            {
                return _unit2;
            }
            set
            {
                SetValue(ref _unit2, value);
            }
        }

        public UnitViewModel Unit3
        {
            get
            {
                return _unit3;
            }
            set
            {
	            SetValue(ref _unit3, value);
            }
        }

        /// <summary>
        /// True when the player chose "no unit": preselection is on and the stored id is the empty
        /// id of the entry Refresh inserts at index 0. Setting true selects that id and turns
        /// preselection on. Setting false only turns preselection off and keeps the id.
        /// </summary>
        public bool DoNotSelectUnitActive
        {
            get
            {
                return IsUnitPreselected && SelectedUnitId == "";
            }
            set
            {
                if (value)
                {
                    if (SelectedUnitId != "")
                    {
                        SelectedUnitId = "";
                    }
                    // This only takes effect once Units has items, because the IsUnitPreselected
                    // setter forces false on an empty list.
                    if (!IsUnitPreselected)
                    {
                        IsUnitPreselected = true;
                    }
                }
                else
                {
                    IsUnitPreselected = false;
                }
            }
        }

        public bool UseLastUnitActive
        {
            get
            {
                return _useLastUnitActive;
            }
            set
            {
                this.SetValue(ref _useLastUnitActive, value);
            }
        }

        public ICommand ToggleSelectedCommand
        {
            get; 
            private set;
        }

        public ICommand FindUnitCommand
        {
            get;
            private set;
        }

        public ICommand ConnectToSelrovelAccountCommand
        {
            get;
            private set;
        }

	    public ICommand RefreshViewCommand
		{
			get;
			private set;
		}

		public ObservableCollection<UnitViewModel> Units
        {
            get; 
            private set;
        }

        public ObservableCollection<IPEndPoint> Servers
        {
            get;
            private set;
        }

        public string SelectedUnitId
        {
            get
            {
                return _selectedUnitId;
            }
            set
            {
	            // Captured before any change so that DoNotSelectUnitActive, which has no backing
	            // field, is notified only when its computed value flips.
	            var unitSelectedState = DoNotSelectUnitActive;
                // Only ids present in Units are stored. Each unit's IsSelected is then recomputed
                // from the new id and the current preselection.
                if (Units.Any(t => t != null && t.Id == value))
                {
	                SetValue(ref _selectedUnitId, value);

                    foreach (var unit in Units)
                    {
                        unit.IsSelected = IsUnitPreselected && unit.Id == SelectedUnitId;
                    }
                }
                else
                {
                    // For an unknown id, the stored id stays. Preselection is kept only if the
                    // stored id is the empty no-unit id; otherwise it is cleared. Example: with A
                    // stored and C not in Units, IsUnitPreselected and UseLastUnitActive become
                    // false and A is kept.
                    DoNotSelectUnitActive = SelectedUnitId == "";
                    UseLastUnitActive = DoNotSelectUnitActive;
                }
                if (unitSelectedState != DoNotSelectUnitActive)
                {
                    NotifyPropertyChanged("DoNotSelectUnitActive");
                }
            }
        }

        public bool HasOneOrMoreUnits
        {
            get
            {
                return _hasOneOrMoreUnits;
            }
            private set
            {
	            SetValue(ref _hasOneOrMoreUnits, value);
            }
        }

        public bool IsUnitPreselected
        {
            get
            {
                return _isUnitPreselected;
            }
            set
            {
                var unitSelectedState = IsUnitPreselected && SelectedUnitId == "";
                // Preselection can be true only while Units has items, so a value applied before
                // the list has loaded falls back to false.
                if (value && Units.Any())
                {
	                SetValue(ref _isUnitPreselected, true);
                }
                else
                {
	                SetValue(ref _isUnitPreselected, false);
	            }
                foreach (var unit in Units)
                {
                    unit.IsSelected = IsUnitPreselected && unit.Id == SelectedUnitId;
                }
                // The != binds tighter than &&. This notifies when the preselection changed while
                // the empty id is stored, the only case in which DoNotSelectUnitActive can flip
                // here, since the id never changes in this setter.
                if (unitSelectedState != IsUnitPreselected && SelectedUnitId == "")
                {
                    NotifyPropertyChanged("DoNotSelectUnitActive");
                }
            }
        }

        /// <summary>
        /// Setup must run first. The work runs as a continuation of the units service's Initialize
        /// task, and nothing awaits the returned task. Callers therefore learn of completion only
        /// through InitializationCompleted, which is raised whether or not the service initialized.
        /// </summary>
        public void Initialize()
        {
            if (_steamFacade == null)
            {
                throw new InvalidOperationException();
            }

            _unitsService.Initialize().ContinueWith(async prevTask =>
            {
                if (_unitsService.IsInitialized)
                {
                    // The current choice is saved before Refresh replaces Units, then read back
                    // and applied to the new list, so the selection survives a refresh. Before any
                    // list has loaded, the saved choice is the one read back.
                    SaveSelection();

                    SetStatus(UnitsViewStatus.InProgress);

                    await Refresh();

					// The saved choice is applied only after Refresh has filled Units, because
					// SelectedUnitId accepts only ids in the list and IsUnitPreselected stays
					// false on an empty list.
					if (_settings != null && _settings.ApplicationSettings != null)
					{
						SelectedUnitId = _settings.ApplicationSettings.PreselectedUnitValue;
						IsUnitPreselected = _settings.ApplicationSettings.PreselectedUnit;
					}
                }
                else
                {
                    // The service did not initialize, so there is no refresh and Units keeps its
                    // previous contents.
                    SetStatus(UnitsViewStatus.Error);
                }

                this.InitializationCompleted.Raise(this, EventArgs.Empty);
            });
        }

        /// <summary>
        /// Fetches the groups for the Steam user id and turns each group into a UnitViewModel.
        /// Logos are downloaded one group at a time with a single WebClient. A failed download is
        /// logged, and that unit is still added with a null Logo and Icon.
        /// </summary>
        private async Task Refresh()
        {
            try
            {
                var groups = await _unitsService.GetPlayersGroups(_steamFacade.GetUserSteamId());
	            List<UnitViewModel> units;
				var webClient = new WebClient();
				webClient.Headers["Origin"] = "http://localhost:666";
				units = new List<UnitViewModel>();

				foreach (var group in groups)
				{
					BitmapImage logoImageSource = null;
					BitmapImage iconImageSource = null;
					try
					{
						var d = await webClient.DownloadDataTaskAsync(group.LogoImageUrl);
						// Both images are built through the UI context from the same downloaded
						// bytes: a full-size logo and a 24 by 24 icon.
						logoImageSource = _uiContext.Invoke(() => BitmapImageHelper.CreateBitmapImage(d));
						iconImageSource = _uiContext.Invoke(() => BitmapImageHelper.CreateBitmapImage(d, 24,
							24));
					}
					catch (Exception ex)
					{
						Logger.Error(ex);
					}

					// The Lazy wrappers return the images already built above; when an image is
					// null, the property stays null instead of holding a Lazy.
					units.Add(new UnitViewModel
					{
						Id = @group.UnitId,
						UnitName = group.UnitName,
						Logo = logoImageSource == null ? null : new Lazy<ImageSource>(() => logoImageSource),
						Icon = iconImageSource == null ? null : new Lazy<ImageSource>(() => iconImageSource),
						Servers = ToServersSet(group.Servers),
						WebsiteUrl = group.WebsiteUrl,
						UnitPageUrl = group.UnitPageUrl
					});
				}

                // All collection and property changes go through the UI context in one call. The
                // no-unit entry with the empty id goes first, so Unit1 to Unit3 take positions 1
                // to 3. Example: with two groups, Unit1 and Unit2 are set and Unit3 is null.
                _uiContext.Invoke(() =>
                {
                    units.Insert(0, new UnitViewModel {UnitName = Strings.Units_NoUnitMenuItem, Id = ""});
                    Units.SetRange(units);
                    // Servers holds the endpoints of every unit, flattened in unit order.
                    Servers.SetRange(units.SelectMany(t => t.Servers));
                    HasOneOrMoreUnits = units.Any();
                    Unit1 = Units.ElementAtOrDefault(1);
                    Unit2 = Units.ElementAtOrDefault(2);
                    Unit3 = Units.ElementAtOrDefault(3);
                });
                SetStatus(UnitsViewStatus.Ready);
            }
            catch (UnitsServiceRequestFailedException ex)
            {
                var code = ex.StatusCode;
                // A 404 from the units service shows NotConnected instead of an error; any other
                // status code is logged and shown as Error.
                if (code == 404 && code != null)
                {
                    SetStatus(UnitsViewStatus.NotConnected);
                }
                else
                {
                    HandleException(ex);
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        /// <summary>
        /// Logs the exception and shows Error; Units keeps whatever it held before.
        /// </summary>
        private void HandleException(Exception ex)
        {
            Logger.Error(ex);
            _uiContext.Invoke(() =>
            {
                SetStatus(UnitsViewStatus.Error);
            });
        }

        private static ISet<IPEndPoint> ToServersSet(IEnumerable<UnitServer> servers)
        {
            var set = new HashSet<IPEndPoint>();
            foreach (var server in servers)
            {
                IPAddress ip;
                int port;
            if (IPAddress.TryParse(server.IpAddress, out ip) && int.TryParse(server.Port, out port))
                {
                    set.Add(new IPEndPoint(ip,port));
                }
            }
            return set;
        }

        /// <summary>
        /// Returns the first unit, in list order, whose server set contains the endpoint;
        /// IPEndPoint equality compares address and port. The no-unit entry has an empty set and
        /// never matches, so the result is null when no unit lists the endpoint.
        /// </summary>
        public UnitViewModel GetUnitForServer(IPEndPoint connectionEndPoint)
        {
            foreach (var unit in Units)
            {
                if (unit.Servers.Contains(connectionEndPoint))
                {
                    return unit;
                }
            }
            return null;
        }

        public void Setup(ILauncherSteamFacade steamFacade)
        {
            if (steamFacade == null) throw new ArgumentNullException("steamFacade");
            _steamFacade = steamFacade;
        }

        /// <summary>
        /// Sends the status change through the UI context, and drops it when there is no UI
        /// context.
        /// </summary>
        private void SetStatus(UnitsViewStatus status)
        {
            if (_uiContext != null) _uiContext.Invoke(() => ViewStatus = status);
        }
    }
}
