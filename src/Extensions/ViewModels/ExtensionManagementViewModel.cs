/*
 * Keeps two bindable lists of mods, Loaded and Available, in step with the extension manager's
 * full list, the load manager's loaded set and a text filter. Extension-list events update a
 * private collection of ExtensionViewModel. Load, dependency, startup and filter changes all call
 * RefreshExtensionsView, which starts a 50 ms one-shot timer so that a burst of requests becomes
 * one RefreshExtensionsViewCore run on the UI context. That run diffs the new lists against the
 * current ones with a detail comparer and edits the collections only when something differs. It
 * then sets the status flags and the location hints that tell same-named mods apart. Load commands
 * go through ChooseDependenciesToLoad, which previews the dependency chain and may show a dialog
 * before the load manager gets the final identifier list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Input;
using log4net;
using Launcher.Configuration;
using Launcher.Extensions.Models;
using Launcher.Steam;
using Launcher.ViewModels;
using Launcher.Views;
using Newtonsoft.Json;
using SharedResources;
using SharedResources.Mvvm;
using SharedResources.Win32.FileDialogs;
using Utils;
using Utils.Collections;
using Utils.Threading;

namespace Launcher.Extensions.ViewModels
{
    internal class ExtensionManagementViewModel : ViewModel, IExtensionManagementViewModel
    {
        private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();

        /// <summary>
        /// The refresh uses this to decide whether a list's contents changed. It compares path,
        /// location hint and display name, so the same object counts as changed when its hint or
        /// name changes.
        /// </summary>
        private static readonly DetailExtensionViewModelComparerer _detailExtensionViewModelComparerer = new DetailExtensionViewModelComparerer();

        /// <summary>
        /// Built in the constructor from the same extension manager, steam facade and load manager.
        /// The export command and the text import path both go through it.
        /// </summary>
        private readonly ExtensionListSharer _extensionListSharer;

        /// <summary>
        /// Master list with one view model per ExtensionInfo from the extension manager. Only the
        /// ExtensionsListChanged handler adds or removes items here, and the refresh reads a
        /// snapshot of it.
        /// </summary>
        private readonly ObservableCollection<ExtensionViewModel> _extensionViewModels;

        private readonly LauncherViewModel _launcherViewModel;

        /// <summary>
        /// One-shot timer that debounces refresh requests. It stays null when the instance comes
        /// from the parameterless constructor, and then RefreshExtensionsView runs the core
        /// directly.
        /// </summary>
        private readonly Timer _refreshTimer;
        private readonly ILauncherSteamFacade _steamFacade;
        private readonly IContext _uiContext;
        private readonly ILoadedExtensionsManager _loadManager;
        private readonly IDependencyManager _dependencyManager;
        private readonly IParametersViewModel _parametersViewModel;
        /// <summary>
        /// Held while the dependency dialog is shown, so only one such dialog is open at a time.
        /// </summary>
        private readonly AsyncLock _key = new AsyncLock();
        /// <summary>
        /// Taken by RefreshExtensionsViewCore. It is a separate lock from _key, so a refresh never
        /// waits for an open dependency dialog.
        /// </summary>
        private readonly AsyncLock _refreshKey = new AsyncLock();
        /// <summary>
        /// Empty when nothing is available before filtering, FilteredOut when the filter hides
        /// every item, Full otherwise. It is set at the end of each refresh.
        /// </summary>
        private ModListStatus _availableListStatus;
        private string _filterText;

        /// <summary>
        /// This and the following flags are recomputed on every refresh and are not meant to be set
        /// from outside.
        /// </summary>
        private bool _hasAvailableMods;

        private bool _hasLoadedMods;

        private bool _isAllLoaded;

        private bool _isAvailableMods;

        private bool _isNoneLoaded;

        private bool _isSomeLoaded;

        private ModListStatus _loadedListStatus;

        public ModListStatus LoadedListStatus
        {
            get
            {
                return _loadedListStatus;
            }
            private set
            {
                SetValue(ref _loadedListStatus, value);
            }
        }

        public ModListStatus AvailableListStatus
        {
            get
            {
                return _availableListStatus;
            }
            private set
            {
                SetValue(ref _availableListStatus, value);
            }
        }

        public string FilterText
        {
            get
            {
                return _filterText;
            }
            set
            {
                // Setting the same text again does nothing. A real change schedules a refresh so
                // both lists are re-filtered, and it notifies IsFilterActive, which has no field
                // of its own.
                if (SetValue(ref _filterText, value))
                {
                    RefreshExtensionsView();
                    NotifyPropertyChanged(@"IsFilterActive");
                }
            }
        }

        /// <summary>
        ///     True if filter is not empty
        /// </summary>
        public bool IsFilterActive
        {
            get
            {
                // Whitespace-only text counts as inactive, the same rule ExtensionFilterFnc uses
                // to let everything through.
                return !string.IsNullOrWhiteSpace(_filterText);
            }
        }

        public IExtensionManager ExtensionManager { get; set; }

        /// <summary>
        /// The refresh sets this and then raises the change notification itself, because the
        /// auto-property setter raises none.
        /// </summary>
        public bool HasMods { get; set; }

        /// <summary>
        /// Holds loaded mods in load-manager order, filtered. Available holds the unloaded mods
        /// sorted by display name, filtered.
        /// </summary>
        public NonUIObservableCollection<ExtensionViewModel> Loaded { get; private set; }

        public NonUIObservableCollection<ExtensionViewModel> Available { get; private set; }

        /// <summary>
        ///     True if there are any available mods
        /// </summary>
        public bool IsAvailableMods
        {
            get
            {
                return _isAvailableMods;
            }
            set
            {
                SetValue(ref _isAvailableMods, value);
            }
        }

        internal ILauncherSteamFacade SteamFacade
        {
            get
            {
                return _steamFacade;
            }
        }

        internal IDialogService DialogService { get; private set; }

        private IAppSettings AppSettings { get; set; }

        internal ILocalExtensionStorage LocalExtensionStorage { get; set; }

        public ExtensionListSharer ExtensionListSharer
        {
            get
            {
                return _extensionListSharer;
            }
        }

        /// <summary>
        /// For serialization
        /// </summary>
        protected internal ExtensionManagementViewModel()
        {
        }

        /// <summary>
        /// Every dependency is required. The null checks run before any event is subscribed, so a
        /// failed construction attaches no handlers to the shared managers.
        /// </summary>
        public ExtensionManagementViewModel([NotNull] IExtensionManager extensionManager, [NotNull] ILauncherSteamFacade steamFacade,
                                            [NotNull] LauncherViewModel launcherViewModel, [NotNull] IContext uiContext, [NotNull] IAppSettings appSettings, [NotNull] ILocalExtensionStorage localExtensionStorage, [NotNull] IDialogService dialogService, [NotNull] ILoadedExtensionsManager loadManager, [NotNull] IDependencyManager dependencyManager, [NotNull] IParametersViewModel parametersViewModel)
        {
            if (extensionManager == null) throw new ArgumentNullException(@"extensionManager");
            if (steamFacade == null) throw new ArgumentNullException(@"steamFacade");
            if (launcherViewModel == null) throw new ArgumentNullException(@"launcherViewModel");
            if (uiContext == null) throw new ArgumentNullException(@"uiContext");
            if (appSettings == null) throw new ArgumentNullException(@"appSettings");
            if (localExtensionStorage == null) throw new ArgumentNullException(@"localExtensionStorage");
            if (dialogService == null) throw new ArgumentNullException(@"dialogService");
            if (loadManager == null) throw new ArgumentNullException(@"loadManager");
            if (dependencyManager == null) throw new ArgumentNullException(@"dependencyManager");
            if (parametersViewModel == null) throw new ArgumentNullException(@"parametersViewModel");

            // Loaded is replaced wholesale with SetRange during a refresh, while Available is
            // edited item by item.
            Loaded = new NonUIObservableCollection<ExtensionViewModel>(NonUIObservableCollectionMode.Synced);
            Available = new NonUIObservableCollection<ExtensionViewModel>(NonUIObservableCollectionMode.Unsynced);
            _extensionViewModels = new ObservableCollection<ExtensionViewModel>();

            _steamFacade = steamFacade;
            _launcherViewModel = launcherViewModel;
            _extensionListSharer = new ExtensionListSharer(extensionManager, steamFacade, loadManager);
            _uiContext = uiContext;

            // Download progress is pushed to the matching view model.
            _launcherViewModel.SteamUgcManager.UgcDownloadProgressChanged += SteamUgcManagerOnUgcDownloadProgressChanged;

            _loadManager = loadManager;
            _loadManager.LoadedExtensionsListChanged += OnLoadedExtensionsOnCollectionChanged;

            _dependencyManager = dependencyManager;

            _parametersViewModel = parametersViewModel;
            // This and the Started handler post a refresh to the UI context and return without
            // waiting.
            _dependencyManager.DependencyChanged += delegate(object sender, EventArgs args)
            {
                uiContext.InvokeAsync(RefreshExtensionsView);
            };

            ExtensionManager = extensionManager;
            ExtensionManager.Started += delegate(object sender, EventArgs args)
            {
                uiContext.InvokeAsync(RefreshExtensionsView);
            };

            // Add wraps each new ExtensionInfo, and Remove drops view models whose ExtensionInfo
            // is among OldItems. Every other action, such as Reset, Replace or Move, rebuilds the
            // whole list from ObservableExtensions.
            ExtensionManager.ExtensionsListChanged += delegate(object sender, NotifyCollectionChangedEventArgs args)
            {
                switch (args.Action)
                {
                    case NotifyCollectionChangedAction.Add:
                        {
                            var added = args.NewItems.OfType<ExtensionInfo>();
                            foreach (var a in added)
                            {
                                _extensionViewModels.Add(new ExtensionViewModel(a, this, loadManager, _dependencyManager, _parametersViewModel));
                            }
                            break;
                        }
                    case NotifyCollectionChangedAction.Remove:
                        {
                            var removed = args.OldItems.OfType<ExtensionInfo>();
                            _extensionViewModels.RemoveWhere(t => removed.Contains(t.ExtensionInfo));
                            break;
                        }
                    default:
                        // Replace and Move land here too. New view models are created for every
                        // extension, and the previous instances, along with their progress and
                        // hints, are dropped.
                        _extensionViewModels.Clear();
                        foreach (var a in ExtensionManager.ObservableExtensions)
                        {
                            _extensionViewModels.Add(new ExtensionViewModel(a, this, loadManager, _dependencyManager, _parametersViewModel));
                        }
                        break;
                }

                // Unlike the other handlers this one waits for the UI context, but
                // RefreshExtensionsView only starts the timer, so the wait is short.
                _uiContext.Invoke(RefreshExtensionsView);
            };

            DialogService = dialogService;
            AppSettings = appSettings;
            LocalExtensionStorage = localExtensionStorage;

            // AutoReset is false, so each Start gives one Elapsed callback. Requests made while it
            // is pending do not add more runs.
            _refreshTimer = new Timer(50) { AutoReset = false };
            _refreshTimer.Elapsed += delegate
            {
                // System.Timers.Timer raises Elapsed on a thread-pool thread, so the core refresh
                // is marshalled to the UI context and waited for there.
                uiContext.Invoke(RefreshExtensionsViewCore);
            };
            InitializeCommands();
        }

        public ICommand ClearFilterCommand { get; private set; }

        public ICommand AddLocalMod { get; private set; }

        public ICommand LoadAllModsCommand { get; private set; }

        public ICommand UnloadAllModsCommand { get; private set; }

        public ICommand ExportListOfModsToFile { get; private set; }

        public ICommand ImportListOfModsFromFile { get; private set; }

        public ICommand ToggleAllCommand { get; private set; }

        public ICommand AddSteamWorkshopMod { get; private set; }

        public bool HasLoadedMods
        {
            get
            {
                return _hasLoadedMods;
            }
            set
            {
                SetValue(ref _hasLoadedMods, value);
            }
        }

        public bool HasAvailableMods
        {
            get
            {
                return _hasAvailableMods;
            }
            set
            {
                SetValue(ref _hasAvailableMods, value);
            }
        }

        public bool IsAllLoaded
        {
            get
            {
                return _isAllLoaded;
            }
            set
            {
                SetValue(ref _isAllLoaded, value);
            }
        }

        public bool IsNoneLoaded
        {
            get
            {
                return _isNoneLoaded;
            }
            set
            {
                SetValue(ref _isNoneLoaded, value);
            }
        }

        public bool IsSomeLoaded
        {
            get
            {
                return _isSomeLoaded;
            }
            set
            {
                SetValue(ref _isSomeLoaded, value);
            }
        }

        private void SteamUgcManagerOnUgcDownloadProgressChanged(object sender, UgcDownloadProgressArgs e)
        {
            // Only Steam identifiers are considered, and they are filtered before the cast so it
            // cannot fail. Progress for an item with no view model is ignored.
            var ext = _extensionViewModels.Where(t => t.Identifier is SteamAddonIdentifier).FirstOrDefault(t => ((SteamAddonIdentifier) t.Identifier).PublishId == e.PublishedId);
            if (ext != null)
            {
                _uiContext.Invoke(() =>
                {
                    ext.UpdateProgress(e.Progress.Done, e.Progress.Total);
                });
            }
        }

        private void OnLoadedExtensionsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            _uiContext.InvokeAsync(RefreshExtensionsView);
        }

        private void InitializeCommands()
        {
            // RefreshExtensionsView only starts the timer, so IsAllLoaded is read as left by the
            // last completed refresh. If everything is loaded the command unloads all, otherwise
            // it tries to load all.
            ToggleAllCommand = new RelayCommand(async delegate
            {
                RefreshExtensionsView();
                if (IsAllLoaded)
                {
                    _loadManager.UnloadAll();
                }
                else
                {
                    bool needIntegrityCheck = ExtensionManager.CheckExtensionIntegrityOfAll();

                    var entries = ExtensionManager.ObservableExtensions.ToList();

                    // The not-loadable dialog is needed when the whole-list integrity check asks
                    // for it, or when some extension is neither installed nor corrupted.
                    bool needToShowDialog = entries.Any((ExtensionInfo t) => !t.IsInstalled && !t.IsCorrupted());

                    if (needIntegrityCheck || needToShowDialog)
                    {
                        // Each entry is checked again before Setup, so the dialog reflects the
                        // state after these checks.
                        foreach (var item in entries)
                        {
                            ExtensionManager.CheckExtensionIntegrity(item);
                        }

                        var modsNotReadyForLoadMessageBoxViewModel = new ModsNotLoadableMessageBoxViewModel();
                        var dialog = new ModsNotLoadableMessageBox(modsNotReadyForLoadMessageBoxViewModel);

                        modsNotReadyForLoadMessageBoxViewModel.Setup(entries);

                        dialog.ShowDialog();

                        // Any result other than these two leaves the load state unchanged.
                        switch (modsNotReadyForLoadMessageBoxViewModel.NotReadyItemActionResult)
                        {
                            case NotReadyForLoadActionResult.UnloadAll:
                                _loadManager.UnloadAll();
                                break;
                            case NotReadyForLoadActionResult.LoadAvailable:
                                await LoadAllWithDependencies();
                                break;
                        }
                    }
                    else
                    {
                        await LoadAllWithDependencies();
                    }
                }
                RefreshExtensionsView();
            });

            // Goes through the same dependency selection as the toggle, so a dialog may appear
            // before anything is loaded.
            LoadAllModsCommand = new RelayCommand(async () =>
            {
                await LoadAllWithDependencies();
            });

            UnloadAllModsCommand = new RelayCommand(() =>
            {
                _loadManager.UnloadAll();
            });

            AddSteamWorkshopMod = new RelayCommand(() =>
            {
                BrowserUtils.TryOpenUrl(Config.WorkshopWithModsUrl);
            });

            // Accepts a string[] of folder paths. A null parameter, an empty array or any other
            // type opens a multi-select folder picker instead.
            AddLocalMod = new RelayCommand<object>(p =>
            {
                string[] paths = p as string[];
                if (paths == null || paths.Length == 0)
                {
                    var cfd = new OpenFolderDialog(Guid.Parse("A530453D-6A72-471B-0001-106FC9DF1100")) { MultiSelect = true, ForceOldDialog = AppSettings.ApplicationSettings.UseOldFolderSelectionDialog };
                    try
                    {
                        // The last used directory is offered only if it still exists. Errors while
                        // reading it are just logged, so the picker still opens.
                        if (!String.IsNullOrWhiteSpace(AppSettings.ApplicationSettings.AddLocalModLastUsedDirectory) &&
                            Directory.Exists(AppSettings.ApplicationSettings.AddLocalModLastUsedDirectory))
                        {
                            cfd.InitialFolder = AppSettings.ApplicationSettings.AddLocalModLastUsedDirectory;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Warn(ex);
                    }

                    // Cancelling the picker imports nothing.
                    if (!cfd.ShowDialog(Application.Current.MainWindow))
                        return;
                    paths = cfd.SelectedFolders.ToArray();
                }
                try
                {
                    // Each result pairs a folder with its check result. Corrupted folders are
                    // listed with a two-part message and OK folders as added. Other result kinds
                    // appear in neither list.
                    var mods = new SmartLocalModImporter(AppSettings, LocalExtensionStorage).AddLocalModsFromPaths(paths);

                    var result = new LocalModAddResultViewModel();
                    result.Folders.AddRange(paths);

                    foreach (var tuple in mods)
                    {
                        var mc = tuple.CheckResult as ModCorruptedResult;
                        if (mc != null)
                        {
                            var corr = ModCorruptionViewHelper.ConvertModCorruptionToDisplayString(mc);
                            result.Corrupted.Add(new LocalModAddResultItemViewModel { ModName = ExtensionFactory.GetModNameFromFolderName(tuple.DirectoryInfo.Name), FullPath = tuple.DirectoryInfo.FullName, CorruptionMessage = corr.Item1, CorruptionMessageSub = corr.Item2 });
                        }
                        else if (tuple.CheckResult is ModOkResult)
                        {
                            result.Added.Add(new LocalModAddResultItemViewModel { ModName = ExtensionFactory.GetModNameFromFolderName(tuple.DirectoryInfo.Name), FullPath = tuple.DirectoryInfo.FullName });
                        }
                    }

                    // ReSharper disable once PossibleMultipleEnumeration
                    if (result.Corrupted.Any())
                    {
                        // The summary is shown only when some folder was corrupted; a fully clean
                        // import shows nothing.
                        new AddLocalModsResultMessageBox { DataContext = result }.ShowDialog();
                    }
                }
                catch (Exception ex)
                {
                    // Any failure during import or while building the summary is logged and
                    // reported with a generic message box.
                    Logger.Error(ex);
                    ModernMessageBox.Show(MessageBoxTemplates.AddLocalMods_Exception);
                }
            });

            ClearFilterCommand = new RelayCommand(() =>
            {
                // Goes through the FilterText setter, so the refresh and the IsFilterActive
                // notification both happen.
                FilterText = String.Empty;
            });

            ExportListOfModsToFile = new RelayCommand(ExportListOfModsToFileExecute);

            ImportListOfModsFromFile = new RelayCommand(async () => await ImportListOfModsFromFileAsync());
        }

        private void ExportListOfModsToFileExecute()
        {
            _extensionListSharer.ExportListOfModsToFileExecute();
        }

        /// <summary>
        /// Cancelling the dialog or choosing a missing file does nothing. The file is read as text
        /// once. If it parses as a preset with a non-blank name it is imported as a preset,
        /// otherwise the same text goes to the plain mod-list import.
        /// </summary>
        private async Task ImportListOfModsFromFileAsync()
        {
            var dlg = new Microsoft.Win32.OpenFileDialog();
            var result = dlg.ShowDialog();
            if (result == true && File.Exists(dlg.FileName))
            {
                string data = File.ReadAllText(dlg.FileName);
                var presetTransferInfo = _launcherViewModel.ExtensionManagementViewModel.ExtensionListSharer.TryLoadPresetFromFile(data);
                if (presetTransferInfo != null && !String.IsNullOrWhiteSpace(presetTransferInfo.PresetName))
                {
                    await _launcherViewModel.PresetsViewModel.ImportPresetAsync(presetTransferInfo);
                }
                else
                {
                    await _launcherViewModel.ExtensionManagementViewModel.ExtensionListSharer.ImportListOfModsFromTextAsync(data);
                }
            }
        }

        /// <summary>
        ///     Refreshes the whole extension views asynchronously (fire and forget with queried delay)
        /// </summary>
        private void RefreshExtensionsView()
        {
            // The timer exists on every instance except one from the parameterless constructor.
            if (_refreshTimer != null)
            {
                _refreshTimer.Start();
                return;
            }
            RefreshExtensionsViewCore();
        }

        /// <summary>
        /// Rebuilds the Loaded and Available lists from the current view models, the loaded set and
        /// the filter. It is async void, so exceptions escape to the dispatcher; another refresh
        /// waits on a lock until this one has finished.
        /// </summary>
        private async void RefreshExtensionsViewCore()
        {
            using (await _refreshKey.LockAsync())
            {
            Logger.Info(@"RefreshExtensionsView");
            // Avoid InvalidOperationException: Collection was modified [by list enumeration (foreach).]
            // random crash - not thread safe
            var extensionsTempCopy = _extensionViewModels.ToArray();

            // True when the snapshot holds any view model, loaded or not.
            bool hasLoadedMods = extensionsTempCopy.Any();
            HasMods = hasLoadedMods;
            NotifyPropertyChanged("HasMods");

            var loaded = _loadManager.GetLoadedExtensions().ToList();

            // Example: three extensions, two of them loaded, gives IsAllLoaded false, IsNoneLoaded
            // false and IsSomeLoaded true. No extensions and nothing loaded gives false, true,
            // false.
            IsAllLoaded = loaded.Count > 0 && extensionsTempCopy.All(a => loaded.Contains(a.Identifier));
            IsNoneLoaded = loaded.Count == 0 || extensionsTempCopy.All(a => !loaded.Contains(a.Identifier));
            IsSomeLoaded = loaded.Count > 0 && extensionsTempCopy.Any(a => loaded.Contains(a.Identifier));

            // These copies, taken before notifications are suppressed, are the baseline for change
            // detection.
            var currentAvailable = Available.ToList();
            var currentLoaded = Loaded.ToList();

            // Bulk edits below are batched. The finally block resumes notifications even if an
            // await or an edit throws.
            Loaded.SuppressNotifications();
            Available.SuppressNotifications();
            try
            {

            // Maps each loaded identifier, in load order, to its view model. Identifiers with no
            // view model give null and are dropped next, so Loaded follows the load manager's
            // order.
            System.Collections.Generic.IEnumerable<ExtensionViewModel> loadedViewModels = loaded.Select(identifier => extensionsTempCopy.FirstOrDefault(t => Equals(t.Identifier, identifier)));

            List<ExtensionViewModel> ir = loadedViewModels.Where(t => !ReferenceEquals(t, null)).ToList();
            // ir is the unfiltered loaded list, used later for Available and for the status. ir2
            // is what Loaded shows.
            var ir2 = ir.Where(ExtensionFilterFnc).ToList();

            // A count mismatch settles it at once. Only with equal counts does the element-wise
            // detail comparison run on the thread pool, and the method resumes still holding
            // _refreshKey.
            bool somethingForLoadedChanged = currentLoaded.Count != ir2.Count
                || await Task.Run(() => !currentLoaded.SequenceEqual(ir2, _detailExtensionViewModelComparerer));


            if (somethingForLoadedChanged)
            {
                // This sometimes causes a crash, NotSupportedException:
                // There was a modification of the range you're currently using. (You can't modify a collection until you're finished iterating it)
                // Until that status remains fed up to the binding engine.
                Loaded.SetRange(ir2);
            }

            bool somethingForAvailableChanged;

            List<ExtensionViewModel> ir22;

            List<ExtensionViewModel> ir222;

            {
                // Available is every snapshot item not in ir, using default equality, sorted by
                // display name (ir22) and then filtered (ir222).
                IEnumerable<ExtensionViewModel> availableMods = extensionsTempCopy.Except(ir);
                ir22 = availableMods.OrderBy(t => t.DisplayName).ToList();
                ir222 = ir22.Where(ExtensionFilterFnc).ToList();

                somethingForAvailableChanged = currentAvailable.Count != ir222.Count
|| await Task.Run(() => !currentAvailable.SequenceEqual(ir222, _detailExtensionViewModelComparerer));
                if (somethingForAvailableChanged)
                {
                    // Removes items that are gone, then inserts new ones in ascending target
                    // position so each index is valid when used. Example: current [A, C], target
                    // [A, B, C, D]: nothing is removed, B goes in at 1 and D at 3.
                    IEnumerable<ExtensionViewModel> itemsToRemove = currentAvailable.Except(ir222);
                    IEnumerable<ExtensionViewModel> itemsToInsert = ir222.Except(currentAvailable);
                    foreach (var extensionViewModel in itemsToRemove)
                    {
                        Available.Remove(extensionViewModel);
                    }
                    // ReSharper disable once RedundantEnumerableCastCall
                    foreach (var extensionViewModel in itemsToInsert.OrderBy(t => ir222.IndexOf(t)))
                    {
                        Available.Insert(ir222.IndexOf(extensionViewModel), extensionViewModel);
                    }
                    somethingForAvailableChanged = true;
                }
            }

            // Read from the collections after the edits, so these reflect the filtered view.
            IsAvailableMods = Available.Any();
            HasAvailableMods = Available.Any();
            HasLoadedMods = Loaded.Any();

            // Example: five available mods with a filter that matches none gives FilteredOut,
            // while no available mods at all gives Empty whatever the filter.
            if (ir22.Count == 0)
                AvailableListStatus = ModListStatus.Empty;
            else if (ir222.Count == 0)
                AvailableListStatus = ModListStatus.FilteredOut;
            else
                AvailableListStatus = ModListStatus.Full;

            if (ir.Count == 0)
                LoadedListStatus = ModListStatus.Empty;
            else if(ir2.Count == 0)
                LoadedListStatus = ModListStatus.FilteredOut;
            else
                LoadedListStatus = ModListStatus.Full;

            // Hints are recomputed only after a list changed. Both lists are passed together, so a
            // name shared between a loaded and an available mod still gets hints. A failure is
            // logged and does not end the refresh.
            if (somethingForLoadedChanged || somethingForAvailableChanged)
            {
                try
                {
                    UpdateLocationHints(Loaded.Concat(Available).ToList());
                }
                catch (Exception ex)
                {
                    Logger.Warn(ex);
                }
            }
            }
            finally
            {
                Loaded.ResumeNotifications();
                Available.ResumeNotifications();
            }
            }
        }

        /// <summary>
        /// A blank filter lets every mod through. An active filter rejects blank display names and
        /// otherwise does a case-insensitive substring match, so "map" matches "Big Maps Pack".
        /// </summary>
        private bool ExtensionFilterFnc(ExtensionViewModel extensionViewModel)
        {
            if (String.IsNullOrWhiteSpace(_filterText))
                return true;

            if (String.IsNullOrWhiteSpace(extensionViewModel.DisplayName))
                return false;

            return extensionViewModel.DisplayName.IndexOf(_filterText, StringComparison.InvariantCultureIgnoreCase) > -1;
        }

        /// <summary>
        /// Groups view models by display name. Folder-backed members of a group with two or more
        /// entries get a hint: the Steam label for in-situ Steam storage, otherwise the folder
        /// name, otherwise the parent folder name. Every view model not marked in processed gets an
        /// empty hint.
        /// </summary>
        private void UpdateLocationHints(List<ExtensionViewModel> extensionViewModels)
        {
            HashSet<ExtensionViewModel> processed = new HashSet<ExtensionViewModel>();

            foreach (ExtensionViewModel extViewModel in extensionViewModels)
            {
                List<ExtensionViewModel> sameNamed = extensionViewModels.Where(p => p.DisplayName == extViewModel.DisplayName).ToList();
                if (sameNamed.Count > 1)
                {
                    foreach (ExtensionViewModel s in sameNamed.Where(t => t.ExtensionInfo.FileSystemObject is DirectoryInfo).ToList())
                    {
                        // When folder names differ inside the group, they alone tell the mods
                        // apart. Example: "tanks_v1" and "tanks_v2" give those hints, while two
                        // folders both named "Tanks" under "Workshop" and "Local" give "(from
                        // Workshop)" and "(from Local)".
                        bool folderNameHintIsEnough = sameNamed.Select(t => ((DirectoryInfo) t.ExtensionInfo.FileSystemObject).Name).Distinct().Count() != 1;

                        // should be unnessesary after .Where()
                        DirectoryInfo directoryInfo = s.ExtensionInfo.FileSystemObject as DirectoryInfo;
                        if (directoryInfo != null)
                        {
                            SteamStorageInfo si = s.ExtensionInfo != null ? s.ExtensionInfo.StorageInfo as SteamStorageInfo : null;
                            if (si != null && si.InSitu)
                            {
                                s.LocationHint = String.Format(@"({0})", Strings.ModSource_Steam);
                            }
                            else if (folderNameHintIsEnough)
                            {
                                s.LocationHint = String.Format(@"({0})", directoryInfo.Name);
                            }
                            else if (directoryInfo.Parent != null)
                            {
                                s.LocationHint = String.Format(@"(from {0})", directoryInfo.Parent.Name);
                            }

                            // Marks the outer item. Each member of the group is marked when its
                            // own turn as the outer item comes.
                            processed.Add(extViewModel);
                        }
                    }
                }
            }

            // Zero or one matching elements - so no need for a hint
            foreach (ExtensionViewModel evm in extensionViewModels.Except(processed))
            {
                evm.LocationHint = String.Empty;
            }
        }

        /// <summary>
        /// Checks loaded extensions for dependencies and unmets
        /// Loads additioanl items and suitable replacements to reach full satifaction
        /// </summary>
        public async Task LoadWithDependencies(IList<IAddonIdentifier> originators)
        {
            // Loads only when the result is SubscribeAll. The chosen dependencies come first, then
            // the originators; a null list from the preview means only the originators are loaded.
            var result = await ChooseDependenciesToLoad(originators);

            if (result.Item2 == DependencyLoadViewModelResult.SubscribeAll)
                _loadManager.LoadExtensions((result.Item1 ?? Enumerable.Empty<IAddonIdentifier>()).Concat(originators).ToList());
        }

        /// <summary>
        /// Returns the downloaded fraction of a Steam item, for example 25 of 100 gives 0.25.
        /// Non-Steam items, unknown items and a missing or zero total size give 0.
        /// </summary>
        public double GetDownloadProgress(ExtensionInfo extensionInfo)
        {
            if (!(extensionInfo.Identifier is SteamAddonIdentifier))
            {
                return 0;
            }

            var ugcStatus = _launcherViewModel.SteamUgcManager.UgcItemsList.FirstOrDefault(t => t.PublishedId == ((SteamAddonIdentifier) extensionInfo.Identifier).PublishId);
            if (ugcStatus == null || (ugcStatus.TotalSize ?? 0) == 0)
                return 0;

            return (double)ugcStatus.DownloadedSize/(ugcStatus.TotalSize ?? 0);
        }

        /// <summary>
        /// Returns the identifiers to load alongside the originators and how the choice ended. Both
        /// callers load only on SubscribeAll. The dependency view model is disposed on every path
        /// that reaches the try, including after the dialog closes.
        /// </summary>
        public async Task<Tuple<IEnumerable<IAddonIdentifier>, DependencyLoadViewModelResult>> ChooseDependenciesToLoad(IList<IAddonIdentifier> originators)
        {
            // detect dependencies and replacements
            var nothingToSolve = new Lazy<Tuple<IEnumerable<IAddonIdentifier>, DependencyLoadViewModelResult>>(() => Tuple.Create<IEnumerable<IAddonIdentifier>, DependencyLoadViewModelResult>(null, DependencyLoadViewModelResult.NothingToSolve));
            // Lazy only defers building the fixed result tuples until one is returned.
            var subscribeAll = new Lazy<Tuple<IEnumerable<IAddonIdentifier>, DependencyLoadViewModelResult>>(() => Tuple.Create<IEnumerable<IAddonIdentifier>, DependencyLoadViewModelResult>(null, DependencyLoadViewModelResult.SubscribeAll));

            // The preview runs on the thread pool against a new list of the loaded identifiers.
            // With nothing missing and nothing extra available, SubscribeAll is returned with a
            // null list.
            var detectResult = await Task.Run(() => _dependencyManager.PreviewDependencyChain(originators, ChangeType.Add, null, new List<IAddonIdentifier>(_loadManager.LoadedExtensions)));
            if (!detectResult.MissingNodes.Any() && !detectResult.AvailableForLoad.Any())
            {
                return subscribeAll.Value;
            }

            DependencyLoadViewModel dependencyLoadViewModel = new DependencyLoadViewModel(originators, detectResult.AllDependencies, _steamFacade, this.ExtensionManager, _loadManager);

            try
            {
                // The cursor only shows that work is in progress; if LoadAndShowItems throws it is not
                // reset to the arrow.
                Application.Current.MainWindow.Cursor = Cursors.AppStarting;
                // ConfigureAwait(true) resumes on the captured context, which the cursor reset and
                // the dialog window below need.
                await Task.Run(() => dependencyLoadViewModel.LoadAndShowItems()).ConfigureAwait(true);
                Application.Current.MainWindow.Cursor = Cursors.Arrow;
                if (dependencyLoadViewModel.ShouldBeDisplayed)
                {
                    using (await _key.LockAsync())
                    {
                        // Checked again after the lock is taken, because another call may have
                        // held it with a dialog open. If the dialog is no longer needed,
                        // NothingToSolve makes the caller load nothing.
                        if (!dependencyLoadViewModel.ShouldBeDisplayed)
                        {
                            return nothingToSolve.Value;
                        }

                        var dlw = new DependencyLoadWindow(dependencyLoadViewModel);

                        await DialogService.ShowDialog(dlw, () => { });

                        // Only entries left checked in the dialog are returned, together with the
                        // dialog's result.
                        IEnumerable<IAddonIdentifier> selectedItemsIdentifiers = dependencyLoadViewModel.RequiredExtensions.Where(t => t.IsChecked).Select(t => t.Identifier);
                        DependencyLoadViewModelResult result = dependencyLoadViewModel.Result;

                        return Tuple.Create(selectedItemsIdentifiers, result);
                    }
                }

                // When no dialog is needed, every required extension is accepted as if the user
                // chose to subscribe to all.
                IEnumerable<IAddonIdentifier> selectedItemsIdentifiers2 = dependencyLoadViewModel.RequiredExtensions.Select(t => t.Identifier);
                return Tuple.Create(selectedItemsIdentifiers2, DependencyLoadViewModelResult.SubscribeAll);
            }
            finally
            {
                if (dependencyLoadViewModel != null)
                    dependencyLoadViewModel.Dispose();
            }
        }

        public async Task LoadAllWithDependencies()
        {
            // Union keeps every known extension first and then adds only dependencies not already
            // listed, so no identifier is passed twice.
            var identifiers = ExtensionManager.ObservableExtensions.Select(t => t.Identifier).ToList();
            var result = await ChooseDependenciesToLoad(identifiers);

            if (result.Item2 == DependencyLoadViewModelResult.SubscribeAll)
                _loadManager.LoadExtensions(identifiers.Union(result.Item1 ?? Enumerable.Empty<IAddonIdentifier>()).ToList());
        }

        public void Unload(ExtensionInfo extension)
        {
            _loadManager.Unload(extension);
        }

        public void Change(ExtensionInfo movedExtension, ExtensionInfo targetExtension)
        {
            _loadManager.Change(movedExtension, targetExtension);
        }

        public int LoadedExtensionsIndexOf(ExtensionViewModel evm)
        {
            // The position comes from the load manager, not from the Loaded collection, so the
            // filter does not affect it.
            return _loadManager.GetLoadOrder(evm.Identifier);
        }

        public bool IsLoaded(ExtensionViewModel evm)
        {
            return _loadManager.IsLoaded(evm.Identifier);
        }


        public IList<LoadedModItem> GetLoadedMods()
        {
            // Null only on an instance built without the main constructor; an empty list is
            // returned then.
            if (ExtensionManager == null)
                return new List<LoadedModItem>();

            var loaded = _loadManager.LoadedExtensions;

            // The join keeps the load manager's order. Loaded identifiers without a matching view
            // model, or whose view model has no LocalName, are left out.
            var joined = loaded.Join(_extensionViewModels.Where(extVm => extVm != null && extVm.LocalName != null), id => id, t => t.Identifier, (l, r) => new LoadedModItem(r.DisplayName, r.LocalName));

            return joined.ToList();
        }
        /// <summary>
        /// Used only by the refresh's SequenceEqual checks, never for removing or inserting items.
        /// </summary>
        private sealed class DetailExtensionViewModelComparerer : IEqualityComparer<ExtensionViewModel>
        {
            public bool Equals(ExtensionViewModel x, ExtensionViewModel y)
            {
                if (ReferenceEquals(x, y))
                {
                    return true;
                }
                if (ReferenceEquals(x, null))
                {
                    return false;
                }
                if (ReferenceEquals(y, null))
                {
                    return false;
                }
                if (x.GetType() != y.GetType())
                {
                    return false;
                }
                // Equal means the same runtime type, the same file-system path and the same hint
                // and name, compared ordinally.
                return (x.ExtensionInfo.FileSystemObject.FullName == y.ExtensionInfo.FileSystemObject.FullName) &&
                       string.Equals(x.LocationHint, y.LocationHint, StringComparison.Ordinal) &&
                       string.Equals(x.DisplayName, y.DisplayName, StringComparison.Ordinal);
            }

            public int GetHashCode(ExtensionViewModel obj)
            {
                unchecked
                {
                    // Mixes the same three values with the multiplier 397. Unchecked lets the
                    // multiplication wrap instead of throwing on overflow.
                    var hashCode = (obj.ExtensionInfo.FileSystemObject != null ? obj.ExtensionInfo.FileSystemObject.FullName.GetHashCode() : 0);
                    hashCode = (hashCode*397) ^ (obj.LocationHint != null ? obj.LocationHint.GetHashCode() : 0);
                    hashCode = (hashCode*397) ^ (obj.DisplayName != null ? obj.DisplayName.GetHashCode() : 0);
                    return hashCode;
                }
            }
        }
    }
}
