/*
 * Keeps the launcher's named mod presets. Presets are loaded from a "Presets" folder under the
 * data folder through a file-based preset manager and shown in an observable collection sorted by
 * name. A preset is applied by passing its addon ids to the loaded-extensions manager. The ids
 * loaded at the last activation or save are kept as a baseline, and each change to the loaded list
 * is compared against it to set IsModified, which controls whether Save is enabled.
 * InitializeAsync must run after construction to create the commands and restore the last active
 * preset. On application exit, the active preset name and the current loadout are written. Sharing
 * (HTML export and import, with Steam subscription of missing mods) stays off until
 * EnablePresetSharing supplies the extension manager and Steam facade.
 */
namespace Launcher.ViewModels
{
    using Extensions;
    using Extensions.Models;
    using Extensions.ViewModels;
    using log4net;
    using Microsoft.Win32;
    using Presets;
    using Properties;
    using Servers;
    using SharedResources;
    using SharedResources.Mvvm;
    using Steam;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Input;
    using Utils;
    using Utils.Presentation;

    /// <summary>
    /// Implements IDataErrorInfo so that a text box bound to SaveAsNewName shows the
    /// name-validation message returned by the indexer.
    /// </summary>
    internal class PresetsViewModel : ViewModel, IPresetsViewModel, IDataErrorInfo
    {
        private const string PresetFolderName = "Presets";

        /// <summary>
        /// Stored as LastActivePreset when no named preset is active. On startup,
        /// InitializePresetsAsync treats it as "restore the default preset", never as a preset
        /// name.
        /// </summary>
        private const string DefaultPresetPlaceholderName = "$";

        private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();

        /// <summary>
        /// Descriptors backing the bindable properties below. Each pairs a property name with its
        /// initial value and is passed to GetValue/SetValue by the matching property.
        /// </summary>
        private readonly NotifyingProperty<IUpdateableCommand> ActivatePresetCommandProperty = N.Create<IUpdateableCommand>(nameof(ActivatePresetCommand), null);

        private readonly NotifyingProperty ActivePresetProperty = new NotifyingProperty(nameof(ActivePreset), typeof(PresetViewModel), null);

        private readonly string _baseDataFolder;

        private readonly NotifyingProperty<IUpdateableCommand> DeletePresetCommandProperty = N.Create<IUpdateableCommand>(nameof(DeletePresetCommand), null);

        private readonly NotifyingProperty<bool> HasAnyPresetsProperty = N.Create<bool>(nameof(HasAnyPresets), false);

        private readonly NotifyingProperty IsModifiedProperty = new NotifyingProperty(nameof(IsModified), typeof(bool), false);

        private readonly NotifyingProperty IsPresetPopupOpenProperty = new NotifyingProperty(nameof(IsPresetPopupOpen), typeof(bool), false);

        private readonly NotifyingProperty IsTextBoxFocusedProperty = new NotifyingProperty(nameof(IsTextBoxFocused), typeof(bool), false);

        private readonly NotifyingProperty<IUpdateableCommand> RenamePresetCommandProperty = N.Create<IUpdateableCommand>(nameof(RenamePresetCommand), null);

        private readonly NotifyingProperty<IUpdateableCommand> SaveActivePresetCommandProperty = N.Create<IUpdateableCommand>(nameof(SaveActivePresetCommand), null);

        private readonly NotifyingProperty SaveAsNewNameProperty = new NotifyingProperty(nameof(SaveAsNewName), typeof(string), null);

        private readonly NotifyingProperty<IUpdateableCommand> SaveAsNewPresetApplyCommandProperty = N.Create<IUpdateableCommand>(nameof(SaveAsNewPresetApplyCommand), null);

        private readonly NotifyingProperty<IUpdateableCommand> SaveAsNewPresetCancelCommandProperty = N.Create<IUpdateableCommand>(nameof(SaveAsNewPresetCancelCommand), null);

        private readonly NotifyingProperty<IUpdateableCommand> SaveAsNewPresetCommandProperty = N.Create<IUpdateableCommand>(nameof(SaveAsNewPresetCommand), null);

        private readonly NotifyingProperty SaveAsVisibleProperty = new NotifyingProperty(nameof(SaveAsVisible), typeof(bool), false);

        private IExtensionManager _extensionManager;

        private ExtensionListSharer _extensionListSharer;

        private ICommand _importPresetCommand;

        private readonly ILoadedExtensionsManager _loadManager;

        /// <summary>
        /// Baseline of loaded addon ids, taken at construction, activation and save. It is compared
        /// with SequenceEqual, so order counts: a baseline [A, B] against a loaded list [B, A]
        /// reads as modified.
        /// </summary>
        private IEnumerable<IAddonIdentifier> _publishedIdsState = new List<IAddonIdentifier>();

        private IPresetManager _presetManager;

        public PresetsViewModel(string baseDataFolder, [NotNull] ILoadedExtensionsManager loadManager)
        {
            if (baseDataFolder == null)
            {
                throw new ArgumentNullException(nameof(baseDataFolder));
            }
            // Null is checked first so callers get ArgumentNullException. An empty or
            // all-whitespace path such as "   " gets ArgumentException instead.
            if (string.IsNullOrWhiteSpace(baseDataFolder))
            {
                throw new ArgumentException("Folder path can't be empty or consist only of whitespace characters.", nameof(baseDataFolder));
            }
            if (loadManager == null)
            {
                throw new ArgumentNullException(nameof(loadManager));
            }
            _baseDataFolder = baseDataFolder;
            _loadManager = loadManager;
            // Every change to the loaded-extension list reruns the baseline comparison that drives
            // IsModified.
            _loadManager.LoadedExtensionsListChanged += LoadedExtensionsOnCollectionChanged;
            // The baseline starts as whatever is loaded at construction, so IsModified stays false
            // until the list changes.
            _publishedIdsState = ListIdsForSelectedAddons();
            Presets = new ObservableCollection<PresetViewModel>();
            // The handler ignores the event args and recomputes HasAnyPresets from the whole
            // collection on every add or remove.
            Presets.CollectionChanged += delegate { HasAnyPresets = Presets.Any(); };
            // The sorted view wraps the same collection, so Presets keeps insertion order while
            // bound lists show presets by Name. Newly added presets appear at their sorted
            // position.
            PresetsSorted = CollectionViewSource.GetDefaultView(Presets);
            PresetsSorted.SortDescriptions.Add(new SortDescription(nameof(PresetViewModel.Name), ListSortDirection.Ascending));
        }

        public bool HasAnyPresets
        {
            get { return GetValue(HasAnyPresetsProperty); }
            private set { SetValue(HasAnyPresetsProperty, value, false); }
        }

        protected internal ObservableCollection<PresetViewModel> Presets { get; private set; }

        public ICollectionView PresetsSorted { get; private set; }

        public IUpdateableCommand SaveActivePresetCommand
        {
            get { return GetValue(SaveActivePresetCommandProperty); }
            set { SetValue(SaveActivePresetCommandProperty, value); }
        }

        public IUpdateableCommand RenamePresetCommand
        {
            get { return GetValue(RenamePresetCommandProperty); }
            set { SetValue(RenamePresetCommandProperty, value); }
        }

        public IUpdateableCommand DeletePresetCommand
        {
            get { return GetValue(DeletePresetCommandProperty); }
            set { SetValue(DeletePresetCommandProperty, value); }
        }

        public IUpdateableCommand ActivatePresetCommand
        {
            get { return GetValue(ActivatePresetCommandProperty); }
            set { SetValue(ActivatePresetCommandProperty, value); }
        }

        public IUpdateableCommand SaveAsNewPresetCommand
        {
            get { return GetValue(SaveAsNewPresetCommandProperty); }
            set { SetValue(SaveAsNewPresetCommandProperty, value); }
        }

        public IUpdateableCommand SaveAsNewPresetApplyCommand
        {
            get { return GetValue(SaveAsNewPresetApplyCommandProperty); }
            set { SetValue(SaveAsNewPresetApplyCommandProperty, value); }
        }

        public IUpdateableCommand SaveAsNewPresetCancelCommand
        {
            get { return GetValue(SaveAsNewPresetCancelCommandProperty); }
            set { SetValue(SaveAsNewPresetCancelCommandProperty, value); }
        }

        public ICommand SharePresetCommand { get; private set; }

        public ICommand ImportPresetCommand
        {
            get { return _importPresetCommand; }
            private set { SetValue(ref _importPresetCommand, value); }
        }

        public bool IsTextBoxFocused
        {
            get { return (bool)GetValue(IsTextBoxFocusedProperty); }
            set { SetValue(IsTextBoxFocusedProperty, value); }
        }

        public bool IsModified
        {
            get { return (bool)GetValue(IsModifiedProperty); }
            // CanSaveActivePreset reads this flag, so the save command is refreshed and WPF is
            // told to requery every command. SaveActivePresetCommand must already exist
            // (InitializeCommands), or this setter dereferences null.
            set { SetValue(IsModifiedProperty, value); SaveActivePresetCommand.Update(); CommandManager.InvalidateRequerySuggested(); }
        }

        public bool IsPresetPopupOpen
        {
            get { return (bool)GetValue(IsPresetPopupOpenProperty); }
            // Closing the popup also closes the save-as box and takes every preset out of rename
            // mode.
            set { SetValue(IsPresetPopupOpenProperty, value); if (!value) HideActiveControls(); }
        }

        public PresetViewModel ActivePreset
        {
            get { return (PresetViewModel)GetValue(ActivePresetProperty); }
            set { SetValue(ActivePresetProperty, value); }
        }

        public string this[string columnName]
        {
            get
            {
                // Only SaveAsNewName is validated. Every other column returns an empty string,
                // which IDataErrorInfo reads as "no error".
                if (columnName == SaveAsNewNameProperty.Name)
                    return PresetNameErrorHandling.GetErrorMessageForPresetName(SaveAsNewName, Presets);
                return "";
            }
        }

        public string Error { get; private set; }

        public bool SaveAsVisible
        {
            get { return (bool)GetValue(SaveAsVisibleProperty); }
            set { SetValue(SaveAsVisibleProperty, value); }
        }

        public string SaveAsNewName
        {
            get { return (string)GetValue(SaveAsNewNameProperty); }
            set
            {
                // Each edit refreshes the validity flag and the Apply command's enabled state, so
                // SaveAsNewPresetApplyCommand must exist before this setter runs.
                SetValue(SaveAsNewNameProperty, value);
                NotifyPropertyChanged(nameof(SaveAsNewNameIsValid));
                SaveAsNewPresetApplyCommand.Update();
            }
        }

        public bool SaveAsNewNameIsValid => PresetNameErrorHandling.CheckNameIsValid(SaveAsNewName, Presets);

        /// <summary>
        /// Sharing is considered enabled once _extensionListSharer is non-null. Requerying makes
        /// the share and import buttons re-evaluate right away. LocateMod and SharePresetExecute
        /// read _extensionManager, which is set here.
        /// </summary>
        public void EnablePresetSharing(IExtensionManager extensionManager, ILauncherSteamFacade launcherSteamFacade)
        {
            _extensionManager = extensionManager;
            _extensionListSharer = new ExtensionListSharer(_extensionManager, launcherSteamFacade, _loadManager);
            CommandManager.InvalidateRequerySuggested();
        }

        public void ClearIsModified()
        {
            // Makes the current loaded list the new baseline, so later comparisons count only
            // changes made after this point.
            _publishedIdsState = ListIdsForSelectedAddons();
            IsModified = false;
        }

        private void CurrentOnExit(object sender, ExitEventArgs exitEventArgs)
        {
            SaveSettings();
        }

        /// <summary>
        /// Commands are created before presets load because restoring a preset sets IsModified and
        /// IsPresetPopupOpen, whose setters call command Update.
        /// </summary>
        public async Task InitializeAsync()
        {
            InitializeCommands();
            Application.Current.Exit += CurrentOnExit;
            await InitializePresetsAsync();
        }

        private void SaveSettings()
        {
            try
            {
                // The default preset, or no preset at all, is recorded as "$" rather than by name,
                // because the default view model is never given a Name.
                PresetSettings.Default.LastActivePreset = ActivePreset == null || ActivePreset is DefaultPresetViewModel ? DefaultPresetPlaceholderName : ActivePreset.Name;
                PresetSettings.Default.Save();
                // The current loadout is written as the default preset on every exit. Any failure
                // is only logged, so shutdown continues.
                SaveDefaultPreset();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            CommandManager.InvalidateRequerySuggested();
        }

        private void LoadedExtensionsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            {
                // The new flag is applied only when it differs. It is set through
                // Execute.OnUIThread so the setter, which updates commands, runs on the UI thread
                // whichever thread raised the event.
                var isModified = !_publishedIdsState.SequenceEqual(ListIdsForSelectedAddons());
                if (IsModified != isModified)
                {
                    Execute.OnUIThread(() => IsModified = isModified);
                }
            }
        }

        private void AddonsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            {
                var isModified = !_publishedIdsState.SequenceEqual(ListIdsForSelectedAddons());
                if (IsModified != isModified)
                {
                    Execute.OnUIThread(() => IsModified = isModified);
                }
            }
        }

        private async Task InitializePresetsAsync()
        {
            DefaultPresetViewModel defaultPreset = null;
            var isDefaultPreset = false;
            try
            {
                // For example, a base folder "D:\Launcher" gives "D:\Launcher\Presets".
                var baseConfigFolder = Path.Combine(_baseDataFolder, PresetFolderName);
                _presetManager = new FileBasedPresetManager(baseConfigFolder);
                // Each stored preset becomes a PresetViewModel in Presets through AddLoadedPreset,
                // which also updates HasAnyPresets.
                _presetManager.LoadPresets().Apply(AddLoadedPreset);
                // The default preset holds the loadout written by SaveDefaultPreset at the last
                // exit. When it exists, it is turned into a DefaultPresetViewModel.
                var defaultPresetInfo = _presetManager.LoadDefaultPreset();
                if (defaultPresetInfo != null)
                {
                    defaultPreset = CreateDpvmFromPresetInfo(defaultPresetInfo);
                }

                // Restore last known active preset
                var ps = PresetSettings.Default;
                // The stored name must not be "$", must not be blank, and must equal a loaded
                // preset's name exactly (case-sensitive). Otherwise a new empty default preset is
                // used: stored "PvP" with only "pvp" on disk falls back to the default.
                var isLastActivePresetExists = ps.LastActivePreset != DefaultPresetPlaceholderName && !string.IsNullOrWhiteSpace(ps.LastActivePreset) && Presets.Any(p => p.Name == ps.LastActivePreset);
                var lastActivePreset = isLastActivePresetExists ? Presets.First(preset => preset.Name == ps.LastActivePreset) : new DefaultPresetViewModel(this);
                // When a saved loadout exists, the remembered preset is shown as active but the
                // addons loaded are the ones from the last exit. The session therefore resumes as
                // it was left.
                if (defaultPreset != null)
                {
                    ActivePreset = lastActivePreset;
                    await ActivateAddonsByPresetAsync(defaultPreset);
                    IsPresetPopupOpen = false;
                    if (lastActivePreset != null && lastActivePreset.LoadedAddonPublishedIds != null && defaultPresetInfo.PresetName != null)
                    {
                        var l = lastActivePreset.LoadedAddonPublishedIds.ToHashSet();
                        var r = defaultPresetInfo.Addons.ToHashSet();
                        // Compared as sets, so order and duplicates are ignored: preset [A, B]
                        // against saved [B, A] is unmodified. When they match, the baseline is
                        // reset to the list as now loaded.
                        IsModified = !l.SetEquals(r);
                        if (!IsModified)
                        {
                            ClearIsModified();
                        }
                    }
                    SaveActivePresetCommand.Update();
                }
                else
                {
                    // With no saved loadout, the remembered preset (or the empty default) is fully
                    // activated, loading its own addons.
                    await ActivatePresetAsync(lastActivePreset);
                }
                SaveActivePresetCommand.Update();
            }
            catch (Exception e)
            {
                Logger.Error(e);
                // Any failure falls back to the parsed default preset if there was one, otherwise
                // to an empty default. The fallback activation runs outside the try, so its own
                // exceptions reach the caller.
                defaultPreset = defaultPreset ?? new DefaultPresetViewModel(this);
                isDefaultPreset = true;
            }
            if (isDefaultPreset)
            {
                await ActivatePresetAsync(defaultPreset);
            }
        }

        /// <summary>
        /// Loads the preset's addons first, then marks it active, closes the popup and takes the
        /// baseline after loading. The preset therefore starts unmodified.
        /// </summary>
        public async Task ActivatePresetAsync(PresetViewModel preset)
        {
            await ActivateAddonsByPresetAsync(preset);
            ActivePreset = preset;
            IsPresetPopupOpen = false;
            IsModified = false;
            ClearIsModified();
            SaveActivePresetCommand.Update();
        }

        private async Task ActivateAddonsByPresetAsync(PresetViewModel preset)
        {
            if (preset == null)
            {
                throw new ArgumentNullException(nameof(preset));
            }
            // The preset's id list is handed to the load manager as the exact set to load.
            await _loadManager.SetExactly(preset.LoadedAddonPublishedIds);
        }

        /// <summary>
        /// Builds a default preset from stored info. IsModified is cleared after the ids are copied
        /// in so a freshly loaded preset starts unmodified.
        /// </summary>
        private DefaultPresetViewModel CreateDpvmFromPresetInfo(PresetInfo presetInfo)
        {
            var preset = new DefaultPresetViewModel(this);
            UpdateViewModelFromInfo(preset, presetInfo);
            preset.IsModified = false;
            return preset;
        }

        /// <summary>
        /// Creates a named view model, fills its ids, adds it to Presets (firing the collection
        /// handlers) and marks it unmodified. It returns the new view model so callers can activate
        /// it.
        /// </summary>
        private PresetViewModel AddPresetViewModelFromInfo(PresetInfo presetInfo)
        {
            var preset = new PresetViewModel(this)
            {
                Name = presetInfo.PresetName
            };
            UpdateViewModelFromInfo(preset, presetInfo);
            Presets.Add(preset);
            preset.IsModified = false;
            return preset;
        }

        private void UpdateViewModelFromInfo(PresetViewModel presetViewModel, PresetInfo presetInfo)
        {
            // Fills the view model's id list from the stored addons.
            presetViewModel.LoadedAddonPublishedIds.SetRange(presetInfo.Addons);
        }

        private void InitializeCommands()
        {
            // Rename first closes other editors, so at most one preset is in edit mode at a time.
            RenamePresetCommand = new RelayCommand<PresetViewModel>(p =>
            {
                HideActiveControls();
                p.EditMode = EditMode.Edit;
            });
            DeletePresetCommand = new RelayCommand<PresetViewModel>(DeletePreset);
            ActivatePresetCommand = new RelayCommand<PresetViewModel>(async p => { await ActivatePresetAsync(p); });
            // Save is enabled only through CanSaveActivePreset. Share and import are gated on
            // IsSharingEnabled.
            SaveActivePresetCommand = new RelayCommand<object>(p => SaveActivePreset(), p => CanSaveActivePreset());
            SaveAsNewPresetCommand = new RelayCommand<object>(p => SaveActivePresetAsNew(), p => CanSaveActivePresetAsNew());
            SaveAsNewPresetApplyCommand = new RelayCommand<object>(p => ApplySave(), p => CanApplySave());
            SaveAsNewPresetCancelCommand = new RelayCommand<object>(p => CancelSave(), p => true);
            SharePresetCommand = new RelayCommand<PresetViewModel>(SharePresetExecute, p => IsSharingEnabled());
            ImportPresetCommand = new RelayCommand(ImportPresetExecute, IsSharingEnabled);
        }

        /// <summary>
        /// Runs as async void from the command. The file read, parse and import are wrapped so that
        /// any failure is logged and reported in a message box instead of escaping.
        /// </summary>
        private async void ImportPresetExecute()
        {
            if (!IsSharingEnabled())
            {
                return;
            }
            var dialog = new OpenFileDialog();
            dialog.Filter = "Preset file (*.html)|*.html;*.htm";
            {
                // ShowDialog returns null or false when the dialog is dismissed, and both leave
                // without importing.
                var r = dialog.ShowDialog();
                if (r == null || r == false)
                {
                    return;
                }
            }
            try
            {
                // The selected file's text is parsed by the sharer into a PresetTransferInfo,
                // which is then imported.
                var data = _extensionListSharer.LoadPresetFromFile(File.ReadAllText(dialog.FileName));
                await ImportPresetAsync(data);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                ModernMessageBox.Show("Unable to import preset.", "Error");
            }
            CommandManager.InvalidateRequerySuggested();
        }

        public async Task ImportPresetAsync(PresetTransferInfo presetFileData)
        {
            if (!IsSharingEnabled())
            {
                return;
            }
            var preset = presetFileData.PresetName;
            // A blank name becomes "Imported preset". The result, after
            // PresetNameErrorHandling.Clear, is the base used for duplicate checks and numbered
            // suffixes.
            preset = string.IsNullOrWhiteSpace(preset) ? "Imported preset" : preset;
            preset = PresetNameErrorHandling.Clear(preset);
            var baseName = preset;

            // Duplicate names are matched case-insensitively here, whereas ApplySave compares
            // names exactly.
            var dupePreset = Presets.FirstOrDefault(t => string.Equals(t.Name, baseName, StringComparison.InvariantCultureIgnoreCase));
            var editExisting = dupePreset != null;
            var isOverwrite = false;
            if (editExisting)
            {
                // Yes overwrites the existing preset and Cancel aborts before anything changes. No
                // picks the first free numbered name.
                var result = ModernMessageBox.Show(MessageBoxTemplates.PresetImport_PresetExists, baseName);
                switch (result)
                {
                    case MessageBoxResult.Yes:
                        isOverwrite = true;
                        break;
                    case MessageBoxResult.Cancel:
                        return;
                    case MessageBoxResult.No:
                        // The suffix is always added to the original name, so suffixes never
                        // stack: with "Mods" and "Mods (1)" taken, "Mods (1)" is tried and
                        // rejected, then "Mods (2)" is used.
                        int i = 0;
                        do
                        {
                            i++;
                            baseName = $"{preset} ({i})";
                        }
                        while (Presets.Any(t => string.Equals(t.Name, baseName, StringComparison.InvariantCultureIgnoreCase)));
                        break;
                }
            }

            // Load all mods that should be in the preset.
            var steamMods = presetFileData.ModDescriptors.OfType<SteamModDescriptor>();
            // Item1 false means the Steam lookup failed, and the import aborts with the offline
            // message. Item2 lists the mod details to present and subscribe.
            var steamModIdsRequired = steamMods.Select(t => t.SteamId).ToHashSet();
            var workshopDetailsResult = await _extensionListSharer.GetMissingModDetailsAsync(steamModIdsRequired);
            if (!workshopDetailsResult.Item1)
            {
                ModernMessageBox.Show(MessageBoxTemplates.PresetImport_SteamOffline);
                return;
            }
            var workshopDetails = workshopDetailsResult.Item2;

            // The user sees the titles to be subscribed. Any answer but Yes aborts before
            // subscribing or saving anything.
            if (workshopDetails.Any())
            {
                var sb = new StringBuilder();
                foreach (var modDetails in workshopDetails)
                {
                    sb.AppendFormat("- {0}", modDetails.Title).AppendLine();
                }
                if (ModernMessageBox.Show(MessageBoxTemplates.ModListImport_SubscribeMissingMods, sb.ToString()) != MessageBoxResult.Yes)
                {
                    return;
                }
            }
            // Called even when no details were returned, in which case an empty set is passed.
            await _extensionListSharer.SubscribeAsync(workshopDetails.Select(t => t.PublishedId).ToHashSet());

            // Assemble the list of locally resolved mods and a list for mods we can't find.
            var info = new PresetInfo(baseName);
            var missingMods = new HashSet<IModDescriptor>();
            // Each descriptor is resolved to an addon id. Unresolved ones are collected for the
            // report after activation.
            foreach (var modDescriptor in presetFileData.ModDescriptors)
            {
                var item = LocateMod(modDescriptor);
                if (item == null)
                {
                    missingMods.Add(modDescriptor);
                    continue;
                }
                info.Addons.Add(item);
            }
            // The preset is written to disk first. On overwrite, the old view model is removed so
            // Presets does not hold two entries with that name before the new one is added and
            // activated.
            _presetManager.SavePreset(info);
            if (dupePreset != null && isOverwrite)
            {
                Presets.Remove(dupePreset);
            }
            await ActivatePresetAsync(AddPresetViewModelFromInfo(info));
            // Only local descriptors are reported. Each line reads "- Name (folder)", followed by
            // " - url" when a URL is present, sorted by display name.
            if (missingMods.OfType<LocalModDescriptor>().Any())
            {
                var messageSb = new StringBuilder();
                foreach (var missingMod in missingMods.OfType<LocalModDescriptor>().OrderBy(t => t.DisplayName))
                {
                    if (string.IsNullOrWhiteSpace(missingMod.Url))
                    {
                        messageSb.AppendFormat("- {0} ({1})", missingMod.DisplayName, missingMod.ModFolderName).AppendLine();
                    }
                    else
                    {
                        messageSb.AppendFormat("- {0} ({1}) - {2}", missingMod.DisplayName, missingMod.ModFolderName, missingMod.Url).AppendLine();
                    }
                }
                ModernMessageBox.Show(MessageBoxTemplates.PresetImport_ModsNotFound, messageSb);
            }
        }

        /// <summary>
        /// Steam descriptors map straight to their Steam id. Local ones are matched against
        /// installed extensions. Unknown descriptor types and any exception give null, which the
        /// importer counts as missing.
        /// </summary>
        private IAddonIdentifier LocateMod(IModDescriptor id)
        {
            try
            {
                var steamDescriptor = id as SteamModDescriptor;
                if (steamDescriptor != null)
                {
                    return new SteamAddonIdentifier(steamDescriptor.SteamId);
                }
                var allMods = _extensionManager.ObservableExtensions.ToList();
                var normalizer = new ModNameNormalizer();
                var localModDescriptor = id as LocalModDescriptor;
                if (localModDescriptor != null)
                {
                    // First narrows to mods whose metadata name or display name equals the
                    // descriptor's display name, ignoring case. If none match, every installed mod
                    // stays a candidate.
                    var matchingDisplayName = allMods.Where(t => string.Equals(t.ModMetadataName, localModDescriptor.DisplayName, StringComparison.InvariantCultureIgnoreCase) || string.Equals(t.DisplayName, localModDescriptor.DisplayName, StringComparison.InvariantCultureIgnoreCase)).ToList();
                    var matchingExactViable = matchingDisplayName.Count == 0 ? allMods.ToList() : matchingDisplayName;
                    // Candidates are then kept only if their normalized local folder name matches
                    // the normalized folder name in the descriptor.
                    matchingExactViable = matchingExactViable.Where(t => normalizer.Normalize(t.LocalName).Matches(normalizer.Normalize(localModDescriptor.ModFolderName))).ToList();
                    // A folder match wins, otherwise the first display-name match. For example,
                    // with two "Foo" mods in folders "@foo" and "@foo_old" and descriptor folder
                    // "@foo", the first is chosen. With no folder match, the first "Foo" is taken.
                    var item = matchingExactViable.FirstOrDefault() ?? matchingDisplayName.FirstOrDefault();
                    // A match without a file system object cannot be turned into a local path
                    // identifier, so it counts as not found.
                    if (item == null || item.FileSystemObject == null)
                    {
                        return null;
                    }
                    return new LocalAddonIdentifier(item.FileSystemObject.FullName);
                }
                return null;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        private void SharePresetExecute(PresetViewModel presetViewModel)
        {
            if (!IsSharingEnabled())
            {
                return;
            }
            if (presetViewModel == null)
            {
                return;
            }
            var ids = presetViewModel.LoadedAddonPublishedIds.ToList();
            var mods = _extensionManager.ObservableExtensions.ToList();
            // Any installed mod in the preset whose identifier is not a Steam id triggers a
            // warning listing them. Cancel aborts, and any other answer continues the export.
            var disabledMods = mods.Where(t => !(t.Identifier is SteamAddonIdentifier) && ids.Contains(t.Identifier)).ToList();
            if (disabledMods.Any())
            {
                var result = ModernMessageBox.Show(MessageBoxTemplates.PresetExport_NonWorkshopModPresent, string.Join(Environment.NewLine, disabledMods.Select(t => "- " + t.DisplayName)));
                if (result == MessageBoxResult.Cancel)
                {
                    return;
                }
            }

            var dialog = new SaveFileDialog();
            // The preset name is placed in the suggested file name, for example preset "PvP" gives
            // "... Mod Preset PvP.html".
            dialog.FileName = string.Format("Arma 3 Mod Preset {0}.html", presetViewModel.Name);
            dialog.Filter = "Preset file (*.html)|*.html";
            {
                var r = dialog.ShowDialog();
                if (r == null || r == false)
                {
                    return;
                }
            }
            // Keeps the preset's order and drops ids with no matching installed extension. Local
            // mods that do match are included too.
            IList<ExtensionInfo> steamModsFiltered = ids.Select(id => mods.FirstOrDefault(t => Equals(t.Identifier, id))).Where(mod => mod != null).ToList();
            _extensionListSharer.ExportPreset(dialog.FileName, presetViewModel.Name, steamModsFiltered);
            // Once the file is written, it is opened with the shell's default handler for its
            // type.
            if (File.Exists(dialog.FileName))
            {
                Process.Start(dialog.FileName);
            }
        }

        private bool IsSharingEnabled()
        {
            return _extensionListSharer != null;
        }

        private bool CanSaveActivePresetAsNew()
        {
            return true;
        }

        /// <summary>
        /// The default preset cannot be deleted. Deletion needs an explicit Yes in the confirmation
        /// box.
        /// </summary>
        private async void DeletePreset(PresetViewModel p)
        {
            if (p == null || p is DefaultPresetViewModel)
            {
                return;
            }
            var result = ModernMessageBox.Show(MessageBoxTemplates.PresetDelete_DoYouWantTo, p.Name);
            if (result != MessageBoxResult.Yes)
            {
                return;
            }
            await DeletePresetCoreAsync(p);
        }

        internal async Task DeletePresetCoreAsync(PresetViewModel p)
        {
            // Deleting the active preset first switches to a new default preset holding the
            // currently loaded ids, so the loadout itself does not change.
            if (ActivePreset == p)
            {
                var preset = new DefaultPresetViewModel(this);
                preset.LoadedAddonPublishedIds.AddRange(ListIdsForSelectedAddons());
                await ActivatePresetAsync(preset);
            }
            try
            {
                // If RemovePreset throws, the error is logged and the entry stays in Presets.
                _presetManager.RemovePreset(new PresetInfo(p.Name));
                Presets.Remove(p);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Saves the view model's own ids, not the loaded list, and does not touch the baseline.
        /// Default presets are skipped here because they are only written by SaveDefaultPreset.
        /// </summary>
        internal void SavePreset(PresetViewModel presetViewModel)
        {
            if (presetViewModel is DefaultPresetViewModel)
            {
                return;
            }
            var info = new PresetInfo(presetViewModel.Name, presetViewModel.LoadedAddonPublishedIds);
            _presetManager.SavePreset(info);
            presetViewModel.IsModified = false;
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// The active preset's ids are first replaced by the loaded list. After saving, the
        /// baseline is reset so IsModified turns false.
        /// </summary>
        private void SaveActivePreset()
        {
            if (ActivePreset is DefaultPresetViewModel)
            {
                return;
            }
            UpdatePresetFromActive(ActivePreset);
            var info = new PresetInfo(ActivePreset.Name, ActivePreset.LoadedAddonPublishedIds);
            _presetManager.SavePreset(info);
            ActivePreset.IsModified = false;
            IsModified = false;
            ClearIsModified();
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// Copies the current loadout into a temporary default view model and writes it with
        /// SaveDefaultPreset. InitializePresetsAsync reads it back via LoadDefaultPreset on the
        /// next start.
        /// </summary>
        private void SaveDefaultPreset()
        {
            var defaultPreset = new DefaultPresetViewModel(this);
            UpdatePresetFromActive(defaultPreset);
            var info = new PresetInfo("dummy", defaultPreset.LoadedAddonPublishedIds);
            _presetManager.SaveDefaultPreset(info);
        }

        private void UpdatePresetFromActive(PresetViewModel presetViewModel)
        {
            var list = ListIdsForSelectedAddons();
            presetViewModel.LoadedAddonPublishedIds.SetRange(list);
        }

        /// <summary>
        /// The load manager's current list is the single source used for baselines, saves and
        /// IsModified comparisons.
        /// </summary>
        private IEnumerable<IAddonIdentifier> ListIdsForSelectedAddons()
        {
            return _loadManager.GetLoadedExtensions();
        }

        /// <summary>
        /// Saving in place needs unsaved changes and a named preset, because the default preset has
        /// no name to save under.
        /// </summary>
        private bool CanSaveActivePreset()
        {
            return IsModified && !(ActivePreset is DefaultPresetViewModel);
        }

        /// <summary>
        /// Opens the save-as box with a fresh validity check. Setting IsTextBoxFocused to false and
        /// then true guarantees a change even when it was already true, so bindings on it fire each
        /// time the box opens.
        /// </summary>
        private void SaveActivePresetAsNew()
        {
            HideActiveControls();
            SaveAsVisible = true;
            NotifyPropertyChanged(nameof(SaveAsNewNameIsValid));
            SaveAsNewPresetApplyCommand.Update();
            IsTextBoxFocused = false;
            IsTextBoxFocused = true;
        }

        /// <summary>
        /// Clearing SaveAsNewName goes through its setter, which also refreshes the Apply command.
        /// </summary>
        internal void HideActiveControls()
        {
            SaveAsVisible = false;
            SaveAsNewName = "";
            foreach (var preset in Presets)
            {
                preset.EditMode = EditMode.ReadOnly;
            }
        }

        private void ApplySave()
        {
            // Names are compared exactly here. Overwriting an existing preset requires a Yes
            // answer.
            var alreadyExisting = Presets.FirstOrDefault(t => t.Name == SaveAsNewName);
            if (alreadyExisting != null)
            {
                var msgResult = ModernMessageBox.Show(null, Strings.PresetsViewModel_Question_AllowOverride_Body, Strings.PresetsViewModel_Question_AllowOverride_Caption, MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (msgResult != MessageBoxResult.Yes)
                {
                    return;
                }
            }

            // An existing preset gets the loaded ids and is saved. A new name is written to disk,
            // added to Presets and activated. Both paths end with the baseline reset and the box
            // hidden.
            if (alreadyExisting != null)
            {
                alreadyExisting.LoadedAddonPublishedIds.Clear();
                alreadyExisting.LoadedAddonPublishedIds.AddRange(ListIdsForSelectedAddons());
                SavePreset(alreadyExisting);
                ActivatePresetAsync(alreadyExisting);
            }
            else
            {
                var info = new PresetInfo(SaveAsNewName, ListIdsForSelectedAddons());
                _presetManager.SavePreset(info);
                ActivatePresetAsync(AddPresetViewModelFromInfo(info));
            }
            IsModified = false;
            ClearIsModified();
            CommandManager.InvalidateRequerySuggested();
            SaveAsVisible = false;
        }

        private bool CanApplySave()
        {
            // Validity matches SaveAsNewNameIsValid, which uses the same check.
            return PresetNameErrorHandling.CheckNameIsValid(SaveAsNewName, Presets);
        }

        private void CancelSave()
        {
            // Hides the box but leaves the typed name. HideActiveControls is what clears it.
            SaveAsVisible = false;
        }

        /// <summary>
        /// Callback for the loaded presets during InitializePresetsAsync, discarding the view model
        /// that AddPresetViewModelFromInfo returns.
        /// </summary>
        private void AddLoadedPreset(PresetInfo info)
        {
            AddPresetViewModelFromInfo(info);
        }
    }
}
