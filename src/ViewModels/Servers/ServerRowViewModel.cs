/*
 * Holds one row of a game server browser: a static factory turns a queried server record into
 * display values, flags, required DLC items, a filtered mod list and signature sets. The
 * constructor wires the row so that any change to the mod list, or to a property of a mod in it,
 * re-runs the status decider, which fills in the ok, warning, error and unknown mod counts.
 * Changes to the DLC item collection recompute whether a required DLC is missing. Joining and
 * favorite toggling are raised as events that the factory forwards to handlers from the creation
 * context.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Windows.Input;
using System.Windows.Media;
using log4net;
using Launcher.Steam;
using Launcher.Steam.Servers;
using SharedResources;
using SharedResources.Mvvm;
using SteamLayerWrap;
using Utils;
using Utils.Collections;
using Launcher.ViewModels.Units;

#endregion

namespace Launcher.ViewModels.Servers
{
    public partial class ServerRowViewModel : ViewModel
    {
        private static readonly ILog Logger = Utils.LoggerUtils.CreateForCurrentClass();

        private static readonly Regex SignatureCleanupRegex = new Regex(
            "^\\w+(_?\\w+)*",
            RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.CultureInvariant);

        /// <summary>
        ///     Invalid symbol added by battleyes servers
        /// </summary>
        private const char UnicodeUnknownChar = '�';

        /// <summary>
        /// A server name starting with this prefix is reshaped by CleanServerName.
        /// </summary>
        private static readonly string UnicodeUnknownStr = UnicodeUnknownChar + " [ OFFICIAL ]";

        private static readonly string[] IgnoredModPartialName =
        {
            "server",
            "extdb",
            "inidbi",
            "infistar",
            "wasteland_settings",
            "koth_settings",
            "epochhive",
            "epoch_hive",
            "A3Log"
        };

        private static readonly string[] IgnoredModExactName =
        {
            "arma 3",
            "kart",
            "mark",
            "heli",
            "curator",
            "expansion",
            "dta",
            "addons",
            "dll",
            "_CommonRedist",
            "asm",
            "@asm",
            "jets",
            "orange",
            "tacops",
            "tank",
            "argo"
        };

        private readonly Version _gameVersion;
        private readonly NotifyingProperty<string> IpAddressProperty = N.Create<string>("IpAddress", null);
        private readonly NotifyingProperty<bool> IsFavoriteProperty = N.Create<bool>("IsFavorite", false);
        private readonly NotifyingProperty<int> PortProperty = N.Create<int>("Port", 0);
        private int _errorModCount;

        private string _map;
        
        private int _okModCount;
        
        private IServerState _serverState;
        
        private int _unknownModCount;

        private int _warningModCount;

        /// <summary>
        /// Only the executor and launcher come from the caller; every other field is filled by
        /// Create, so a row built directly through this constructor has empty collections and
        /// default flags.
        /// </summary>
        public ServerRowViewModel(IGameExecutor gameExecutor, IGameLauncher gameLauncher)
        {
            GameExecutor = gameExecutor;
            GameLauncher = gameLauncher;

            ModList = new ObservableCollection<ModViewModel> { };
            // Each add, remove or mod property change leads to RefreshStatus, so the mod counts
            // and ServerState follow the list without an explicit call.
            ModList.CollectionChanged += ModListOnCollectionChanged;

            Signatures = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase);
            SimlifiedSignatures = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase);

            DlcItems = new ObservableCollection<ServerDlcItem>();

            // Recomputed on every change to DlcItems: the flag is true while at least one item is
            // required and not owned, and false for an empty collection.
            DlcItems.CollectionChanged +=
                (sender, args) =>
                    IsRequiredDlcMissing =
                        DlcItems.Any(
                            t =>
                            t.IsRequired && t.IsOwned == false);

            JoinCommand = new RelayCommand(ExecuteJoinCommand);
            ToggleFavoriteCommand = new RelayCommand(ExecuteToggleFavoriteCommand);
            GetDlcsCommand = new RelayCommand(GetDlcsCommandExecute);
        }

        /// <summary>
        ///     Raised when a user attempts to join a server; the argument is the password already known, or null.
        /// </summary>
        public event EventHandler<string> RequestJoin;

        public event Func<ServerRowViewModel, bool> RequestToggleFavorite;

        public IPAddress IpAddress { get; private set; }

        public int Port { get; private set; }

        private IGameExecutor GameExecutor { get; set; }

        private IGameLauncher GameLauncher { get; set; }

        public string Name { get; set; }
        
        public string Map
        {
            // A blank map shows as "-", and any other value is returned title-cased, so the stored
            // text keeps its original casing.
            get { return string.IsNullOrWhiteSpace(_map) ? "-" : _map.ToTitleCase(); }
            set { _map = value; }
        }

        public int CurrentPlayers { get; set; }

        public int MaxPlayers { get; set; }

        public int Ping { get; set; }

        public string Mission { get; set; }

        public bool IsPasswordRequired { get; set; }

        public bool IsAntiCheatEnabled { get; set; }

        public Version GameVersion { get; set; }

        public string Tags { get; set; }

        public bool IsDedicated { get; set; }

        public GameType GameType { get; set; }

        public AllowedFilePatchingMode AllowedFilePatchingMode { get; set; }

        public Platform Platform { get; set; }

        public bool IsLocked { get; set; }

        public float PlayersRatio { get; set; }

        public SessionState SessionState { get; set; }

        public Difficulty Difficulty { get; set; }

        public AiLevel AiLevel { get; set; }

        public HelicopterFlightModel HelicopterFlightModel { get; set; }

        public bool IsThirdPersonViewEnabled { get; set; }

        public bool IsWeaponCrosshairEnabled { get; set; }

        public int ServerVersion { get; set; }

        public ObservableCollection<ServerDlcItem> DlcItems { get; private set; }

        public string SignaturesAsString
        {
            get
            {
                // Joins with "; " and yields an empty string when no signatures were added.
                return string.Join("; ", Signatures ?? Enumerable.Empty<string>());
            }
        }

        private ServerJoinButtonMode _joinButtonMode;

        public ServerJoinButtonMode JoinButtonMode
        {
            get { return _joinButtonMode; }
            set { SetValue(ref _joinButtonMode, value); }
        }
        
        /// <summary>
        /// Builds a comma-separated summary in a fixed order: dedicated label, platform, monetized
        /// label, official label. A dedicated Linux official server gives the localized "Dedicated,
        /// Linux, Official"; an unknown platform adds nothing.
        /// </summary>
        public string ServerCharacteristic
        {
            get
            {
                List<string> result = new List<string>();

                if (IsDedicated)
                {
                    // Localized labels come from application resources and are cast to string, so
                    // a missing key or a non-string resource throws here.
                    result.Add((string)ApplicationResources["SBS_Label_Dedicated"]);
                }

                if (Platform == Platform.Windows)
                {
                    result.Add("Windows");
                }
                else if (Platform == Platform.Linux)
                {
                    result.Add("Linux");
                }
                else if (Platform == Platform.MacOS)
                {
                    result.Add("Mac");
                }

                if (IsMonetized)
                {
                    result.Add((string)ApplicationResources["SBS_Label_Monetized"]);
                }

                if (IsOfficial)
                {
                    result.Add((string)ApplicationResources["SBS_Label_Official"]);
                }

                return string.Join(", ", result);
            }
        }

        public bool IsFavorite
        {
            get
            {
                return GetValue<bool>(IsFavoriteProperty);
            }

            set
            {
                SetValue(IsFavoriteProperty, value);
            }
        }

        public TimeSpan RemainingTime { get; set; }

        private Dlcs _dlcs;

        public Dlcs Dlcs
        {
            get { return _dlcs; }
            // A value of zero shows the localized "none" label, or "-" when no resources are
            // available; any other value uses the enum's own text.
            set
            {
                SetValue(ref _dlcs, value);
                DlcString = _dlcs == (Dlcs)0 ? (ApplicationResources == null ? "-" : ApplicationResources["SBS_Label_None"].ToString()) : _dlcs.ToString();
            }
        }

        public string DlcString { get; set; }

        public string Mods { get; set; }

        /// <summary>
        ///     Forbids or allows playing with unequal set of mods.
        /// </summary>
        public bool SameModsRequired { get; set; }

        /// <summary>
        ///     Used to verify a mod preset represents mod set of a server
        /// </summary>
        public int GlobalHash { get; set; }

        public bool SignatureCheckRequired { get; set; }

        public HashSet<string> Signatures { get; private set; }

        /// <summary>
        /// Holds the prefixes cut by SignatureCleanupRegex, so signatures that differ only after
        /// their first non-word character collapse to one entry.
        /// </summary>
        public HashSet<string> SimlifiedSignatures { get; private set; }

        public ObservableCollection<ModViewModel> ModList { get; private set; }

        public int OkModCount
        {
            get { return _okModCount; }
            internal set { SetValue(ref _okModCount, value); }
        }

        public int WarningModCount
        {
            get { return _warningModCount; }
            internal set { SetValue(ref _warningModCount, value); }
        }

        public int ErrorModCount
        {
            get { return _errorModCount; }
            internal set { SetValue(ref _errorModCount, value); }
        }

        public ICommand JoinCommand { get; private set; }

        public ICommand ToggleFavoriteCommand { get; private set; }

        public IServerState ServerState
        {
            get { return _serverState; }
            internal set { SetValue(ref _serverState, value); }
        }

        public int UnknownModCount
        {
            get { return _unknownModCount; }
            set { SetValue(ref _unknownModCount, value); }
        }

        public bool IsLegacyVersion { get; set; }

        public bool IsOfficial { get; set; }

        public bool IsBanned { get; set; }

        public bool IsMonetized { get; set; }

        public ICommand GetDlcsCommand { get; set; }

        public bool IsGameVersionMismatch { get; set; }

        public Version CurrentGameVersion { get; set; }

        public bool IsAdvancedFlightModelEnabled { get; set; }

        public ServerKey ServerKey { get; private set; }

        private bool _isRequiredDlcMissing;

        public bool IsRequiredDlcMissing
        {
            get { return _isRequiredDlcMissing; }
            private set { SetValue(ref _isRequiredDlcMissing, value); }
        }

        #region Added by unit association

        private UnitViewModel _associatedUnit;

        public UnitViewModel AssociatedUnit
        {
            get { return _associatedUnit; }
            // Raises a change for HasAssociatedUnit, but that flag has its own backing field and
            // is set separately by Create.
            set
            {
                SetValue(ref _associatedUnit, value);
                NotifyPropertyChanged("HasAssociatedUnit");
            }
        }

        private bool _hasAssociatedUnit;

        public bool HasAssociatedUnit
        {
            get { return _hasAssociatedUnit; }
            set { SetValue(ref _hasAssociatedUnit, value); }
        }

        private ImageSource _associatedUnitIcon;

        public ImageSource AssociatedUnitIcon
        {
            get { return _associatedUnitIcon; }
            set { SetValue(ref _associatedUnitIcon, value); }
        }

        #endregion

        private bool _isExpansionTerrainRequired;

        public bool IsExpansionTerrainRequired
        {
            get { return _isExpansionTerrainRequired; }
            set { SetValue(ref _isExpansionTerrainRequired, value); }
        }

        private bool _isRequiredExpansionTerrainMissing;

        public bool IsRequiredExpansionTerrainMissing
        {
            get { return _isRequiredExpansionTerrainMissing; }
            set { SetValue(ref _isRequiredExpansionTerrainMissing, value); }
        }

        /// <summary>
        ///     Sets the <see cref="GameType" /> according to the attribute
        /// </summary>
        /// <remarks>
        ///     <see cref="GameTypesHelper.ToGameType" />
        /// </remarks>
        public void SetGameType(string className)
        {
            GameType = GameTypesHelper.ToGameType(className);
        }

        /// <summary>
        /// Fills properties in a set order, and some steps depend on earlier ones:
        /// CurrentGameVersion is set before the mod list is filled, because each mod added runs
        /// RefreshStatus, which builds its decider from that version. The two try blocks only log,
        /// so a failure there leaves those properties at their defaults while the rest of the row
        /// is still built.
        /// </summary>
        public static ServerRowViewModel Create(ServerRowViewModelCreationContext serverRowViewModelCreationContext,
                                                IServerInfo serverInfo)
        {
            var result = new ServerRowViewModel(
                serverRowViewModelCreationContext.GameExecutor,
                serverRowViewModelCreationContext.GameLauncher);

            try
            {
                // The unit lookup is keyed on the connection endpoint, and a missing unit leaves
                // the icon null.
                result.AssociatedUnit =
                    serverRowViewModelCreationContext.UnitsViewModel.GetUnitForServer(serverInfo.ConnectionEndPoint);

                result.HasAssociatedUnit = result.AssociatedUnit != null;

                result.AssociatedUnitIcon = result.AssociatedUnit == null || result.AssociatedUnit.Icon == null
                                                ? null
                                                : result.AssociatedUnit.Icon.Value;
            }
            catch (Exception ex)
            {
                // The exception is logged on its own line after the message and the factory goes
                // on.
                Logger.WarnFormat("Units properties setup failed.");
                Logger.Warn(ex);
            }
                

            try
            {
                result.ServerKey = serverInfo.Key;
                result.IpAddress = serverInfo.ConnectionEndPoint.Address;
                result.Port = serverInfo.ConnectionEndPoint.Port;

                // ConnectionPort is the game endpoint's port, the same as Port, while QueryPort
                // comes from the server key.
                result.ConnectionPort = serverInfo.ConnectionEndPoint.Port;
                result.QueryPort = serverInfo.Key.Port;

                result.Ping = serverInfo.Ping;

                result.CurrentPlayers = serverInfo.CurrentPlayers;
                result.MaxPlayers = serverInfo.MaxPlayers;

                result.Name = CleanServerName(serverInfo);
            }
            catch (Exception)
            {
                // The exception itself is not logged here, and the fields after the failing one
                // keep their defaults.
                Logger.ErrorFormat("Core properties setup failed.");
            }

            
            // A missing state tag casts zero to SessionState.
            result.SessionState = (SessionState)(serverInfo.GameTags.ServerState ?? 0);

            // While the server is editing or selecting a mission, the reported mission and map are
            // not shown and both become "-".
            if (result.SessionState == SessionState.EditingMission || result.SessionState == SessionState.SelectingMission)
            {
                result.Mission = "-";
                result.Map = "-";
            }
            else
            {
                result.Mission = (serverInfo.Mission ?? "-").Trim();
                result.Map = serverInfo.Map;
            }

            // Only text containing "%" is URL-decoded, e.g. "Co%2010" becomes "Co 10"; if decoding
            // throws, the raw trimmed text stays.
            if (result.Mission.Contains("%"))
            {
                try
                {
                    result.Mission = WebUtility.UrlDecode(result.Mission);
                } catch(Exception) {}
            }
            

            result.Tags = serverInfo.Tags;
            result.ServerVersion = serverInfo.ServerVersion;
            result.IsPasswordRequired = serverInfo.RequirePassword;
            result.IsAntiCheatEnabled = serverInfo.GameTags.BattlEye ?? false;
            // The version tag packs major and minor as major*100+minor: a tag of 198 with build
            // 146000 gives 1.98.146000, and a missing tag gives 0.0 with the build tag or 0.
            result.GameVersion = new Version((serverInfo.GameTags.Version ?? 0) / 100, (serverInfo.GameTags.Version ?? 0) % 100, serverInfo.GameTags.Build ?? 0);
            
            result.CurrentGameVersion = serverRowViewModelCreationContext.CurrentGameVersion;
            // A mismatch is a different major or minor, or the same major and minor with a nonzero
            // server build newer than the local one. Against local 1.98.146000, a server at
            // 1.98.146500 mismatches, while 1.98.0 and 1.98.145000 do not.
            result.IsGameVersionMismatch = result.GameVersion.Major != serverRowViewModelCreationContext.CurrentGameVersion.Major || result.GameVersion.Minor != serverRowViewModelCreationContext.CurrentGameVersion.Minor ||
                                           (result.GameVersion.Major == serverRowViewModelCreationContext.CurrentGameVersion.Major && result.GameVersion.Minor == serverRowViewModelCreationContext.CurrentGameVersion.Minor && result.GameVersion.Build != 0 && result.GameVersion.Build > serverRowViewModelCreationContext.CurrentGameVersion.Build);

            // Anything below 1.0, or 1.x up to and including 1.54, counts as legacy: 1.54 is
            // legacy, 1.56 is not.
            result.IsLegacyVersion = result.GameVersion.Major < 1 || (result.GameVersion.Major == 1 && result.GameVersion.Minor <= 54);
            result.IsLocked = serverInfo.GameTags.Lock ?? false;
            result.IsDedicated = serverInfo.GameTags.Dedicated ?? false;
            // The remaining-time tag is read as minutes; a missing tag gives zero.
            result.RemainingTime = TimeSpan.FromMinutes(serverInfo.GameTags.TimeRemaining ?? 0);
            result.AllowedFilePatchingMode = (AllowedFilePatchingMode)(serverInfo.GameTags.AllowedFilePatching ?? 0);
            result.SignatureCheckRequired = serverInfo.GameTags.VerifySignatures ?? false;
            result.SameModsRequired = serverInfo.GameTags.EqualModRequired ?? false;
            result.GlobalHash = serverInfo.GameTags.GlobalHash ?? 0;

            // The denominator is at least 1, so a server reporting a maximum of 0 gives a ratio of
            // 0 instead of NaN; 12 of 60 gives 0.2.
            result.PlayersRatio = serverInfo.CurrentPlayers / (float)Math.Max(1, serverInfo.MaxPlayers);

            result.IsExpansionTerrainRequired = serverInfo.RequiresExpansionTerrain;
            // The terrain is counted as missing only when the server requires it and
            // IsDlcInstalled returns false for this fixed app id.
            result.IsRequiredExpansionTerrainMissing = result.IsExpansionTerrainRequired && !serverRowViewModelCreationContext.SteamFacade.IsDlcInstalled(395180u);

            // Setting Dlcs through its setter also fills DlcString.
            result.Dlcs = serverInfo.DownloadableContent;

            OrderedSet<ServerDlcItem> temp = new OrderedSet<ServerDlcItem>();

            // Walks DlcMap in its own order and turns each flag set on the server into a required
            // item, owned only when that DLC is installed.
            foreach (var map in ServerBrowserHelper.DlcMap)
            {
                bool included = serverInfo.DownloadableContent.HasFlag(map.Key);

                if (included)
                {
                    bool installed = serverRowViewModelCreationContext.SteamFacade.IsDlcInstalled(map.Value.SteamAppId);
                    
                    temp.Add(new ServerDlcItem
                                 {
                                     Dlc = map.Key,
                                     DlcName = map.Value.DisplayName,
                                     IsOwned = installed,
                                     IsRequired = true
                                 });
                }
            }

            // Adding the items raises CollectionChanged, which sets IsRequiredDlcMissing through
            // the handler from the constructor.
            result.DlcItems.AddRange(temp);

            // Missing expansion terrain wins over the lock: a locked server without the terrain
            // still shows the terrain mode.
            if (result.IsRequiredExpansionTerrainMissing )
            {
                result.JoinButtonMode = ServerJoinButtonMode.ExpansionTerrainMissing;
            }
            else
            {
                result.JoinButtonMode = result.IsLocked ? ServerJoinButtonMode.Locked : ServerJoinButtonMode.Enabled;
            }
            

            // Produces text such as "Name(123); Other(456)", with each published id in parentheses
            // after its mod name, taken from the unfiltered server list.
            result.Mods = string.Join("; ", serverInfo.ModList.Select(t => t.Name + "(" + t.PublishedId + ")"));

            // Values outside the enum fall back to Standard; the same happens for difficulty below
            // with Recruit.
            result.AiLevel = Enum.IsDefined(typeof(AiLevel), serverInfo.AiLevel)
                                 ? (AiLevel)serverInfo.AiLevel
                                 : AiLevel.Standard;

            result.Difficulty = Enum.IsDefined(typeof(Difficulty), serverInfo.Difficulty)
                                    ? (Difficulty)serverInfo.Difficulty
                                    : Difficulty.Recruit;

            result.IsThirdPersonViewEnabled = serverInfo.IsThirdPersonViewEnabled;
            result.IsWeaponCrosshairEnabled = serverInfo.IsWeaponCrosshairEnabled;

            result.HelicopterFlightModel = serverInfo.HelicopterFlightModel;
            result.IsAdvancedFlightModelEnabled = serverInfo.HelicopterFlightModel ==
                                                  HelicopterFlightModel.Advanced;

            result.IsFavorite = serverRowViewModelCreationContext.ServerBrowserService
                                                                 .IsFavorite(result.ServerKey);

            // Official, monetized and banned are matched on the server key's IP address alone, so
            // every port on a listed address matches; a missing list or sub-list leaves the flag
            // false.
            result.IsOfficial =
                serverRowViewModelCreationContext.BiServersList != null
                && serverRowViewModelCreationContext.BiServersList.OfficialServers != null
                && serverRowViewModelCreationContext.BiServersList.OfficialServers.Any(
                    t => t.IpAddress == result.ServerKey.IpAddress);

            result.IsMonetized =
                serverRowViewModelCreationContext.BiServersList != null
                && serverRowViewModelCreationContext.BiServersList.MonetizedServers != null
                && serverRowViewModelCreationContext.BiServersList.MonetizedServers.Any(t => t.IpAddress == result.ServerKey.IpAddress);

            result.IsBanned =
                serverRowViewModelCreationContext.BiServersList != null
                && serverRowViewModelCreationContext.BiServersList.BannedServers != null
                && serverRowViewModelCreationContext.BiServersList.BannedServers
                                                    .Any(t => t.IpAddress == result.ServerKey.IpAddress);

            result.IsModListOverflowed = serverInfo.IsModListOverflowed;
            result.IsSignatureListOverflowed = serverInfo.IsSignatureListOverflowed;

            // A missing platform tag becomes '_', which matches no case, and any other unknown
            // letter also leaves Platform at its default.
            switch (serverInfo.GameTags.Platform ?? '_')
            {
                case 'l':
                    result.Platform = Platform.Linux;
                    break;
                case 'w':
                    result.Platform = Platform.Windows;
                    break;
                case 'm':
                    result.Platform = Platform.MacOS;
                    break;
            }

            result.SetGameType(serverInfo.GameTags.GameType);

            // When the server requires equal mods, every mod is kept, so the player's set can be
            // compared in full; otherwise IsIgnoredMod drops server-side and built-in content.
            // AsOrdered keeps the server's order despite the parallel filter, and each mod starts
            // with MatchType None until the status decider is run.
            var modViewModels =
                serverInfo.ModList
                          .AsParallel()
                          .AsOrdered()
                          .Where(
                              t => serverInfo.GameTags.EqualModRequired ?? false
                                  ? true
                                  : !IsIgnoredMod(t.Name)
                    )
                          .Select(
                              t =>
                                  new ModViewModel
                                  {
                                      ModName = t.Name,
                                      Hash = t.Hash,
                                      SteamId = t.PublishedId,
                                      IsOptional = t.IsOptionalOnServer,
                                      IsRequired = t.IsRequiredByMission,
                                      MatchType = ExtensionMatchType.None
                                  }
                    );


            // Each mod added hooks its PropertyChanged and runs RefreshStatus through
            // ModListOnCollectionChanged.
            result.ModList.AddRange(modViewModels);


            // The plain "a3" signature is skipped in any casing. Both sets compare ignoring case,
            // so "CBA_A3" and "cba_a3" are one entry.
            foreach (var signature in serverInfo.SignatureList)
            {
                if (String.Equals(signature, "a3", StringComparison.InvariantCultureIgnoreCase))
                {
                    continue;
                }

                result.Signatures.Add(signature);

                var match = SignatureCleanupRegex.Match(signature);

                // A signature whose prefix fails to match is still kept in Signatures but adds
                // nothing to the simplified set.
                if (match.Success)
                {
                    result.SimlifiedSignatures.Add(match.Value);
                }
            }

            // The handler is read from the context when the event is raised, and a null handler
            // makes joining do nothing.
            result.RequestJoin += (s, password) =>
            {
                if (serverRowViewModelCreationContext.JoinRequestHandler != null)
                {
                    serverRowViewModelCreationContext.JoinRequestHandler((ServerRowViewModel) s, password);
                }
            };

            // With no handler in the context this returns false, and ExecuteToggleFavoriteCommand
            // stores that result, so the favorite flag falls back to false.
            result.RequestToggleFavorite +=
                (s) =>
                serverRowViewModelCreationContext.FavoriteToggleRequestHandler != null
                && serverRowViewModelCreationContext.FavoriteToggleRequestHandler(s);

            return result;
        }

        /// <summary>
        /// Server-side and data mods (a name containing one of <see cref="IgnoredModPartialName"/>)
        /// and the game's own content (a name equal to one of <see cref="IgnoredModExactName"/>)
        /// are not asked of the player; names compare ignoring case.
        /// </summary>
        private static bool IsIgnoredMod(string name)
        {
            // A blank name counts as ignored, so nameless mods are dropped unless equal mods are
            // required.
            if (string.IsNullOrWhiteSpace(name))
            {
                return true;
            }
            name = name.Trim();
            // Partial names are searched anywhere in the trimmed name and checked first; exact
            // names must match the trimmed name in full.
            return IgnoredModPartialName.Any(t => name.IndexOf(t, StringComparison.InvariantCultureIgnoreCase) > -1)
                || IgnoredModExactName.Any(t => string.Equals(name, t, StringComparison.InvariantCultureIgnoreCase));
        }

        public bool IsSignatureListOverflowed { get; private set; }

        public bool IsModListOverflowed { get; private set; }

        public int QueryPort { get; private set; }

        public int ConnectionPort { get; private set; }

        /// <summary>
        /// Bundles the services, the current game version, the server lists and the callbacks that
        /// Create reads; one context can serve many rows.
        /// </summary>
        public class ServerRowViewModelCreationContext
        {
            public ServerRowViewModelCreationContext(
                IServerStatusDecider ssd,
                IGameExecutor gameExecutor,
                IGameLauncher gameLauncher,
                Action<ServerRowViewModel, string> joinRequestHandler,
                IServerBrowserService serverBrowserService,
                Func<ServerRowViewModel, bool> favoriteToggleRequestHandler,
                Version currentGameVersion,
                BiServersList biServersList,
                ILauncherSteamFacade launcherSteamFacade,
                IUnitsViewModel unitsViewModel)
            {
                Ssd = ssd;
                GameExecutor = gameExecutor;
                GameLauncher = gameLauncher;
                JoinRequestHandler = joinRequestHandler;
                ServerBrowserService = serverBrowserService;
                FavoriteToggleRequestHandler = favoriteToggleRequestHandler;
                CurrentGameVersion = currentGameVersion;
                BiServersList = biServersList;
                SteamFacade = launcherSteamFacade;
                UnitsViewModel = unitsViewModel;
            }

            public ILauncherSteamFacade SteamFacade { get; set; }

            public IUnitsViewModel UnitsViewModel { get; set; }

            public IServerStatusDecider Ssd { get; private set; }

            public IGameExecutor GameExecutor { get; private set; }

            public IGameLauncher GameLauncher { get; private set; }

            public Action<ServerRowViewModel, string> JoinRequestHandler { get; private set; }

            public IServerBrowserService ServerBrowserService { get; private set; }

            public Func<ServerRowViewModel, bool> FavoriteToggleRequestHandler { get; private set; }

            public Version CurrentGameVersion { get; private set; }

            public BiServersList BiServersList { get; private set; }
        }

        private static string CleanServerName(IServerInfo serverInfo)
        {
            string name = serverInfo.Name ?? "-";

            if (name.StartsWith(UnicodeUnknownStr))
            {
                return ' ' + name.TrimStart(new[] { UnicodeUnknownChar }).Trim();
            }

            return name.Trim();
        }

        public void RefreshStatus()
        {
            // A new decider is built from CurrentGameVersion on every call and judges the whole
            // row, so the result reflects the mod list and flags as they stand at this point.
            var decision = ServerStatusDeciderFactory.Create(CurrentGameVersion)
                                                     .GetServerState(this);

            ServerState = decision.ServerState;

            OkModCount = decision.OkCount;
            WarningModCount = decision.WarningCount;
            ErrorModCount = decision.ErrorCount;

            // UnknownModCount has a public setter while the other counts are internal, and all
            // four are overwritten here on every refresh.
            UnknownModCount = decision.UnknownCount;
        }

        public void Join(ConstructionReason constructionReason, string password = null)
        {
            // The known password travels as the event argument; the command path below always
            // passes null.
            RequestJoin.Raise(this, password);
        }

        private void ExecuteJoinCommand()
        {
            RequestJoin.Raise(this, null);
        }

        private void ModListOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Added mods get the property handler and removed ones lose it, so later changes to a
            // mod's own state also refresh the counts; the counts are recomputed for every action,
            // including move and replace.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (ModViewModel viewModelMod in e.NewItems.OfType<ModViewModel>())
                    {
                        viewModelMod.PropertyChanged += MvmOnPropertyChanged;
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                case NotifyCollectionChangedAction.Reset:
                    if (e.OldItems != null)
                    {
                        foreach (ModViewModel viewModelMod in e.OldItems.OfType<ModViewModel>())
                        {
                            viewModelMod.PropertyChanged -= MvmOnPropertyChanged;
                        }
                    }
                    break;
            }

            RecalcModStats();
        }

        private void MvmOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RecalcModStats();
        }

        private void RecalcModStats()
        {
            RefreshStatus();
        }

        private void ExecuteToggleFavoriteCommand()
        {
            // The flag flips at once for the view, then is overwritten by the handler's answer, so
            // a refusal from the handler turns it back.
            IsFavorite = !IsFavorite;

            if (RequestToggleFavorite != null)
            {
                IsFavorite = RequestToggleFavorite(this);
            }
        }

        private void GetDlcsCommandExecute()
        {
            // Opens a fixed store page in the browser through BrowserUtils.TryOpenUrl; it does not
            // read or change any state of the row.
            BrowserUtils.TryOpenUrl("http://store.steampowered.com/dlc/107410/");
        }
    }
}
