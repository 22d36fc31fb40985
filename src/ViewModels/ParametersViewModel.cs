/*
 * Builds the launcher's full set of game start parameters, each bound through a value adapter to
 * the shared application settings or, for the unit parameter, to a units view model, and turns the
 * enabled ones into a command-line string. The constructor only wires setting-change handlers and
 * commands. `Initialize` must run before the views, the reset command or `GetCommandLine` are
 * useful: it fills the definitions, loads favorites from a JSON file and builds a grouped,
 * text-filtered list and a favorites-only list over the same collection. `UpdateUnits` later
 * rebinds the unit parameter to a live units model, and `Shutdown` writes the favorite Ids back to
 * disk.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using log4net;
using Launcher.Properties;
using Launcher.ViewModels.Parameters;
using Launcher.ViewModels.Units;
using SharedResources;
using SharedResources.Mvvm;
using Utils;
using Utils.IO;
using Utils.IO.PortableExecutable;
using Utils.Presentation;
using System.Configuration;

namespace Launcher.ViewModels
{
    /// <summary>
    /// View model behind the parameters page; the same instance serves both parameter interfaces,
    /// so platform and command-line queries read the same settings object the editors write to.
    /// </summary>
    internal class ParametersViewModel : ViewModel, IParametersViewModel, ILegacyGameParametersProvider
    {
        /// <summary>
        /// Raised from the settings' PropertyChanged handler whenever the "Platform" setting
        /// changes, before the parameter list is refreshed.
        /// </summary>
        public event EventHandler PreferredPlatformChanged;

        private readonly IApplicationLocator _appLocator;
        /// <summary>
        /// Shared settings object that almost every parameter adapter reads and writes; the
        /// platform, BattlEye, file-patching and headless-client properties here pass straight
        /// through to it.
        /// </summary>
        private readonly IApplicationSettings _appSet;
        private readonly IKnownPathsService _knownPathsService;

        /// <summary>
        /// One logger for the class, used by the static allocator checks to record DLLs that could
        /// not be parsed.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(typeof(ParametersViewModel));

        /// <summary>
        /// Folder handed to Initialize; it is the base for the allocator DLL scan and the BasePath
        /// of the "par" file parameter, and stays null until Initialize runs.
        /// </summary>
        private string _arma3Folder;
        /// <summary>
        /// Backing field for the count of user-enabled, visible parameters, recomputed by
        /// UpdateParametersStats.
        /// </summary>
        private int _enabledParametersCount;
        private string _filterText;
        /// <summary>
        /// Backing field for IsFavoritesEmpty; only ToggleFavoriteExecute assigns it, so it stays
        /// false until the first toggle.
        /// </summary>
        private bool _isFavoritesEmpty;
        /// <summary>
        /// Profile names supplied by Initialize; ReloadProfiles turns them into the "name"
        /// drop-down options, and a change to the collection triggers a reload of those options.
        /// </summary>
        private ObservableCollection<string> _profilesCollection;
        /// <summary>
        /// Units source for the "unit" parameter; null until UpdateUnits gets a non-null model, and
        /// ReloadUnits returns no options while it is null.
        /// </summary>
        private IUnitsViewModel _unitsViewModel;

        /// <summary>
        /// Only subscribes to settings and creates the collection and commands that need no data;
        /// AllParametersView, BasicParametersView and ResetToDefaultCommand stay null until
        /// Initialize, so members that use them check for null.
        /// </summary>
        public ParametersViewModel(IAppSettings appSettings, IApplicationLocator appLocator, IKnownPathsService knownPathsService)
        {
            _appLocator = appLocator;
            _knownPathsService = knownPathsService;
            // The settings object is taken from the injected wrapper once and kept; later changes
            // to the wrapper are not followed.
            _appSet = appSettings.ApplicationSettings;
            _appSet.SettingChanging += AppSetOnSettingChanging;
            _appSet.PropertyChanged += AppSetOnPropertyChanged;

            ToggleFavorite = new RelayCommand<IBasicParameterDefinition>(ToggleFavoriteExecute);
            ParameterDefinitions = new ObservableCollection<IBasicParameterDefinition>();
            ResetFavoritesParameters = new RelayCommand(ResetFavoriteParams);
        }

        /// <summary>
        /// Reacts only to the "Platform" setting, because the platform decides which
        /// platform-specific parameters the filters let through.
        /// </summary>
        private void AppSetOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Platform")
            {
                // Listeners are told first, then the list refresh is queued on the UI thread,
                // since a WPF collection view must be refreshed on the thread that owns it.
                PreferredPlatformChanged.Raise(this, EventArgs.Empty);
                Execute.OnUIThread(() =>
                {
                    // The setting can change before Initialize has built the view, so a missing
                    // view is skipped.
                    if (AllParametersView != null)
                    {
                        AllParametersView.Refresh();
                    }
                });
            }
        }

        private void AppSetOnSettingChanging(object sender, SettingChangingEventArgs e)
        {
        }
        #region Implementation of IParametersViewModel

        /// <summary>
        /// True when the favorites view shows nothing after the last favorite toggle; reflects
        /// BasicParametersView.IsEmpty at that moment and is not updated by loading or resetting
        /// favorites.
        /// </summary>
        public bool IsFavoritesEmpty
        {
            get { return _isFavoritesEmpty; }
            private set
            {
                SetValue(ref _isFavoritesEmpty, value, "IsFavoritesEmpty");
            }
        }
        /// <summary>
        /// Single list of every parameter definition; both views and GetCommandLine read from it,
        /// and its order is the order parameters appear on the command line.
        /// </summary>
        public ObservableCollection<IBasicParameterDefinition> ParameterDefinitions { get; private set; }
        /// <summary>
        /// Grouped and text-filtered view used for the full parameter list; null before Initialize.
        /// </summary>
        public ICollectionView AllParametersView { get; private set; }
        /// <summary>
        /// Asks for confirmation and then disables every parameter; created in Initialize because
        /// it needs the definitions.
        /// </summary>
        public ICommand ResetToDefaultCommand { get; private set; }
        public ICommand ToggleFavorite { get; private set; }
        /// <summary>
        /// Restores the built-in favorite set via ResetFavoriteParams.
        /// </summary>
        public ICommand ResetFavoritesParameters { get; set; }
        /// <summary>
        /// View that shows only favorites (plus the raw command-line entry); null before
        /// Initialize.
        /// </summary>
        public ListCollectionView BasicParametersView { get; set; }
        /// <summary>
        /// Number of parameters the user has switched on, excluding hidden and always-present ones;
        /// set by UpdateParametersStats.
        /// </summary>
        public int EnabledParametersCount
        {
            get
            {
                return _enabledParametersCount;
            }
            set
            {
                SetValue(ref _enabledParametersCount, value, "EnabledParametersCount");
            }
        }
        /// <summary>
        /// Builds the argument string by appending each matching definition's string form and a
        /// space, so the result ends with a trailing space and is empty when nothing matches. A
        /// definition is kept when it is visible, not marked Ignore, enabled or always present, and
        /// allowed on the given platform. The platform entry is always present but marked Ignore,
        /// so it never appears. Unlike the view filters, an empty SupportedPlatforms array here
        /// matches no platform, because only null skips the Contains test. Example: on Windows32 an
        /// enabled 64-bit "malloc" entry is skipped while the 32-bit one is written.
        /// </summary>
        public string GetCommandLine(GamePlatform platform)
        {
            var builder = new StringBuilder();
            foreach (var definition in ParameterDefinitions
                .Where(t => t.IsVisible && !t.Ignore)
                .Where(t => t.IsEnabled || t.IsAlwaysPresent)
                .Where(t => t.SupportedPlatforms == null || t.SupportedPlatforms.Contains(platform)))
            {
                // Relies on the definition's ToString to render the switch and its value.
                builder.Append(definition + " ");
            }
            return builder.ToString();
        }
        /// <summary>
        /// Same value as CurrentGamePlatform, exposed as a method for the legacy provider
        /// interface.
        /// </summary>
        public GamePlatform GetCurrentPlatform()
        {
            return CurrentGamePlatform;
        }
        /// <summary>
        /// Maps the stored platform string to an enum: only "win32" gives Windows32; anything else,
        /// including "win64", an empty string or null, gives Windows64 on a 64-bit OS and Windows32
        /// otherwise. The getter therefore never returns null even though the type allows it.
        /// </summary>
        public GamePlatform? PreferredGamePlatform
        {
            get
            {
                switch (_appSet.Platform)
                {
                    case "win32":
                        return GamePlatform.Windows32;
                    default:
                        return Environment.Is64BitOperatingSystem ? GamePlatform.Windows64 : GamePlatform.Windows32;
                }
            }
            // Writes "win32" only for Windows32; null, Windows64 and any other value all store
            // "win64".
            set
            {
                switch (value ?? GamePlatform.Windows64)
                {
                    case GamePlatform.Windows64:
                        _appSet.Platform = "win64";
                        break;
                    case GamePlatform.Windows32:
                        _appSet.Platform = "win32";
                        break;
                    default:
                        _appSet.Platform = "win64";
                        break;
                }

                // Refreshes directly here, without the UI-thread hop the settings handler uses, so
                // the setter is expected to be called from the UI thread.
                if (AllParametersView != null)
                {
                    AllParametersView.Refresh();
                }
            }
        }

        private const string PlatformParameterSurrogateName = "[Platform]";

        /// <summary>
        /// The platform actually used for filtering: a 32-bit OS always yields Windows32 whatever
        /// is stored, so a saved "win64" cannot select 64-bit-only parameters there.
        /// </summary>
        public GamePlatform CurrentGamePlatform
        {
            get
            {
                if (Environment.Is64BitOperatingSystem)
                    return PreferredGamePlatform ?? GamePlatform.Windows32;
                return GamePlatform.Windows32;
            }
        }
        /// <summary>
        /// Search text for the full list; the view is refreshed only when SetValue reports that the
        /// text changed.
        /// </summary>
        public string FilterText
        {
            get { return _filterText; }
            set
            {
                if (SetValue(ref _filterText, value, "FilterText"))
                {
                    if (AllParametersView != null)
                    {
                        AllParametersView.Refresh();
                    }
                }
            }
        }
        /// <summary>
        /// Pass-through to the settings; the same setting also backs a parameter definition, so
        /// both stay in step without copying.
        /// </summary>
        public bool IsBattlEyeEnabled
        {
            get { return _appSet.UseBattleEye; }
            set { _appSet.UseBattleEye = value; }
        }
        public bool IsFilePatchingEnabled
        {
            get { return _appSet.EnableFilePatching; }
            set { _appSet.EnableFilePatching = value; }
        }
        public bool IsHeadlessClientEnabled
        {
            get { return _appSet.Client; }
            set { _appSet.Client = value; }
        }
        /// <summary>
        /// Saving favorites is the only shutdown work; parameter values live in the settings object
        /// and are not saved here.
        /// </summary>
        public void Shutdown()
        {
            SaveSettings();
        }
        /// <summary>
        /// Must be called once, before the views, the reset command or GetCommandLine are used. The
        /// order of steps matters: definitions are created, favorites loaded, change handlers
        /// attached, then the views are built and stats computed.
        /// </summary>
        public void Initialize(string arma3Folder, ObservableCollection<string> profiles)
        {
            _arma3Folder = arma3Folder;
            _profilesCollection = profiles;

            // When profiles are added or removed, the "name" drop-down reloads its options so it
            // shows the current profiles.
            _profilesCollection.CollectionChanged += (sender, args) =>
            {
                if (ParameterDefinitions == null) return;
                var profileParam = ParameterDefinitions.FirstOrDefault(t => t.CommandLineParameter == "name") as DropDownParameterDefinition;
                if (profileParam != null)
                {
                    profileParam.RefreshValues();
                }
            };

            // One group object per section; the views group on these instances, and
            // UpdateParametersStats writes per-group counts back onto them.
            var basicGroup = new ParameterGroup(Strings.Parameter_Group_Basic_DisplayName, "basic");
            var advancedGroup = new ParameterGroup(Strings.Parameter_Group_Advanced_DisplayName, "advanced");
            var cliGroup = new ParameterGroup(Strings.Parameter_Group_Client_DisplayName, "client");
            var hostGroup = new ParameterGroup(Strings.Parameter_Group_Host_DisplayName, "host");
            var authorGroup = new ParameterGroup(Strings.Parameter_Group_Author_DisplayName, "author");
            var compatGroup = new ParameterGroup(Strings.Parameter_Group_Compatibility_DisplayName, "compatibility");

            // Every definition pairs an enabled adapter with a value adapter over one setting, so
            // editing a parameter writes straight to the settings. Definitions whose
            // CommandLineParameter is empty use a SurrogateName. The unit entry is first bound to
            // _unitsViewModel as it is now, often still null, and is rebound by UpdateUnits. The
            // two "malloc" and the two "maxmem" entries are split by SupportedPlatforms, so only
            // one of each pair is shown or emitted. Both "port" entries bind the same ServerPort
            // settings, so they always show the same value. The 64-bit maxmem ceiling is the
            // reported total memory, or 65536 when that is unknown.
            ParameterDefinitions.SetRange(new IBasicParameterDefinition[]
            {
                new DropDownParameterDefinition(basicGroup,
                    new ConstantValueAdapter<bool>(true),
                    new AppSettingsIgnoreNullValueAdapter<string>(_appSet, a => a.Platform),
                    ReloadPlatforms)
                {
                    // Platform selector: always enabled through a constant adapter, and writing to
                    // the Platform setting through an adapter that skips null values.
                    // IsAlwaysPresent keeps it out of the enabled count, and Ignore keeps it out
                    // of GetCommandLine, so it only drives which platform-specific entries apply.
                    DisplayText = Strings.Parameter_Platform_DisplayName,
                    Description = Strings.Parameter_Platform_Description,
                    CommandLineParameter = null,
                    SurrogateName = PlatformParameterSurrogateName,
                    IsAlwaysPresent = true,
                    Ignore = true
                },
                new FolderListParameterDefinition(basicGroup, new AppSettingsValueAdapter<bool>(_appSet, a => a.Mod), new AppSettingsValueAdapter<string>(_appSet, a => a.ModValue))
                {
                    DisplayText = Strings.Parameter_Mod_DisplayName,
                    Description = Strings.Parameter_Mod_Description,
                    CommandLineParameter = "mod",
                    FolderListSeparator = ";"
                },
                new BasicParameterDefinition(basicGroup, new AppSettingsValueAdapter<bool>(_appSet, a => a.SkipIntro))
                {
                    DisplayText = Strings.Parameter_Skipintro_DisplayName,
                    Description = Strings.Parameter_Skipintro_Description,
                    CommandLineParameter = "skipIntro"
                },
                new BasicParameterDefinition(basicGroup, new AppSettingsValueAdapter<bool>(_appSet, a => a.NoSplash))
                {
                    DisplayText = Strings.Parameter_Nosplash_DisplayName,
                    Description = Strings.Parameter_Nosplash_Description,
                    CommandLineParameter = "noSplash"
                },
                new BasicParameterDefinition(basicGroup, new AppSettingsValueAdapter<bool>(_appSet, a => a.Window))
                {
                    DisplayText = Strings.Parameter_Window_DisplayName,
                    Description = Strings.Parameter_Window_Description,
                    CommandLineParameter = "window"
                },
                new DropDownParameterDefinition(basicGroup, new AppSettingsValueAdapter<bool>(_appSet, a => a.Name), new AppSettingsValueAdapter<string>(_appSet, a => a.NameValue), ReloadProfiles)
                {
                    DisplayText = Strings.Parameter_Name_DisplayName,
                    Description = Strings.Parameter_Name_Description,
                    CommandLineParameter = "name"
                },
                new DropDownParameterDefinition(basicGroup, new GenericValueAdapter<IUnitsViewModel, bool>(_unitsViewModel, u => u.IsUnitPreselected), new GenericValueAdapter<IUnitsViewModel, string>(_unitsViewModel, u => u.SelectedUnitId), ReloadUnits)
                {
                    DisplayText = Strings.Parameter_Unit_DisplayName,
                    Description = Strings.Parameter_Unit_Description,
                    CommandLineParameter = "unit"
                },
                new FileParameterDefinition(basicGroup, new AppSettingsValueAdapter<bool>(_appSet, a => a.MissionFile), new AppSettingsValueAdapter<string>(_appSet, a => a.MissionFileValue))
                {
                    DisplayText = Strings.Parameter_Mission_DisplayName,
                    Description = Strings.Parameter_Mission_Description,
                    Filter = FileDialogHelper.Build(
                        new FileDialogFilterItems
                        {
                            { Strings.Parameter_Mission_MissionFileFilter, "*.sqm;*.biedi" },
                            { Strings.FileDialog_AllFilesFilter, "*.*" }
                        }),
                    CommandLineParameter = "",
                    SurrogateName = "[missionFile]",
                },
                new TextValueParameterDefinition(basicGroup, new AppSettingsValueAdapter<bool>(_appSet, a => a.Cmd), new AppSettingsValueAdapter<string>(_appSet, a => a.CmdValue))
                {
                    DisplayText = Strings.Parameter_CommandLine_DisplayName,
                    Description = Strings.Parameter_CommandLine_Description,
                    SubNote = Strings.Parameter_CommandLine_Note,
                    CommandLineParameter = "",
                    IsVisible = !String.IsNullOrWhiteSpace(_appSet.CmdValue),
                    IsRaw = true,
                    SurrogateName = "[commandLine]"
                },
                new FileParameterDefinition(advancedGroup, new AppSettingsValueAdapter<bool>(_appSet, a => a.Par), new AppSettingsValueAdapter<string>(_appSet, a => a.ParValue))
                {
                    DisplayText = Strings.Parameter_Par_DisplayName,
                    Description = Strings.Parameter_Par_Description,
                    Filter = FileDialogHelper.Build(
                        new FileDialogFilterItems
                        {
                            { Strings.Parameter_Par_ParameterFileFilter, "*.par; *.txt" },
                            { Strings.FileDialog_AllFilesFilter, "*.*" }
                        }),
                    CommandLineParameter = "par",
                    BasePath = arma3Folder
                },
                new BasicParameterDefinition(advancedGroup, new AppSettingsValueAdapter<bool>(_appSet, a => a.CheckSignatures))
                {
                    DisplayText = Strings.Parameter_Checksignatures_DisplayName,
                    Description = Strings.Parameter_Checksignatures_Description,
                    CommandLineParameter = "checkSignatures"
                },
                new IntegerValueParameterDefinition(advancedGroup, new AppSettingsValueAdapter<bool>(_appSet, a => a.CPUCount), new AppSettingsValueAdapter<int>(_appSet, a => a.CPUCountValue))
                {
                    DisplayText = Strings.Parameter_Cpucount_DisplayName,
                    Description = Strings.Parameter_Cpucount_Description,
                    Minimum = 1, Maximum = 32, Increment = 1,
                    CommandLineParameter = "cpuCount"
                },
                new ExtraThreadsParameterDefinition(advancedGroup, new AppSettingsValueAdapter<bool>(_appSet, a => a.ExThreads), new AppSettingsValueAdapter<int>(_appSet, a => a.ExThreadsValue))
                {
                    DisplayText = Strings.Parameter_Exthreads_DisplayName,
                    Description = Strings.Parameter_Exthreads_Description,
                    CommandLineParameter = "exThreads"
                },
                new BasicParameterDefinition(advancedGroup, new AppSettingsValueAdapter<bool>(_appSet, a => a.EnableHT))
                {
                    DisplayText = Strings.Parameter_Enableht_DisplayName,
                    Description = Strings.Parameter_Enableht_Description,
                    CommandLineParameter = "enableHT"
                },
                new DropDownParameterDefinition(advancedGroup, new AppSettingsValueAdapter<bool>(_appSet, a => a.Malloc), new AppSettingsValueAdapter<string>(_appSet, a => a.MallocValue), ReloadMallocs)
                {
                    DisplayText = Strings.Parameter_Malloc_DisplayName,
                    Description = Strings.Parameter_Malloc_Description,
                    CommandLineParameter = "malloc",
                    SupportedPlatforms = new[] { GamePlatform.Windows32 }
                },
                new DropDownParameterDefinition(advancedGroup, new AppSettingsValueAdapter<bool>(_appSet, a => a.Malloc64), new AppSettingsValueAdapter<string>(_appSet, a => a.Malloc64Value), ReloadMallocs64)
                {
                    DisplayText = Strings.Parameter_Malloc_DisplayName64,
                    Description = Strings.Parameter_Malloc_Description,
                    CommandLineParameter = "malloc",
                    SupportedPlatforms = new[] { GamePlatform.Windows64 }
                },
                new BasicParameterDefinition(advancedGroup, new AppSettingsValueAdapter<bool>(_appSet, a => a.HugePages))
                {
                    DisplayText = Strings.Parameter_HugePages_DisplayName,
                    Description = Strings.Parameter_HugePages_Description,
                    CommandLineParameter = "hugePages"
                },
                new IntegerValueParameterDefinition(advancedGroup, new AppSettingsValueAdapter<bool>(_appSet, a => a.MaxRAM), new AppSettingsValueAdapter<int>(_appSet, a => a.MaxRAMValue))
                {
                    DisplayText = Strings.Parameter_Maxmem_DisplayName,
                    Description = Strings.Parameter_Maxmem_Description,
                    Minimum = 256, Maximum = Environment.Is64BitOperatingSystem ? 3071 : 2047, Increment = 256,
                    CommandLineParameter = "maxmem",
                    SupportedPlatforms = new[] { GamePlatform.Windows32 }
                },
                new IntegerValueParameterDefinition(advancedGroup, new AppSettingsValueAdapter<bool>(_appSet, a => a.MaxRAM64), new AppSettingsValueAdapter<int>(_appSet, a => a.MaxRAM64Value))
                {
                    DisplayText = Strings.Parameter_Maxmem_DisplayName64,
                    Description = string.Format(Strings.Parameter_Maxmem_Description64, (Int32)(MemoryUtils.GetTotalMemory() ?? 65536)),
                    Minimum = 256, Maximum = (Int32)(MemoryUtils.GetTotalMemory() ?? 65536), Increment = 256,
                    CommandLineParameter = "maxmem",
                    SupportedPlatforms = new[] { GamePlatform.Windows64 }
                },
                new IntegerValueParameterDefinition(advancedGroup, new AppSettingsValueAdapter<bool>(_appSet, a => a.MaxVRAM), new AppSettingsValueAdapter<int>(_appSet, a => a.MaxVRAMValue))
                {
                    DisplayText = Strings.Parameter_Maxvram_DisplayName,
                    Description = Strings.Parameter_Maxvram_Description,
                    Minimum = 128, Maximum = 8192, Increment = 128,
                    CommandLineParameter = "maxvram"
                },
                new BasicParameterDefinition(advancedGroup, new AppSettingsValueAdapter<bool>(_appSet, a => a.EnableFilePatching))
                {
                    DisplayText = Strings.Parameter_Filepatching_DisplayName,
                    Description = Strings.Parameter_Filepatching_Description,
                    CommandLineParameter = "filePatching"
                },
                new BasicParameterDefinition(advancedGroup, new AppSettingsValueAdapter<bool>(_appSet, a => a.NoLogs))
                {
                    DisplayText = Strings.Parameter_Nologs_DisplayName,
                    Description = Strings.Parameter_Nologs_Description,
                    CommandLineParameter = "noLogs"
                },
                new ComboParameterDefinition(advancedGroup, new AppSettingsValueAdapter<bool>(_appSet, a => a.World), new AppSettingsValueAdapter<string>(_appSet, a => a.WorldValue), ReloadWorlds)
                {
                    DisplayText = Strings.Parameter_World_DisplayName,
                    Description = Strings.Parameter_Name_Description,
                    CommandLineParameter = "world"
                },
                new FolderParameterDefinition(advancedGroup, new AppSettingsValueAdapter<bool>(_appSet, a => a.Profiles), new AppSettingsValueAdapter<string>(_appSet, a => a.ProfilesValue))
                {
                    DisplayText = Strings.Parameter_Profiles_DisplayName,
                    Description = Strings.Parameter_Profiles_Description,
                    CommandLineParameter = "profiles"
                },
                new TextValueParameterDefinition(cliGroup, new AppSettingsValueAdapter<bool>(_appSet, a => a.Connect), new AppSettingsValueAdapter<string>(_appSet, a => a.ConnectValue))
                {
                    DisplayText = Strings.Parameter_Connect_DisplayName,
                    Description = Strings.Parameter_Connect_Description,
                    CommandLineParameter = "connect"
                },
                new IntegerValueParameterDefinition(cliGroup, new AppSettingsValueAdapter<bool>(_appSet, a => a.ServerPort), new AppSettingsValueAdapter<int>(_appSet, a => a.ServerPortValue))
                {
                    DisplayText = Strings.Parameter_ServerPort_DisplayName,
                    Description = Strings.Parameter_ServerPort_Description,
                    Minimum = 0, Maximum = 65535, Increment = 1,
                    CommandLineParameter = "port"
                },
                new TextValueParameterDefinition(cliGroup, new AppSettingsValueAdapter<bool>(_appSet, a => a.Password), new AppSettingsValueAdapter<string>(_appSet, a => a.PasswordValue))
                {
                    DisplayText = Strings.Parameter_Password_DisplayName,
                    Description = Strings.Parameter_Password_Description,
                    CommandLineParameter = "password"
                },
                new BasicParameterDefinition(cliGroup, new AppSettingsValueAdapter<bool>(_appSet, a => a.Host))
                {
                    DisplayText = Strings.Parameter_Host_DisplayName,
                    Description = Strings.Parameter_Host_Description,
                    CommandLineParameter = "host"
                },
                new BasicParameterDefinition(hostGroup, new AppSettingsValueAdapter<bool>(_appSet, a => a.Server))
                {
                    DisplayText = Strings.Parameter_Server_DisplayName,
                    Description = Strings.Parameter_Server_Description,
                    CommandLineParameter = "server"
                },
                new FolderListParameterDefinition(hostGroup, new AppSettingsValueAdapter<bool>(_appSet, a => a.ServerMod), new AppSettingsValueAdapter<string>(_appSet, a => a.ServerModValue))
                {
                    DisplayText = Strings.Parameter_Servermod_DisplayName,
                    Description = Strings.Parameter_Servermod_Description,
                    CommandLineParameter = "serverMod",
                    FolderListSeparator = ";"
                },
                new IntegerValueParameterDefinition(hostGroup, new AppSettingsValueAdapter<bool>(_appSet, a => a.ServerPort), new AppSettingsValueAdapter<int>(_appSet, a => a.ServerPortValue))
                {
                    DisplayText = Strings.Parameter_Port_DisplayName,
                    Description = Strings.Parameter_Port_Description,
                    Minimum = 0, Maximum = 65535, Increment = 1,
                    CommandLineParameter = "port"
                },
                new FileParameterDefinition(hostGroup, new AppSettingsValueAdapter<bool>(_appSet, a => a.Pid), new AppSettingsValueAdapter<string>(_appSet, a => a.PidValue))
                {
                    DisplayText = Strings.Parameter_Pid_DisplayName,
                    Description = Strings.Parameter_Pid_Description,
                    Filter = FileDialogHelper.Build(
                        new FileDialogFilterItems
                        {
                            { Strings.FileDialog_AllFilesFilter, "*.*" }
                        }),
                    CommandLineParameter = "pid"
                },
                new FileParameterDefinition(hostGroup, new AppSettingsValueAdapter<bool>(_appSet, a => a.Ranking), new AppSettingsValueAdapter<string>(_appSet, a => a.RankingValue))
                {
                    DisplayText = Strings.Parameter_Ranking_DisplayName,
                    Description = Strings.Parameter_Ranking_Description,
                    Filter = FileDialogHelper.Build(
                        new FileDialogFilterItems
                        {
                            { Strings.FileDialog_AllFilesFilter, "*.*" }
                        }),
                    CommandLineParameter = "ranking"
                },
                new BasicParameterDefinition(hostGroup, new AppSettingsValueAdapter<bool>(_appSet, a => a.NetLog))
                {
                    DisplayText = Strings.Parameter_Netlog_DisplayName,
                    Description = Strings.Parameter_Netlog_Description,
                    CommandLineParameter = "netlog"
                },
                new FileParameterDefinition(hostGroup, new AppSettingsValueAdapter<bool>(_appSet, a => a.Cfg), new AppSettingsValueAdapter<string>(_appSet, a => a.CfgValue))
                {
                    DisplayText = Strings.Parameter_Cfg_DisplayName,
                    Description = Strings.Parameter_Cfg_Description,
                    Filter = FileDialogHelper.Build(
                        new FileDialogFilterItems
                        {
                            { Strings.Parameter_Cfg_ConfigFileFilter, " *.cfg" },
                            { Strings.FileDialog_AllFilesFilter, "*.*" }
                        }),
                    CommandLineParameter = "cfg"
                },
                new FileParameterDefinition(hostGroup, new AppSettingsValueAdapter<bool>(_appSet, a => a.Config), new AppSettingsValueAdapter<string>(_appSet, a => a.ConfigValue))
                {
                    DisplayText = Strings.Parameter_Config_DisplayName,
                    Description = Strings.Parameter_Config_Description,
                    Filter = FileDialogHelper.Build(
                        new FileDialogFilterItems
                        {
                            { Strings.Parameter_Cfg_ConfigFileFilter, " *.cfg" },
                            { Strings.FileDialog_AllFilesFilter, "*.*" }
                        }),
                    CommandLineParameter = "config"
                },
                new FolderParameterDefinition(hostGroup, new AppSettingsValueAdapter<bool>(_appSet, a => a.BEPath), new AppSettingsValueAdapter<string>(_appSet, a => a.BEPathValue))
                {
                    DisplayText = Strings.Parameter_Bepath_DisplayName,
                    Description = Strings.Parameter_Bepath_Description,
                    CommandLineParameter = "bepath"
                },
                new TextValueParameterDefinition(hostGroup, new AppSettingsValueAdapter<bool>(_appSet, a => a.ServerIP), new AppSettingsValueAdapter<string>(_appSet, a => a.ServerIPValue))
                {
                    DisplayText = Strings.Parameter_Ip_DisplayName,
                    Description = Strings.Parameter_Ip_Description,
                    CommandLineParameter = "ip"
                },
                new BasicParameterDefinition(hostGroup, new AppSettingsValueAdapter<bool>(_appSet, a => a.Client))
                {
                    DisplayText = Strings.Parameter_Client_DisplayName,
                    Description = Strings.Parameter_Client_Description,
                    CommandLineParameter = "client"
                },
                new BasicParameterDefinition(hostGroup, new AppSettingsValueAdapter<bool>(_appSet, a => a.LoadMissionToMemory))
                {
                    DisplayText = Strings.Parameter_Loadmissiontomemory_DisplayName,
                    Description = Strings.Parameter_Loadmissiontomemory_Description,
                    CommandLineParameter = "loadMissionToMemory"
                },
                new BasicParameterDefinition(authorGroup, new AppSettingsValueAdapter<bool>(_appSet, a => a.Buldozer))
                {
                    DisplayText = Strings.Parameter_Buldozer_DisplayName,
                    Description = Strings.Parameter_Buldozer_Description,
                    CommandLineParameter = "buldozer"
                },
                new TextValueParameterDefinition(authorGroup, new AppSettingsValueAdapter<bool>(_appSet, a => a.Init), new AppSettingsValueAdapter<string>(_appSet, a => a.InitValue))
                {
                    DisplayText = Strings.Parameter_Init_DisplayName,
                    Description = Strings.Parameter_Init_Description,
                    CommandLineParameter = "init"
                },
                new BasicParameterDefinition(authorGroup, new AppSettingsValueAdapter<bool>(_appSet, a => a.DoNothing))
                {
                    DisplayText = Strings.Parameter_Donothing_DisplayName,
                    Description = Strings.Parameter_Donothing_Description,
                    CommandLineParameter = "doNothing"
                },
                new BasicParameterDefinition(authorGroup, new AppSettingsValueAdapter<bool>(_appSet, a => a.NoPause))
                {
                    DisplayText = Strings.Parameter_Nopause_DisplayName,
                    Description = Strings.Parameter_Nopause_Description,
                    CommandLineParameter = "noPause"
                },
                new BasicParameterDefinition(authorGroup, new AppSettingsValueAdapter<bool>(_appSet, a => a.NoSound))
                {
                    DisplayText = Strings.Parameter_Nosound_DisplayName,
                    Description = Strings.Parameter_Nosound_Description,
                    CommandLineParameter = "noSound"
                },
                new BasicParameterDefinition(authorGroup, new AppSettingsValueAdapter<bool>(_appSet, a => a.NoLand))
                {
                    DisplayText = Strings.Parameter_Noland_DisplayName,
                    Description = Strings.Parameter_Noland_Description,
                    CommandLineParameter = "noLand"
                },
                new BasicParameterDefinition(authorGroup, new AppSettingsValueAdapter<bool>(_appSet, a => a.ShowScriptErrors))
                {
                    DisplayText = Strings.Parameter_Showscripterrors_DisplayName,
                    Description = Strings.Parameter_Showscripterrors_Description,
                    CommandLineParameter = "showScriptErrors"
                },
                new FileParameterDefinition(authorGroup, new AppSettingsValueAdapter<bool>(_appSet, a => a.Autotest), new AppSettingsValueAdapter<string>(_appSet, a => a.AutotestValue))
                {
                    DisplayText = Strings.Parameter_Autotest_DisplayName,
                    Description = Strings.Parameter_Autotest_Description,
                    CommandLineParameter = "autotest",
                },
                new FolderParameterDefinition(authorGroup, new AppSettingsValueAdapter<bool>(_appSet, a => a.Beta), new AppSettingsValueAdapter<string>(_appSet, a => a.BetaValue))
                {
                    DisplayText = Strings.Parameter_Beta_DisplayName,
                    Description = Strings.Parameter_Beta_Description,
                    CommandLineParameter = "beta",
                },
                new BasicParameterDefinition(compatGroup, new AppSettingsValueAdapter<bool>(_appSet, a => a.NoCB))
                {
                    DisplayText = Strings.Parameter_Nocb_DisplayName,
                    Description = Strings.Parameter_Nocb_Description,
                    CommandLineParameter = "noCB"
                }
            });
            // Loaded before handlers are attached, so setting IsFavorite here does not call
            // UpdateParametersStats while AllParametersView is still null.
            LoadSettings();
            // From now on, any property change on any definition recounts the enabled totals.
            foreach (var definition in ParameterDefinitions)
            {
                definition.PropertyChanged += DefinitionOnPropertyChanged;
            }

            // Grouping on the "Group" property makes each view group's Name the ParameterGroup
            // instance, which UpdateParametersStats relies on when it casts.
            AllParametersView = new ListCollectionView(ParameterDefinitions);
            AllParametersView.GroupDescriptions.Add(new PropertyGroupDescription("Group"));
            AllParametersView.Filter += OnAllParametersFilter;
            // Applies the filter once now so the initial list already hides other-platform
            // entries.
            AllParametersView.Refresh();

            // Quick Parameters.
            BasicParametersView = new ListCollectionView(ParameterDefinitions);
            // Same underlying collection as the full list, so favorite flags and values are
            // shared; only the filter differs.
            BasicParametersView.Filter += OnBasicFilter;
            // Runs after AllParametersView exists, because the per-group counts are read from its
            // groups.
            UpdateParametersStats();

            // Finds the platform entry by matching its Id to the surrogate name; on a 32-bit OS it
            // gets an extra note, since 64-bit cannot be chosen there.
            var parameter = ParameterDefinitions.FirstOrDefault(t => t.Id == PlatformParameterSurrogateName) as DropDownParameterDefinition;
            if (parameter != null && !Environment.Is64BitOperatingSystem)
            {
                parameter.SubNote = Strings.Parameter_Platform_SubNote_When32BitOS;
            }

            // Reset only clears each definition's enabled flag after a Yes answer; stored values
            // such as paths or numbers are left in the settings.
            ResetToDefaultCommand = new RelayCommand(() =>
            {
                var resetToDefaultQuestionResult =
                    ModernMessageBox.Show(_appLocator.Current.MainWindow,
                        Strings.Parameters_Question_ResetToDefault_Body,
                        Strings.Parameters_Question_ResetToDefault_Caption,
                        MessageBoxButton.YesNo, MessageBoxImage.Question);

                // Any answer other than Yes, including closing the box, leaves everything
                // unchanged.
                if (resetToDefaultQuestionResult != MessageBoxResult.Yes) return;
                foreach (var parameterDefinition in ParameterDefinitions)
                {
                    parameterDefinition.IsEnabled = false;
                }
            });
        }

        /// <summary>
        /// Writes only the Ids of the current favorites to the JSON file, replacing what was saved
        /// before; parameter values are not part of this file.
        /// </summary>
        private void SaveSettings()
        {
            var filePath = GetConfigurationFilePath();

            var data = new ParameterSettingsData();
            foreach (var parameter1 in ParameterDefinitions.Where(t => t.IsFavorite))
            {
                data.FavoriteParameters.Add(parameter1.Id);
            }

            JsonSerializerHelper.SerializeToFile(filePath, data);
        }

        /// <summary>
        /// Restores favorite flags from the JSON file. Ids are compared case-insensitively, and
        /// definitions whose Id is not listed are cleared. A missing file, a null result or a null
        /// list falls back to the built-in defaults instead.
        /// </summary>
        private void LoadSettings()
        {
            var filePath = GetConfigurationFilePath();
            var loaded = false;
            if (File.Exists(filePath))
            {
                // The passed empty object is the default the helper may return when the file
                // cannot be read.
                var data = JsonSerializerHelper.DeserializeFromFile(filePath, new ParameterSettingsData());
                if (data != null && data.FavoriteParameters != null)
                {
                    // Copied into a plain list so the lookup works on a stable snapshot while
                    // flags are assigned.
                    var copyOfFavorites = new List<string>(data.FavoriteParameters);
                    foreach (var parameter in ParameterDefinitions)
                    {
                        parameter.IsFavorite = copyOfFavorites.Contains(parameter.Id, StringComparer.InvariantCultureIgnoreCase);
                    }
                    loaded = true;
                }
            }

            if (!loaded)
            {
                ResetFavoriteParams();
            }
        }

        /// <summary>
        /// Null is ignored and keeps any earlier binding. Otherwise the units model is stored, its
        /// unit list and property changes are routed to UnitsViewModelOnPropertyChanged, and the
        /// unit parameter's adapters are replaced, because those built in Initialize captured the
        /// model as it was then.
        /// </summary>
        public void UpdateUnits(IUnitsViewModel unitsViewModel)
        {
            if (unitsViewModel == null) return;
            _unitsViewModel = unitsViewModel;
            // Handlers are added on every call, so passing the same model twice makes each change
            // handled twice.
            _unitsViewModel.Units.CollectionChanged += (sender, args) => UnitsViewModelOnPropertyChanged();
            _unitsViewModel.PropertyChanged += (sender, args) => UnitsViewModelOnPropertyChanged();

            var parameter = ParameterDefinitions.FirstOrDefault(t => t.CommandLineParameter == "unit") as DropDownParameterDefinition;
            if (parameter != null)
            {
                // Enabled state and value now read from the units model: IsUnitPreselected and
                // SelectedUnitId.
                parameter.IsEnabledValueAdapter = new GenericValueAdapter<IUnitsViewModel, bool>(_unitsViewModel, u => u.IsUnitPreselected);
                parameter.ValueAdapter = new GenericValueAdapter<IUnitsViewModel, string>(_unitsViewModel, u => u.SelectedUnitId);
            }
        }

        public void UpdateProfiles(ObservableCollection<string> profiles)
        {
        }

        #endregion

        /// <summary>
        /// Any property of any definition, not just the enabled flag, triggers a full recount.
        /// </summary>
        private void DefinitionOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            UpdateParametersStats();
        }

        /// <summary>
        /// Counts definitions that are enabled, visible and not always present, overall and per
        /// group. Example: with "skipIntro" and "window" enabled in the basic group and "cpuCount"
        /// in the advanced group, the total is 3, basic shows 2 and advanced shows 1; the
        /// always-present platform entry never counts.
        /// </summary>
        private void UpdateParametersStats()
        {
            EnabledParametersCount = ParameterDefinitions.Count(t => t.IsEnabled && t.IsVisible && !t.IsAlwaysPresent);
            // Only groups the view currently shows get updated; a group that the text filter has
            // emptied keeps its previous count.
            foreach (var p in AllParametersView.Groups.OfType<CollectionViewGroup>().Select(t => (ParameterGroup) t.Name))
            {
                // Groups are matched with object.Equals on the group instance, so only the objects
                // created in Initialize match.
                p.EnabledParametersCount = ParameterDefinitions.Count(t => object.Equals(t.Group, p) && t.IsEnabled && t.IsVisible && !t.IsAlwaysPresent);
            }
        }

        /// <summary>
        /// Marks as favorites only the definitions whose Id matches one of these names, ignoring
        /// case, so an Id of "SkipIntro" matches "skipintro"; every other definition is cleared.
        /// </summary>
        private void ResetFavoriteParams()
        {
            // Based on CLI switches.
            var defaults = new[] { PlatformParameterSurrogateName, "skipintro", "nosplash", "window", "name", "unit" };

            // Returns early when there are no definitions yet, so it is harmless during
            // construction.
            if (ParameterDefinitions == null) return;
            foreach (var parameter in ParameterDefinitions)
            {
                parameter.IsFavorite = defaults.Contains(parameter.Id, StringComparer.InvariantCultureIgnoreCase);
            }
            // During Initialize the favorites view does not exist yet and is built afterwards with
            // the new flags already applied.
            if (BasicParametersView != null)
            {
                this.BasicParametersView.Refresh();
            }
        }

        /// <summary>
        /// Flips one parameter's favorite flag, refreshes the favorites view at once and then
        /// records whether that view is now empty; the command passes the parameter as its
        /// argument, and it must not be null.
        /// </summary>
        private void ToggleFavoriteExecute(IBasicParameterDefinition p)
        {
            p.IsFavorite = !p.IsFavorite;
            BasicParametersView.Refresh();
            IsFavoritesEmpty = BasicParametersView.IsEmpty;
        }

        /// <summary>
        /// Favorites file "Parameters.json" under the application data folder given by the
        /// known-paths service.
        /// </summary>
        private string GetConfigurationFilePath()
        {
            return Path.Combine(_knownPathsService.AppDataFolderPath, "Parameters.json");
        }

        /// <summary>
        /// Copies the units model's state onto the unit drop-down: its options are reloaded first,
        /// then editability, selected value and enabled flag are set. It is only subscribed after
        /// UpdateUnits has stored a non-null model.
        /// </summary>
        private void UnitsViewModelOnPropertyChanged()
        {
            var parameter =
                ParameterDefinitions.FirstOrDefault(t => t.CommandLineParameter == "unit")
                    as DropDownParameterDefinition;

            if (parameter != null)
            {
                parameter.RefreshValues();
                // The drop-down can be edited only when at least one unit exists.
                parameter.IsEditable = _unitsViewModel.HasOneOrMoreUnits;
                parameter.Value = _unitsViewModel.SelectedUnitId;
                parameter.IsEnabled = _unitsViewModel.IsUnitPreselected;
            }
        }

        /// <summary>
        /// Display texts for known allocator DLL names, looked up without regard to case; names not
        /// listed are shown as the bare file name.
        /// </summary>
        private static readonly IDictionary<string, Func<string>> DefaultAllocators = new Dictionary<string, Func<string>>(StringComparer.InvariantCultureIgnoreCase)
        {
            { "tbb3malloc_bi", () => "Intel TBB 3 allocator (tbb3malloc_bi)"},
            { "tbb4malloc_bi", () => "Intel TBB 4 allocator (tbb4malloc_bi) (Default)"},
            { "tbb4malloc_bi_x64", () => "Intel TBB 4 allocator - 64-bit (tbb4malloc_bi_x64) (Default)"},
            { "jemalloc_bi", () => "JEMalloc allocator (jemalloc_bi)"},
            { "jemalloc_bi_x64", () => "JEMalloc allocator - 64-bit (jemalloc_bi_x64)"},
            { "tcmalloc_bi", () => "TCMalloc allocator (tcmalloc_bi)"},
            { "nedmalloc_bi", () => "NedMalloc allocator (nedmalloc_bi)"}
        };

        /// <summary>
        /// Options for the 32-bit allocator drop-down: a fixed "system" entry, then each top-level
        /// DLL in the "dll" subfolder that passes the 32-bit check, keyed by file name without
        /// extension and sorted by display text. If the folder is missing only "system" is
        /// returned; any exception, such as a null _arma3Folder, gives an empty dictionary.
        /// </summary>
        private IDictionary<string, string> ReloadMallocs()
        {
            try
            {

                var arma3Folder = _arma3Folder;
                var dllFolder = Path.Combine(arma3Folder, "dll");
                var items =
                    new Dictionary<String, String>
                    {
                        { "system", "Windows allocator (system)" }
                    };

                if (Directory.Exists(dllFolder))
                {
                    IEnumerable<KeyValuePair<String, String>> options =
                        from filePath in Directory.GetFiles(dllFolder, "*.dll", SearchOption.TopDirectoryOnly)
                        where HasSignatureOf32BitAllocator(filePath)
                        select new KeyValuePair<String, String>(Path.GetFileNameWithoutExtension(filePath), GetMallocDisplayName(filePath));
                    // Sorting happens before insertion, so the options come after "system" in
                    // display-text order.
                    foreach (var option in options.OrderBy(t => t.Value))
                    {
                        items.Add(option.Key, option.Value);
                    }
                }

                return items;

            }
            catch (Exception )
            {
                return new Dictionary<string, string>();
            }
        }

        /// <summary>
        /// Accepts a DLL only if the file parses as a 32-bit image and exports a function named
        /// exactly "_MemAlloc@4", ignoring case. A parse failure is logged with the path and counts
        /// as not an allocator, so one bad file does not stop the scan.
        /// </summary>
        private static bool HasSignatureOf32BitAllocator(string dllPath)
        {
            try
            {
                var info = PortableExecutableParser.Parse(dllPath);
                return info.Is32Bit && info.FunctionNames.Contains("_MemAlloc@4", StringComparer.InvariantCultureIgnoreCase);
            }
            catch (Exception e)
            {
                Logger.WarnFormat("Unable to process 32-bit allocator DLL: {0}", dllPath);
                Logger.Warn(e);
                return false;
            }

        }

        /// <summary>
        /// 64-bit twin of ReloadMallocs: same folder, same "system" entry, sorting and error
        /// handling, but files are kept by the 64-bit check.
        /// </summary>
        private IDictionary<string, string> ReloadMallocs64()
        {
            try
            {

                var arma3Folder = _arma3Folder;
                var dllFolder = Path.Combine(arma3Folder, "dll");
                var items =
                    new Dictionary<String, String>
                    {
                        { "system", "Windows allocator (system)" }
                    };

                if (Directory.Exists(dllFolder))
                {
                    IEnumerable<KeyValuePair<String, String>> options =
                        from filePath in Directory.GetFiles(dllFolder, "*.dll", SearchOption.TopDirectoryOnly)
                        where HasSignatureOf64BitAllocator(filePath)
                        select new KeyValuePair<String, String>(Path.GetFileNameWithoutExtension(filePath), GetMallocDisplayName(filePath));
                    foreach (var option in options.OrderBy(t => t.Value))
                    {
                        items.Add(option.Key, option.Value);
                    }
                }

                return items;
            }
            catch (Exception)
            {
                return new Dictionary<string, string>();
            }
        }

        /// <summary>
        /// Accepts a DLL only if it parses as a 64-bit image exporting a function named "MemAlloc",
        /// ignoring case; failures are logged and give false.
        /// </summary>
        private static bool HasSignatureOf64BitAllocator(string dllPath)
        {
            try
            {
                var info = PortableExecutableParser.Parse(dllPath);
                return info.Is64Bit && info.FunctionNames.Contains("MemAlloc", StringComparer.InvariantCultureIgnoreCase);
            }
            catch (Exception e)
            {
                Logger.WarnFormat("Unable to process 64-bit allocator DLL: {0}", dllPath);
                Logger.Warn(e);
                return false;
            }
        }

        /// <summary>
        /// Fixed list for the world combo: keys are the values passed on the command line, values
        /// are the display names.
        /// </summary>
        private IDictionary<string, string> ReloadWorlds()
        {
            IDictionary<string, string> items = new Dictionary<string, string>();
            items.Add(new KeyValuePair<String, String>("stratis", "Stratis"));
            items.Add(new KeyValuePair<String, String>("altis", "Altis"));
            items.Add(new KeyValuePair<String, String>("tanoa", "Tanoa"));
            items.Add(new KeyValuePair<String, String>("malden", "Malden 2035"));
            items.Add(new KeyValuePair<String, String>("VR", "Virtual Reality"));
            items.Add(new KeyValuePair<String, String>("empty", "Empty world"));
            return items;
        }

        /// <summary>
        /// Strips directory and extension and uses it as the lookup key. Example: "C:\x\custom.dll"
        /// is not in the table and shows as "custom"; a listed name returns its mapped text.
        /// </summary>
        private static string GetMallocDisplayName(string filename)
        {
            string fileName = Path.GetFileNameWithoutExtension(filename);
            if (!DefaultAllocators.ContainsKey(fileName))
            {
                return fileName;
            }
            return DefaultAllocators[fileName]();
        }

        /// <summary>
        /// Unit options keyed by unit Id and shown by name, sorted by name; with no units model
        /// there are no options. ToDictionary throws if two units share an Id.
        /// </summary>
        private IDictionary<string, string> ReloadUnits()
        {
            if (_unitsViewModel == null)
            {
                return new Dictionary<string, string>();
            }
            return _unitsViewModel.Units.OrderBy(t => t.UnitName).ToDictionary(t => t.Id, t => t.UnitName);
        }

        /// <summary>
        /// Profiles become options whose key and text are the same name; Distinct prevents a
        /// duplicate key when the same profile appears twice.
        /// </summary>
        private IDictionary<string, string> ReloadProfiles()
        {
            return _profilesCollection.Distinct().OrderBy(t => t).ToDictionary(t => t, t => t);
        }

        /// <summary>
        /// Platform options: the empty key stands for the default choice, which the
        /// PreferredGamePlatform getter maps to 64-bit on a 64-bit OS. "win64" is offered only on a
        /// 64-bit OS, so a 32-bit system can choose only the default or "win32".
        /// </summary>
        private IDictionary<string, string> ReloadPlatforms()
        {
            var items = new Dictionary<String, String>();
            items.Add("", Strings.ExtensionInfo_Default64bit);
            items.Add("win32", Strings.ExtensionInfo_32bit);
            if (Environment.Is64BitOperatingSystem)
                items.Add("win64", Strings.ExtensionInfo_64bit);
            return items;
        }

        /// <summary>
        /// Filter for the full list. Hidden and non-definition items are dropped. Without search
        /// text, only the platform check applies. With text, the item must also contain it,
        /// ignoring case, in its command-line name, display text or group name. Example: "mod"
        /// keeps the "mod" and "serverMod" entries and anything whose display or group text
        /// contains "mod".
        /// </summary>
        private Boolean OnAllParametersFilter(Object p)
        {
            var pd = p as IBasicParameterDefinition;
            if (pd == null) return false;
            if (!pd.IsVisible) return false;

            // A null or empty SupportedPlatforms array means the parameter applies to every
            // platform.
            if (String.IsNullOrWhiteSpace(FilterText)) return pd.SupportedPlatforms == null || pd.SupportedPlatforms.Length == 0 || pd.SupportedPlatforms.Contains(CurrentGamePlatform);

            return (((pd.CommandLineParameter ?? "").IndexOf(FilterText, StringComparison.InvariantCultureIgnoreCase) > -1) || ((pd.DisplayText ?? "").IndexOf(FilterText, StringComparison.InvariantCultureIgnoreCase) > -1)
                  || ((pd.Group == null ? "" : pd.Group.DisplayText ?? "").IndexOf(FilterText, StringComparison.InvariantCultureIgnoreCase) > -1)) && (pd.SupportedPlatforms == null || pd.SupportedPlatforms.Length == 0 || pd.SupportedPlatforms.Contains(CurrentGamePlatform));
        }

        /// <summary>
        /// Filter for the favorites list: visible favorites, plus the raw command-line entry, which
        /// is shown whenever it is visible even if not a favorite; both still pass the platform
        /// check.
        /// </summary>
        private Boolean OnBasicFilter(Object p)
        {
            IBasicParameterDefinition pd = p as IBasicParameterDefinition;
            if (pd == null || !pd.IsVisible) return false;
            // The raw command-line entry is only visible when the settings already held a
            // non-blank value at Initialize, so it appears here only in that case.
            if (!pd.IsFavorite && pd.Id != "[commandLine]") return false;
            return pd.SupportedPlatforms == null || pd.SupportedPlatforms.Length == 0 || pd.SupportedPlatforms.Contains(CurrentGamePlatform);
        }
    }
}
