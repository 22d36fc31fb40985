/*
 * Presents one mod, held as an ExtensionInfo, to the launcher's WPF views. It copies the mod's
 * fields into change-notifying properties and derives a single ModStatus, a dependency summary and
 * a game-platform summary from them. It also exposes commands to open, remove, repair, copy and
 * inspect the mod. The constructor stores the parent view model and the managers, runs the first
 * full refresh through SetExtensionInfo, then subscribes to load-list, dependency and
 * preferred-platform events, and each of these re-runs part of the refresh. Refreshes mostly go
 * through UpdateProperties, whose call order matters because later steps read values that earlier
 * steps set. Two instances are equal when they wrap equal ExtensionInfo objects.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using log4net;
using Launcher.Components;
using Launcher.Extensions.Models;
using Launcher.Properties;
using Launcher.Steam;
using Launcher.ViewModels;
using Launcher.Views;
using SharedResources;
using SharedResources.Mvvm;
using SharedResources.Win32.FileDialogs;
using SharedResources.Win32.FileOperations;
using Utils;
using Utils.Fun;
using Utils.GameData;
using Utils.IO;
using Utils.IO.PortableExecutable;
using Utils.Presentation;

namespace Launcher.Extensions.ViewModels
{
    /// <summary>
    /// Notifying wrapper around one ExtensionInfo. Instances built through the public constructor
    /// rely on _parent for load state, download progress and the extension manager that the
    /// commands use.
    /// </summary>
    internal class ExtensionViewModel : ViewModel
    {
        /// <summary>
        /// Supplies the extension manager, Steam facade, dialog service, local storage and load
        /// state. The test-only instance leaves it null.
        /// </summary>
        private readonly ExtensionManagementViewModel _parent;

        /// <summary>
        /// Raises LoadedExtensionsListChanged and answers per-addon loaded checks, which are used
        /// when counting satisfied Steam dependencies.
        /// </summary>
        private readonly ILoadedExtensionsManager _loadManager;

        /// <summary>
        /// Answers whether a dependency definition is satisfied and which mods depend on this one.
        /// Its DependencyChanged event re-runs the dependency summary.
        /// </summary>
        private readonly IDependencyManager _dependencyManager;

        /// <summary>
        /// Provides CurrentGamePlatform for the platform match and raises PreferredPlatformChanged.
        /// </summary>
        private readonly IParametersViewModel _parametersViewModel;

        private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();

        /// <summary>
        /// Placeholder preview for non-local mods that have none of their own. Lazy defers loading
        /// until the first read, and being static it is shared by all instances.
        /// </summary>
        private static readonly Lazy<ImageSource> WorkshopModPlaceholderThumbnail = new Lazy<ImageSource>(() =>
            BitmapImageHelper.CreateImageSourceFromUri(PackProtocol.CreateContentFilePackUri("/Themes/DefaultStyle/Images/Arma3_workshop_placeholder.jpg").ToString(), 200));

        /// <summary>
        /// Fallback thumbnail for local mods whose folder contains no thumbnail file.
        /// </summary>
        private static readonly Lazy<ImageSource> LocalModPlaceholderThumnail = new Lazy<ImageSource>(() =>
            BitmapImageHelper.CreateImageSourceFromUri(PackProtocol.CreateContentFilePackUri("/Themes/DefaultStyle/Images/Arma3_workshop_mod.jpg").ToString(), 200));

        /// <summary>
        /// Leaves every dependency unset. The public constructor chains to it, and
        /// CreateEmptyForTest uses it directly.
        /// </summary>
        private ExtensionViewModel()
        {
        }

        /// <summary>
        /// parent and dependencyManager are null-checked here, and extensionInfo is null-checked
        /// inside SetExtensionInfo.
        /// </summary>
        public ExtensionViewModel(ExtensionInfo extensionInfo, [NotNull] ExtensionManagementViewModel parent, ILoadedExtensionsManager loadManager, [NotNull] IDependencyManager dependencyManager, IParametersViewModel parametersViewModel)
            : this()
        {
            if (parent == null)
            {
                throw new ArgumentNullException(nameof(parent));
            }

            if (dependencyManager == null)
            {
                throw new ArgumentNullException(nameof(dependencyManager));
            }

            _parent = parent;

            _loadManager = loadManager;
            _dependencyManager = dependencyManager;

            _parametersViewModel = parametersViewModel;

            // Subscribes to ExtensionInfo's own events and performs the first full refresh. The
            // handlers subscribed below read ExtensionInfo, which this call assigns.
            SetExtensionInfo(extensionInfo);

            _loadManager.LoadedExtensionsListChanged += LoadedExtensionsOnCollectionChanged;
            _dependencyManager.DependencyChanged += ExtensionManagerOnDependencyChanged;

            _parametersViewModel.PreferredPlatformChanged += ParametersViewModelOnPreferredPlatformChanged;

            // Commands are created last because their delegates read ExtensionInfo, Url and
            // _parent.
            InitializeCommands();
        }

        /// <summary>
        /// Recomputing bitness writes bound properties, so the work is marshalled to the UI thread.
        /// </summary>
        private void ParametersViewModelOnPreferredPlatformChanged(object sender, EventArgs eventArgs)
        {
            Execute.OnUIThread(() => UpdateBitnessInfo(ExtensionInfo));
        }

        /// <summary>
        /// Derives 32-bit and 64-bit availability and integrity from the mod's extension libraries
        /// into _platformViewModel, builds its tooltip, and decides whether the mod fits the
        /// current game platform. "Supported" means some library has that bitness. "Ok" means some
        /// library has a correct file of that bitness.
        /// </summary>
        private void UpdateBitnessInfo(ExtensionInfo extensionInfo)
        {
            _platformViewModel.Is32BitSupported = extensionInfo.ExtensionLibraries.Any(t => t.Has(Bitness.Bitness32));
            _platformViewModel.Is32BitOk = extensionInfo.ExtensionLibraries.Any(t => t.HasCorrect(Bitness.Bitness32));
            _platformViewModel.Is64BitSupported = extensionInfo.ExtensionLibraries.Any(t => t.Has(Bitness.Bitness64));
            _platformViewModel.Is64BitOk = extensionInfo.ExtensionLibraries.Any(t => t.HasCorrect(Bitness.Bitness64));

            _platformViewModel.ContainsGameExtensions = _platformViewModel.Is32BitSupported || _platformViewModel.Is64BitSupported;

            // Collects the full paths of every library file that fails its correctness check,
            // across all libraries. The tooltip later shows only the file names.
            _platformViewModel.CorruptedLibraries.SetRange(extensionInfo.ExtensionLibraries.SelectMany(t => t.Files).Where(t => !t.IsCorrect).Select(t => t.FullName));

            // The 32-bit flag comes from the libraries, while the 64-bit and "none" flags come
            // from ExtensionInfo's ContainsExtensions32 and ContainsExtensions64. The three flags
            // feed MatchesPreferredPlatform below.
            ContainsGameExtensionLibrary32bit = extensionInfo.ExtensionLibraries.Any(t => t.Has32Bit);
            ContainsGameExtensionLibrary64bit = extensionInfo.ContainsExtensions64;
            ContainsNoGameExtensionLibrary = !extensionInfo.ContainsExtensions32 && !extensionInfo.ContainsExtensions64;

            // Example: a mod with a correct 32-bit library and a corrupted 64-bit file x64.dll
            // gets the 32-bit-ok line, the 64-bit-corrupted line, a blank line, the
            // corrupted-libraries label and then "- x64.dll".
            StringBuilder sb = new StringBuilder();

            if (!_platformViewModel.Is32BitSupported && !_platformViewModel.Is64BitSupported)
            {
                sb.AppendLine(Strings.ExtensionInfo_ToolTip_NoExtensions);
            }
            else
            {
                if (_platformViewModel.Is32BitSupported)
                {
                    if (_platformViewModel.Is32BitOk)
                    {
                        sb.AppendLine(Strings.ExtensionInfo_ToolTip_Contain32bitOk);
                    }
                    else
                    {
                        sb.AppendLine(Strings.ExtensionInfo_ToolTip_Contain32bitCorrupted);
                    }
                }

                if (_platformViewModel.Is64BitSupported)
                {
                    if (_platformViewModel.Is64BitOk)
                    {
                        sb.AppendLine(Strings.ExtensionInfo_ToolTip_Contain64bitOk);
                    }
                    else
                    {
                        sb.AppendLine(Strings.ExtensionInfo_ToolTip_Contain64bitCorrupted);
                    }
                }

                if (_platformViewModel.CorruptedLibraries.Any())
                {
                    sb.AppendLine().Append(Strings.ExtensionInfo_CorruptedGameExtensionsLabel);

                    foreach (string fileName in _platformViewModel.CorruptedLibraries)
                    {
                        sb.AppendLine().AppendFormat("- {0}", Path.GetFileName(fileName));
                    }
                }
            }

            // Trim removes the trailing newline that the last AppendLine leaves behind.
            _platformViewModel.ToolTip = sb.ToString().Trim();
            GamePlatform platform = _parametersViewModel.CurrentGamePlatform;
            // A mod with no game-extension library matches any platform. Otherwise Windows32 needs
            // a 32-bit library and every other platform needs a 64-bit one. Example: on Windows32
            // with only 64-bit libraries the result is false, and the message becomes the
            // 64-bit-only flag.
            MatchesPreferredPlatform = this.ContainsNoGameExtensionLibrary || (platform == GamePlatform.Windows32 ? this.ContainsGameExtensionLibrary32bit : this.ContainsGameExtensionLibrary64bit);
            if (MatchesPreferredPlatform)
            {
                // Both texts are cleared when the mod matches the platform.
                this.PreferredPlatformMismatchMessage = this.PreferredPlatformMismatchTooltip = "";
            }
            else if (platform == GamePlatform.Windows32)
            {
                this.PreferredPlatformMismatchMessage = Strings.ExtensionInfo_Flag64bitOnly;
            }
            else
            {
                this.PreferredPlatformMismatchMessage = Strings.ExtensionInfo_Flag32bitOnly;
            }
        }

        /// <summary>
        /// Builds the seven commands once. Their CanExecute delegates are re-queried whenever
        /// UpdateProperties calls CommandManager.InvalidateRequerySuggested.
        /// </summary>
        private void InitializeCommands()
        {
            OpenWebPage = new RelayCommand(() =>
                {
                    // Url is checked again at run time because it can change between the
                    // CanExecute query and execution.
                    if (!string.IsNullOrWhiteSpace(Url))
                    {
                        BrowserUtils.TryOpenUrl(Url);
                    }
                },
                () => !string.IsNullOrWhiteSpace(Url));

            // Opens Explorer on the folder that contains the mod, with the mod itself selected.
            // Steam-managed content needs a confirmation first.
            OpenFolder = new RelayCommand(() =>
                {
                    string fullName = ExtensionInfo.FileSystemObject != null ? ExtensionInfo.FileSystemObject.FullName : null;

                    if (string.IsNullOrWhiteSpace(fullName))
                    {
                        MessageBox.Show(Strings.Addons_Message_UnableToOpenAddonFolder);
                        return;
                    }

                    // GetDirectoryName returns null for a root path, and that case is handled the
                    // same as a missing folder.
                    String directoryName = Path.GetDirectoryName(fullName);

                    if (directoryName == null || !Directory.Exists(directoryName))
                    {
                        MessageBox.Show(Strings.Addons_Message_UnableToOpenAddonFolder);
                        return;
                    }
                    SteamStorageInfo storageInfo = ExtensionInfo.StorageInfo as SteamStorageInfo;
                    // A path inside the Workshop cache, or Steam storage marked as user-generated
                    // content, needs an explicit Yes before Explorer opens. Any other answer
                    // cancels.
                    if (WorkshopCacheHelper.IsPathInWorkshopCache(fullName) || storageInfo != null && storageInfo.IsUgcContent)
                    {
                        var result = ModernMessageBox.Show(MessageBoxTemplates.OpenSteamCacheFolderOath);
                        if (result != MessageBoxResult.Yes)
                        {
                            return;
                        }
                    }

                    // /select highlights fullName inside its parent folder, and the quotes keep
                    // paths with spaces intact.
                    var si = new ProcessStartInfo { FileName = "explorer", Arguments = string.Format("/e, /select, \"{0}\"", fullName) };
                    Process.Start(si);
                },
                () =>
                {
                    // Enabled only when the mod's file system object has a full name that is an
                    // existing directory. Directory.Exists returns false for a file path, so a mod
                    // stored as a single file leaves this command disabled.
                    if (ExtensionInfo.FileSystemObject == null)
                    {
                        return false;
                    }

                    String fullName = ExtensionInfo.FileSystemObject.FullName;
                    return !string.IsNullOrWhiteSpace(fullName) && Directory.Exists(fullName);
                });

            // Removal depends on the mod's source. Local mods go through a modal that offers
            // remove or remove-and-delete. Steam mods are unsubscribed, and only while Steam is
            // online. Other sources do nothing after the dependents check.
            Remove = new RelayCommand(() =>
                {
                    ExtensionInfo addon = ExtensionInfo;
                    // These are the mods that depend on this one, and the user sees them listed.
                    // Only an explicit No stops the removal, so any other answer continues.
                    List<DependencyNode> dependencies = this._dependencyManager.GetKnownDependies(addon).ToList();
                    if (dependencies.Count > 0)
                    {
                        MessageBoxResult result = ModernMessageBox.Show(
                            MessageBoxTemplates.UnsubscribeHasKnownDependencies,
                            string.Join(Environment.NewLine, dependencies.Select(t => "- " + t.DisplayName)));
                        if (result == MessageBoxResult.No)
                        {
                            return;
                        }
                    }

                    if (ExtensionSource == ExtensionSource.Local)
                    {
                        // Owner is null, so the modal is not parented to any window here.
                        var modal = new DeleteLocalAddonMessageBox
                        {
                            Extension = this,
                            Owner = null
                        };
                        var result = modal.ShowModal();

                        // Remove drops the mod from the manager and leaves its files alone.
                        // RemoveAndDeleteFile also deletes the files after a second confirmation.
                        // Any other result does nothing.
                        if (result == DeleteLocalAddonResult.Remove)
                        {
                            _parent.ExtensionManager.DeleteAddon(addon);
                        }
                        else if (result == DeleteLocalAddonResult.RemoveAndDeleteFile)
                        {
                            var dialogResult = ModernMessageBox.Show(MessageBoxTemplates.DeleteAddonFromDrive, DisplayName);
                            if (dialogResult != MessageBoxResult.Yes)
                            {
                                return;
                            }
                            // The mod is removed from the manager before its files are deleted.
                            _parent.ExtensionManager.DeleteAddon(addon);
                            CommonExtensionUtils.DeleteFromFileSystem(addon);
                        }
                    }
                    else if (ExtensionSource == ExtensionSource.Steam || ExtensionSource == ExtensionSource.SteamUGC)
                    {
                        Logger.DebugFormat("Unsubscribe. [addon]={0}", addon);

                        // Unsubscribing requires Steam to be online. When offline, the user only
                        // gets an explanation and nothing changes.
                        if (_parent.SteamFacade.GetSteamIsOnline())
                        {
                            MessageBoxResult result = ModernMessageBox.Show(MessageBoxTemplates.Unsubscribe, addon.DisplayName);
                            if (result != MessageBoxResult.Yes)
                            {
                                return;
                            }
                            _parent.ExtensionManager.RemoveAddon(addon);
                        }
                        else
                        {
                            ModernMessageBox.Show(MessageBoxTemplates.OfflineModeUnsubscribe);
                        }
                    }
                });

            // Disabled while the mod is busy, or when its ExtensionInfo reports that it cannot be
            // repaired.
            Repair = new RelayCommand(() =>
                {
                    Logger.InfoFormat("Repair addon: {0}", ExtensionInfo);
                    _parent.ExtensionManager.RepairAddon(ExtensionInfo);
                },
                () => !IsBusy && CanRepair);

            // Shows a dialog listing the mod's dependencies. Only mods identified by a
            // SteamAddonIdentifier enable it.
            ShowDependencies = new RelayCommand(async () =>
                {
                    var vm = new Launcher.ViewModels.DependencyListDetailViewModel(ExtensionInfo, _parent.SteamFacade, _parent.ExtensionManager, _loadManager);

                    var window = new Launcher.Views.DependencyListDetailWindow(vm);
                    try
                    {
                        // The callback handed to ShowDialog reloads the dependency items.
                        await _parent.DialogService.ShowDialog(window, async () => await vm.ForceReloadItems());
                    }
                    finally
                    {
                        // The finally block disposes the dialog view model whether the dialog
                        // completes or throws.
                        vm.Dispose();
                    }
                },
                () => ExtensionInfo.Identifier is SteamAddonIdentifier);

            // Copies a folder-based mod into a folder the user picks, under a name that does not
            // collide with existing folders. It returns silently when there is no main window or
            // the mod is not a directory.
            CopyToFolder = new RelayCommand(() =>
            {
                var extensionInfo = this.ExtensionInfo;
                var currentWindow = Application.Current.MainWindow;
                if (currentWindow == null)
                {
                    return;
                }

                var directoryInfo = extensionInfo.FileSystemObject as DirectoryInfo;

                if (directoryInfo == null)
                {
                    return;
                }

                var o = new OpenFolderDialog();
                if (o.ShowDialog(currentWindow))
                {
                    // CreateDirectory does nothing when the folder already exists, so picking an
                    // existing folder is fine.
                    Directory.CreateDirectory(o.SelectedFolder);

                    var fo = new ShellFileOperation();

                    var baseName = extensionInfo.DisplayName.GetModFolderName();
                    // Example: if the target already holds "Name" and "Name (1)", the copy is
                    // created as "Name (2)".
                    var targetFolderName = GetFreeFolderName(o.SelectedFolder, baseName);

                    fo.CopyItem(directoryInfo.FullName, o.SelectedFolder, targetFolderName);

                    fo.PerformOperations();

                    // An aborted copy is reported with a plain message box, and nothing that was
                    // already copied is undone.
                    if (fo.GetAnyOperationsAborted())
                    {
                        MessageBox.Show("Aborted");
                    }
                }
            });

            // Performs the same copy as CopyToFolder, then registers the new folder with the
            // parent's local extension storage.
            CopyToLocalMod = new RelayCommand(() =>
            {
                var extensionInfo = this.ExtensionInfo;
                var currentWindow = Application.Current.MainWindow;
                if (currentWindow == null)
                {
                    return;
                }

                var directoryInfo = extensionInfo.FileSystemObject as DirectoryInfo;

                if (directoryInfo == null)
                {
                    return;
                }

                var o = new OpenFolderDialog();
                if (o.ShowDialog(currentWindow))
                {
                    Directory.CreateDirectory(o.SelectedFolder);

                    var fo = new ShellFileOperation();

                    var baseName = extensionInfo.DisplayName.GetModFolderName();
                    var targetFolderName = GetFreeFolderName(o.SelectedFolder, baseName);
                    // Full path of the copy, built before copying so that its existence can be
                    // checked afterwards.
                    var targetFolder = Path.Combine(o.SelectedFolder, targetFolderName);

                    fo.CopyItem(directoryInfo.FullName, o.SelectedFolder, targetFolderName);

                    fo.PerformOperations();

                    if (fo.GetAnyOperationsAborted())
                    {
                        MessageBox.Show("Aborted");
                        return;
                    }

                    // Registration happens only if the copy actually produced the folder.
                    if (Directory.Exists(targetFolder))
                    {
                        _parent.LocalExtensionStorage.AddDirectory(targetFolder);
                    }
                }
            });
        }

        /// <summary>
        /// Returns baseName when path has no such folder. Otherwise it returns the first "baseName
        /// (n)", counting n from 1, that does not exist. Example: with "Foo" and "Foo (1)" present,
        /// the loop tries 1, then 2, and returns "Foo (2)". Only directories are checked, and the
        /// result is a bare name without the path.
        /// </summary>
        private static string GetFreeFolderName(string path, string baseName)
        {
            string validFolderName = Path.Combine(path, baseName);
            if (!Directory.Exists(validFolderName))
            {
                return baseName;
            }

            int i = 1;
            string candidate;
            do
            {
                candidate = String.Format("{0} ({1})", baseName, i);
                validFolderName = Path.Combine(path, candidate);
                i++;
            }
            while (Directory.Exists(validFolderName));
            return candidate;
        }

        /// <summary>
        /// Collapses the flags into one ModStatus using a fixed priority. The order is Busy, then
        /// queued-or-update-available, missing dependencies, corruption, the two not-installed
        /// states, not ready, and finally Ok. Example: an installed, corrupted mod with an update
        /// available reports InstallationQueued, because that test runs before the corruption test.
        /// </summary>
        internal void UpdateModState()
        {
            bool isBusy = IsBusy;
            bool isUpdateAvailable = IsUpdateAvailable;
            bool isCorrupted = IsCorrupted;
            bool isQueuedForProcessing = IsQueuedForProcessing;
            bool isInstalled = IsInstalled;
            bool isNotReady = !IsReady;
            bool isDependencyMissing = !IsDependecySatisfied;

            if (isBusy)
            {
                ModStatus = ModStatus.Busy;
            }
            else if ((isInstalled && isQueuedForProcessing) || isUpdateAvailable)
            {
                // An available update alone selects this status, even when the mod is not
                // installed.
                ModStatus = ModStatus.InstallationQueued;
            }
            else if (isInstalled && isDependencyMissing)
            {
                ModStatus = ModStatus.DependenciesMissing;
            }
            else if (isInstalled && isCorrupted)
            {
                ModStatus = ModStatus.Corrupted;
            }
            else if (!isInstalled && isQueuedForProcessing)
            {
                ModStatus = ModStatus.InstallationQueuedListed;
            }
            else if (!isInstalled)
            {
                ModStatus = ModStatus.Listed;
            }
            else if (isNotReady)
            {
                // Reached only by installed mods that are not queued, have no missing dependency
                // and are not corrupted.
                ModStatus = ModStatus.NotReady;
            }
            else
            {
                ModStatus = ModStatus.Ok;
            }
        }

        /// <summary>
        /// Builds an instance through the private constructor, so it has no parent, managers or
        /// ExtensionInfo. Only members that avoid them, such as UpdateModState, can be used on it.
        /// </summary>
        internal static ExtensionViewModel CreateEmptyForTest(bool isInstalled = false,
            bool isCorrupted = false,
            bool wasUpdated = false,
            bool isQueued = false,
            bool isBusy = false,
            bool isReady = false,
            bool isDependencySatisfied = true)
        {
            var emptyViewModel = new ExtensionViewModel
                                 {
                                     IsBusy = isBusy,
                                     WasUpdated = wasUpdated,
                                     IsQueuedForProcessing = isQueued,
                                     IsCorrupted = isCorrupted,
                                     IsInstalled = isInstalled,
                                     IsReady = isReady,
                                     IsDependecySatisfied = isDependencySatisfied,
                                 };

            return emptyViewModel;
        }

        /// <summary>
        /// Recomputes the dependency summary for the current ExtensionInfo, then the overall
        /// status.
        /// </summary>
        private void ExtensionManagerOnDependencyChanged(object sender, EventArgs eventArgs)
        {
            UpdateDependencyInfo(ExtensionInfo);
            UpdateModState();
        }

        /// <summary>
        /// Counts are computed on the calling thread and then written to bound properties on the UI
        /// thread. A loaded mod counts only Steam dependencies that are both satisfied and loaded,
        /// so its non-Steam dependencies never count as satisfied. An unloaded mod counts every
        /// satisfied definition.
        /// </summary>
        private void UpdateDependencyInfo(ExtensionInfo extensionInfo)
        {
            int dependencyCount = extensionInfo.DependencyCount;
            int satisfiedDependencyCount = extensionInfo.DependencyDefinitions.Count(_dependencyManager.IsSatisfied);
            int satisfiedDependencyLoadedCount =
                extensionInfo.DependencyDefinitions.OfType<SteamDependencyInfo>()
                             .Where(_dependencyManager.IsSatisfied)
                             .Count(t => _loadManager.IsLoaded(new SteamAddonIdentifier(t.ItemPublishedId)));
            Execute.OnUIThread(() =>
                {
                    this.DependenciesList = string.Format("Following mods are dependent on {0}:", this.DisplayName) + Environment.NewLine + String.Join(Environment.NewLine,
                        _dependencyManager.GetKnownDependies(this.ExtensionInfo).Select(t => "- " + t.DisplayName));

                    this.DependencyCount = dependencyCount;
                    this.SatisfiedDependencyCount = IsLoaded ? satisfiedDependencyLoadedCount : satisfiedDependencyCount;
                    // Example: 3 dependencies with 2 satisfied gives false and the
                    // missing-dependencies status. With 0 dependencies the test is always true and
                    // the no-dependencies status is chosen.
                    this.IsDependecySatisfied = DependencyCount <= SatisfiedDependencyCount;
                    // Number of mods that depend on this one, so IsDependency is true when at
                    // least one does.
                    this.DependiesCount = _dependencyManager.GetDependiesCount(extensionInfo);
                    this.IsDependency = this.DependiesCount > 0;
                    UpdateModState();

                    if (dependencyCount == 0)
                    {
                        this.DependencyStatus = new NoDependenciesDependencyStatusViewModel()
                        {
                            HasDependencies = DependencyCount > 0,
                            NumberOfDependencies = DependencyCount
                        };
                    }
                    else if (this.IsDependecySatisfied)
                    {
                        this.DependencyStatus = new SatisfiedDependenciesDependencyStatusViewModel()
                                                {
                                                    HasDependencies = DependencyCount > 0,
                                                    NumberOfDependencies = DependencyCount
                                                };
                    }
                    else
                    {
                        this.DependencyStatus = new MissingDependenciesDependencyStatusViewModel()
                        {
                            HasDependencies = DependencyCount > 0,
                            NumberOfDependencies = DependencyCount
                        };
                    }
                });
        }

        /// <summary>
        /// IsLoaded is computed from the parent rather than stored, so a change in the loaded list
        /// only needs a notification for bindings to re-read it. Failures are logged and rethrown.
        /// </summary>
        private void LoadedExtensionsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            try
            {
                Execute.OnUIThread(() =>
                {
                    NotifyPropertyChanged("IsLoaded");
                });
            }
            catch (Exception exception)
            {
                Logger.Error(exception);
                throw;
            }
        }

        /// <summary>
        /// Returns false without calling the base when the new value equals the current one, so no
        /// change notification is raised for it.
        /// </summary>
        protected override bool SetValue<T>(NotifyingProperty<T> propertyDescriptor, T value, bool forceUpdate = false)
        {
            if (Equals(propertyDescriptor.Value, value))
            {
                return false;
            }

            return base.SetValue(propertyDescriptor, value);
        }

        /// <summary>
        /// Equality depends only on the wrapped ExtensionInfo, not on any other state. GetHashCode
        /// below hashes the same object so the two stay consistent.
        /// </summary>
        public override bool Equals(object obj)
        {
            if ((obj == null) || (GetType() != obj.GetType()))
            {
                return false;
            }

            ExtensionViewModel other = (ExtensionViewModel)obj;
            return object.Equals(ExtensionInfo, other.ExtensionInfo);
        }

        public override int GetHashCode()
        {
            // The test-only instance has no ExtensionInfo and hashes to 0.
            return ExtensionInfo != null ? ExtensionInfo.GetHashCode() : 0;
        }

        /// <summary>
        /// Replaces the wrapped ExtensionInfo and moves the three event subscriptions from the old
        /// object to the new one, so only the current object drives updates. It then refreshes
        /// properties, labels and dependencies. Passing the current object skips the swap but still
        /// refreshes.
        /// </summary>
        private void SetExtensionInfo([NotNull]ExtensionInfo extensionInfo)
        {
            if (extensionInfo == null)
            {
                throw new ArgumentNullException(nameof(extensionInfo));
            }

            // Runs on the UI thread because it writes bound properties and changes event
            // subscriptions.
            Execute.OnUIThread(() =>
                {
                    if (ExtensionInfo != extensionInfo)
                    {
                        if (ExtensionInfo != null)
                        {
                            ExtensionInfo.PropertyChanged -= ExtensionInfoOnPropertyChanged;
                            ExtensionInfo.LabelsChanged -= ExtensionInfoOnLabelsChanged;
                            ExtensionInfo.DependenciesHasChanged -= ExtensionInfoOnDependenciesHasChanged;
                        }

                        ExtensionInfo = extensionInfo;
                        ExtensionInfo.PropertyChanged += ExtensionInfoOnPropertyChanged;
                        ExtensionInfo.LabelsChanged += ExtensionInfoOnLabelsChanged;
                        ExtensionInfo.DependenciesHasChanged += ExtensionInfoOnDependenciesHasChanged;
                    }

                    UpdateProperties(extensionInfo);
                    UpdateLabels(extensionInfo);
                    UpdateDependencyInfo(extensionInfo);
                });
        }

        /// <summary>
        /// UpdateDependencyInfo marshals its own property writes, so it is called directly here.
        /// </summary>
        private void ExtensionInfoOnDependenciesHasChanged(object sender, EventArgs eventArgs)
        {
            UpdateDependencyInfo((ExtensionInfo)sender);
        }

        private void ExtensionInfoOnLabelsChanged(object sender, EventArgs e)
        {
            var extensionInfo = (ExtensionInfo)sender;

            Execute.OnUIThread(() => UpdateLabels(extensionInfo));
        }

        /// <summary>
        /// AutoIncluded is true when any transient label is an AutoIncludedLabel. The labels'
        /// watched folders are joined with "; ", so two labels give "A; B".
        /// </summary>
        private void UpdateLabels(ExtensionInfo extensionInfo)
        {
            this.AutoIncluded = extensionInfo.TransientLabels.OfType<AutoIncludedLabel>().Any();
            this.AutoIncludedFolderPath = string.Join("; ", extensionInfo.TransientLabels.OfType<AutoIncludedLabel>().Select(t => t.WatchedFolder));
        }

        /// <summary>
        /// A change to IsExpanded copies only that flag. Every other property change runs the full
        /// UpdateProperties refresh.
        /// </summary>
        private void ExtensionInfoOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var extensionInfo = (ExtensionInfo)sender;

            Execute.OnUIThread(() =>
                {
                    if (e.PropertyName == "IsExpanded")
                    {
                        IsExpanded = extensionInfo.IsExpanded;
                        return;
                    }
                    UpdateProperties(extensionInfo);
                });
        }

        /// <summary>
        /// Copies ExtensionInfo's state into bound properties and re-derives everything else. Order
        /// matters here. UpdateModState reads the flags set above. UpdateProgressStatus reads
        /// ModStatus. UpdatePreviewImage reads ExtensionSource, which SetExtensionSource sets just
        /// before it.
        /// </summary>
        private void UpdateProperties(ExtensionInfo extensionInfo)
        {
            this.DisplayName = extensionInfo.DisplayName;
            this.IsAutomaticUpdateEnabled = extensionInfo.IsAutomaticUpdateEnabled;

            this.IsReady = extensionInfo.IsReady;
            this.IsFresh = extensionInfo.IsFresh;
            this.WasUpdated = extensionInfo.WasUpdated;
            this.IsUpdateAvailable = extensionInfo.IsUpdateAvailable;

            // A blank or whitespace author is shown as the localized unknown-author text.
            this.Author = string.IsNullOrWhiteSpace(extensionInfo.Author) ? Strings.ExtensionDetail_Author_Unknown : extensionInfo.Author;
            // The date is converted to local time for display, and a missing date stays null.
            this.LastUpdateDate = extensionInfo.LastUpdateDate.HasValue ? extensionInfo.LastUpdateDate.Value.ToLocalTime() : (DateTime?)null;

            this.CanUnsubscribe = extensionInfo.CanBeRemoved;
            this.CanChangeAutomaticUpdateSettings = extensionInfo.CanBeAutoupdated;
            this.CanRepair = extensionInfo.CanBeRepaired;

            this.Url = extensionInfo.Url;

            this.IsBusy = extensionInfo.IsBusy;
            // Setting CorruptionReason also sets IsCorrupted, which UpdateModState then reads.
            this.CorruptionReason = GetModCorruptionReasonString(extensionInfo.ModCheckResult);
            this.IsInstalled = extensionInfo.IsInstalled;
            this.IsQueuedForProcessing = extensionInfo.IsQueuedForProcessing;

            ExtensionSignatureStatus = extensionInfo.ExtensionSignatureStatus;

            UpdateBitnessInfo(extensionInfo);
            UpdateLabels(extensionInfo);
            UpdateDependencyInfo(extensionInfo);
            UpdateModState();
            UpdateProgressStatus(extensionInfo);

            SetExtensionSource(extensionInfo);

            UpdatePreviewImage(extensionInfo);

            // Makes WPF re-evaluate every command's CanExecute, since Repair and the others depend
            // on the values just set.
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// The parent's value is scaled by 100 to a percentage, so 0.25 shows as 25.
        /// </summary>
        private void UpdateProgressStatus(ExtensionInfo extensionInfo)
        {
            this.Progress = _parent.GetDownloadProgress(extensionInfo) * 100.0;
            this.IsProgressVisible = (ModStatus == ModStatus.Busy);
            // The bar is indeterminate while busy unless progress is strictly between 0 and 100,
            // so both 0 and 100 show an indeterminate bar.
            this.IsProgressIndeterminate = (ModStatus == ModStatus.Busy) && !(this.Progress > 0 && this.Progress < 100.0);
        }

        /// <summary>
        /// Sets progress from raw done and total counts. A total of 0 gives 0 instead of dividing
        /// by zero, and done 50 of total 200 gives 25. The visibility and indeterminate flags
        /// follow the same rules as UpdateProgressStatus.
        /// </summary>
        public void UpdateProgress(UInt64 done, UInt64 total)
        {
            if (total <= 0)
            {
                this.Progress = 0;
            }
            else
            {
                this.Progress = 100.0 * ((double)done / (double)total);
            }

            this.IsProgressVisible = (ModStatus == ModStatus.Busy);
            this.IsProgressIndeterminate = (ModStatus == ModStatus.Busy) && !(this.Progress > 0 && this.Progress < 100.0);
        }

        /// <summary>
        /// Maps the tag to a source. Steam items become SteamUGC or Steam according to their
        /// storage info, Directory and Pbo become Local, and anything else becomes Unknown. A
        /// Steam-tagged item must carry a SteamStorageInfo, otherwise the cast throws
        /// InvalidCastException.
        /// </summary>
        private void SetExtensionSource(ExtensionInfo extensionInfo)
        {
            switch (extensionInfo.Tag)
            {
                case ExtensionTag.Steam:
                    var storageInfo = (SteamStorageInfo)extensionInfo.StorageInfo;
                    ExtensionSource = storageInfo.IsUgcContent ? ExtensionSource.SteamUGC : ExtensionSource.Steam;
                    break;
                case ExtensionTag.Directory:
                case ExtensionTag.Pbo:
                    ExtensionSource = ExtensionSource.Local;
                    break;
                default:
                    ExtensionSource = ExtensionSource.Unknown;
                    break;
            }
        }

        /// <summary>
        /// A ModCorruptedResult becomes a Corrupted view model with the display string and
        /// description from ModCorruptionViewHelper. A ModOkResult becomes Ok. Any other result,
        /// including null, becomes Unknown.
        /// </summary>
        private ModCorruptionViewModel GetModCorruptionReasonString(IModIntegrityCheckerResult modCheckResult)
        {
            var modCorruptedResult = modCheckResult as ModCorruptedResult;
            if (modCorruptedResult != null)
            {
                var strings = ModCorruptionViewHelper.ConvertModCorruptionToDisplayString(modCorruptedResult);
                return new ModCorruptionViewModel(ModCorruptionViewModelStatus.Corrupted, strings.Item1, strings.Item2);
            }
            if (modCheckResult is ModOkResult)
            {
                return ModCorruptionViewModel.Ok();
            }
            return ModCorruptionViewModel.Unknown();
        }

        /// <summary>
        /// Non-local mods use the ExtensionInfo's own lazy preview, or the workshop placeholder
        /// when it has none. Local mods lazily search their folder for a thumbnail, with the local
        /// placeholder passed to Mon.EvaluateIgnoreDefault as the fallback. Nothing loads until
        /// PreviewImage is read, and the notification makes bindings read it again.
        /// </summary>
        private void UpdatePreviewImage(ExtensionInfo extensionInfo)
        {
            _previewImage = null;

            _previewImage = ExtensionSource != ExtensionSource.Local
                             ? (extensionInfo.PreviewImage ?? new Lazy<ImageSource>(() => WorkshopModPlaceholderThumbnail.Value))
                             : new Lazy<ImageSource>(delegate { return Mon.EvaluateIgnoreDefault(() => FindAndLoadLocalModThumbnail(extensionInfo), LocalModPlaceholderThumnail.Value); });

            NotifyPropertyChanged("PreviewImage");
        }

        /// <summary>
        /// Only folder-based mods that exist on disk are searched. It returns null otherwise, or
        /// when no thumbnail file is found.
        /// </summary>
        private static ImageSource FindAndLoadLocalModThumbnail(ExtensionInfo extensionInfo)
        {
            var directory = extensionInfo.FileSystemObject as DirectoryInfo;
            if (directory != null)
            {
                if (directory.Exists)
                {
                    string thumbnailPath = FindFile(directory.FullName, "thumbnail", new[] { "jpg", "png", "bmp" });
                    if (thumbnailPath != null)
                    {
                        return BitmapImageHelper.CreateImageSourceFromUri(thumbnailPath);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Tries the extensions in order and returns the first file that exists, so thumbnail.jpg
        /// wins over thumbnail.png. Returns null if none exist.
        /// </summary>
        private static string FindFile(string directoryPath,
                                       string fileNameWithoutExtension,
                                       string[] extensions)
        {
            return extensions.Select(extension => Path.Combine(directoryPath, fileNameWithoutExtension + '.' + extension)).FirstOrDefault(File.Exists);
        }

        private string _author;
        private bool _autoIncluded;
        private bool _canChangeAutomaticUpdateSettings;
        private bool _canOpenWebPage;
        private bool _canRepair;
        private bool _canUnsubscribe;
        private ModCorruptionViewModel _corruptionReason;
        private string _dependenciesList;
        private int _dependencyCount;
        private DependencyStatusViewModel _dependencyStatus;
        private int _dependiesCount;
        private string _displayName;
        private ExtensionInfo _extensionInfo;
        private ExtensionSignatureStatus _extensionSignatureStatus;
        private ExtensionSource _extensionSource;
        private bool _isAutomaticUpdateEnabled;
        private bool _isBusy;
        private bool _isCorrupted;
        private bool _isDependecySatisfied;
        private bool _isDependency;
        private bool _isExpanded;
        private bool _isFresh;
        private bool _isInstalled;
        private bool _isProgressIndeterminate;
        private bool _isProgressVisible;
        private bool _isQueuedForProcessing;
        private bool _isReady;
        private bool _isSteamWorkshopEnabled;
        private bool _isUpdateAvailable;
        private bool _wasUpdated;
        private DateTime? _lastUpdateDate;
        private string _locationHint;
        private string _source;
        private string _url;
        private double _progress;
        private int _satisfiedDependencyCount;
        private ModStatus _modStatus;
        /// <summary>
        /// Lazy, so image loading waits until the view reads PreviewImage.
        /// </summary>
        private Lazy<ImageSource> _previewImage;

        private bool _containsGameExtensionLibrary32Bit;
        private bool _containsGameExtensionLibrary64Bit;
        private bool _containsNoGameExtensionLibrary;

        private bool _matchesPreferredPlatform;
        private string _preferredPlatformMismatchMessage;
        private string _preferredPlatformMismatchTooltip;
        /// <summary>
        /// Created with the instance so that UpdateBitnessInfo can write into it on the first
        /// refresh. It is exposed read-only through PlatformViewModel.
        /// </summary>
        private PlatformViewModel _platformViewModel = new PlatformViewModel();

        public bool ContainsGameExtensionLibrary32bit
        {
            get { return _containsGameExtensionLibrary32Bit; }
            set { SetValue(ref _containsGameExtensionLibrary32Bit, value); }
        }

        public bool ContainsGameExtensionLibrary64bit
        {
            get { return _containsGameExtensionLibrary64Bit; }
            set { SetValue(ref _containsGameExtensionLibrary64Bit, value); }
        }

        public bool ContainsNoGameExtensionLibrary
        {
            get { return _containsNoGameExtensionLibrary; }
            set { SetValue(ref _containsNoGameExtensionLibrary, value); }
        }

        public bool IsSteamWorkshopEnabled
        {
            get { return _isSteamWorkshopEnabled; }
            set { SetValue(ref _isSteamWorkshopEnabled, value); }
        }

        public DependencyStatusViewModel DependencyStatus
        {
            get { return _dependencyStatus; }
            set { SetValue(ref _dependencyStatus, value); }
        }

        public string DependenciesList { get { return _dependenciesList; } set { SetValue(ref _dependenciesList, value); } }
        public string LocationHint { get { return _locationHint; } set { SetValue(ref _locationHint, value); } }

        public ICommand OpenFolder
        {
            get;
            private set;
        }

        public ICommand OpenWebPage { get; private set; }

        public ICommand ShowDependencies { get; private set; }
        public ICommand Repair { get; private set; }
        public ICommand Remove { get; private set; }
        public ICommand CopyToFolder { get; private set; }
        public ICommand CopyToLocalMod { get; private set; }

        public bool IsProgressIndeterminate
        {
            get
            {
                return this._isProgressIndeterminate;
            }

            set
            {
                SetValue(ref _isProgressIndeterminate, value);
            }
        }

        public bool IsProgressVisible
        {
            get
            {
                return this._isProgressVisible;
            }

            set
            {
                SetValue(ref _isProgressVisible, value);
            }
        }

        public double Progress
        {
            get
            {
                return this._progress;
            }

            set
            {
                SetValue(ref _progress, value);
            }
        }

        public bool IsDependency { get { return _isDependency; } set { SetValue(ref _isDependency, value); } }
        public int DependiesCount { get { return _dependiesCount; } set { SetValue(ref _dependiesCount, value); } }
        public bool IsDependecySatisfied { get { return _isDependecySatisfied; } set { SetValue(ref _isDependecySatisfied, value); } }
        public int SatisfiedDependencyCount { get { return this._satisfiedDependencyCount; } set { SetValue(ref _satisfiedDependencyCount, value); } }

        public int DependencyCount
        {
            get { return _dependencyCount; }
            set
            {
                SetValue(ref _dependencyCount, value);
            }
        }

        public string AutoIncludedFolderPath { get; set; }
        public bool AutoIncluded { get { return _autoIncluded; } set { SetValue(ref _autoIncluded, value); } }
        public bool WasUpdated { get { return _wasUpdated; } set { SetValue(ref _wasUpdated, value); } }
        public bool IsInstalled { get { return _isInstalled; } set { SetValue(ref _isInstalled, value); } }

        public ExtensionSignatureStatus ExtensionSignatureStatus { get { return _extensionSignatureStatus; } set { SetValue(ref _extensionSignatureStatus, value); } }

        public ModStatus ModStatus
        {
            get { return _modStatus; }
            set { SetValue(ref _modStatus, value); }
        }

        public ExtensionSource ExtensionSource
        {
            get { return _extensionSource; }
            // Also derives IsSteamWorkshopEnabled, which is true for the Steam and SteamUGC
            // sources.
            set
            {
                SetValue(ref _extensionSource, value);
                IsSteamWorkshopEnabled = value == ExtensionSource.Steam || value == ExtensionSource.SteamUGC;
            }
        }

        public bool IsCorrupted
        {
            get { return _isCorrupted; }
            set { SetValue(ref _isCorrupted, value); }
        }

        public ModCorruptionViewModel CorruptionReason
        {
            get { return _corruptionReason; }
            // Any status other than OK, including Unknown, marks the mod as corrupted.
            set
            {
                SetValue(ref _corruptionReason, value);
                IsCorrupted = CorruptionReason.Status != ModCorruptionViewModelStatus.OK;
            }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            // Only UpdateProperties and the test factory set this.
            private set { SetValue(ref _isBusy, value); }
        }

        public bool CanRepair
        {
            get { return _canRepair; }
            set { SetValue(ref _canRepair, value); }
        }

        public string Url { get { return _url; } set { SetValue(ref _url, value); } }
        public bool CanOpenWebPage { get { return _canOpenWebPage; } set { SetValue(ref _canOpenWebPage, value); } }
        public bool CanUnsubscribe { get { return _canUnsubscribe; } set { SetValue(ref _canUnsubscribe, value); } }
        public bool CanChangeAutomaticUpdateSettings { get { return _canChangeAutomaticUpdateSettings; } set { SetValue(ref _canChangeAutomaticUpdateSettings, value); } }
        public string Source { get { return _source; } set { SetValue(ref _source, value); } }
        public ExtensionInfo ExtensionInfo { get { return _extensionInfo; } set { SetValue(ref _extensionInfo, value); } }
        public bool IsReady { get { return _isReady; } set { SetValue(ref _isReady, value); } }
        public bool IsFresh { get { return _isFresh; } set { SetValue(ref _isFresh, value); } }
        public string DisplayName { get { return _displayName; } set { SetValue(ref _displayName, value); } }

        /// <summary>
        /// Reads load state from the parent on every access, and errors are logged and rethrown.
        /// </summary>
        public bool IsLoaded
        {
            get
            {
                try
                {
                    return _parent.IsLoaded(this);
                }
                catch (Exception exception)
                {
                    Logger.Error(exception);
                    throw;
                }
                
            }
            // Setting true loads the mod and its dependencies, but only if the mod is installed
            // and a fresh integrity check does not report corruption. Otherwise a message explains
            // why and nothing changes. Setting false unloads the mod, and setting the current
            // value does nothing.
            set
            {
                if (value == IsLoaded)
                {
                    return;
                }
                if (value)
                {
                    if (!this.ExtensionInfo.IsInstalled)
                    {
                        ModernMessageBox.Show(MessageBoxTemplates.ExtensionManager_CanMarkNotInstalledExtensionForLoad, DisplayName);
                        return;
                    }
                    
                    var modIntegrityResult = _parent.ExtensionManager.CheckExtensionIntegrity(ExtensionInfo);
                    if (modIntegrityResult is ModCorruptedResult)
                    {
                        // The message text comes from CorruptionReason, which was set at the last
                        // refresh, not from the integrity result just computed.
                        ModernMessageBox.Show(MessageBoxTemplates.ExtensionManager_CanMarkCorruptedExtensionForLoad_Reason, DisplayName, CorruptionReason.DisplayString, CorruptionReason.DisplayDescription);
                        return;
                    }
                    
                    _parent.LoadWithDependencies(new[] { ExtensionInfo.Identifier });
                    // The notification is raised explicitly because the value lives in the parent,
                    // not in a field.
                    NotifyPropertyChanged("IsLoaded");
                }
                else
                {
                    _parent.Unload(ExtensionInfo);
                    NotifyPropertyChanged("IsLoaded");
                }

                
            }
        }

        public bool IsAutomaticUpdateEnabled
        {
            get { return _isAutomaticUpdateEnabled; }
            // Also writes through to ExtensionInfo, so toggling the setting in the view changes
            // the model.
            set
            {
                SetValue(ref _isAutomaticUpdateEnabled, value);
                ExtensionInfo.IsAutomaticUpdateEnabled = value;
            }
        }

        public bool IsUpdateAvailable
        {
            get { return _isUpdateAvailable; }
            set { SetValue(ref _isUpdateAvailable, value); }
        }

        public bool IsQueuedForProcessing
        {
            get { return _isQueuedForProcessing; }
            set { SetValue(ref _isQueuedForProcessing, value); }
        }

        /// <summary>
        /// The first read triggers the lazy load. Returns null before UpdatePreviewImage has run.
        /// </summary>
        public ImageSource PreviewImage
        {
            get { return _previewImage != null ? _previewImage.Value : null; }
        }

        public bool IsExpanded { get { return _isExpanded; } set { SetValue(ref _isExpanded, value); } }
        public string Author { get { return _author; } set { SetValue(ref _author, value); } }
        public DateTime? LastUpdateDate { get { return _lastUpdateDate; } set { SetValue(ref _lastUpdateDate, value); } }
        /// <summary>
        /// For a file or folder that exists, the size is measured on disk, and 0 is used when the
        /// measurement returns null. Otherwise the ExtensionInfo's stored required space is
        /// returned.
        /// </summary>
        public UInt64 FileSystemSpaceRequired
        {
            get
            {
                if (ExtensionInfo.FileSystemObject == null || !ExtensionInfo.FileSystemObject.Exists)
                {
                    return ExtensionInfo.FileSystemSpaceRequired;
                }

                var size = FileSystemUtils.GetFileSystemObjectSize(ExtensionInfo.FileSystemObject);
                return size ?? 0;
            }
        }

        /// <summary>
        /// Full path of the mod on disk, or null when it has no file system object.
        /// </summary>
        public string LocalName
        {
            get
            {
                if (ExtensionInfo.FileSystemObject == null)
                {
                    return null;
                }
                return ExtensionInfo.FileSystemObject.FullName;
            }
        }

        public IAddonIdentifier Identifier { get { return ExtensionInfo.Identifier; } }

        public PlatformViewModel PlatformViewModel
        {
            get { return _platformViewModel; }
        }

        public bool MatchesPreferredPlatform
        {
            get
            {
                return _matchesPreferredPlatform;
            }

            set
            {
                this.SetValue(ref _matchesPreferredPlatform, value);
            }
        }

        public string PreferredPlatformMismatchMessage
        {
            get
            {
                return _preferredPlatformMismatchMessage;
            }

            private set
            {
                this.SetValue(ref _preferredPlatformMismatchMessage, value);
            }
        }

        public string PreferredPlatformMismatchTooltip
        {
            get
            {
                return _preferredPlatformMismatchTooltip;
            }

            private set
            {
                this.SetValue(ref _preferredPlatformMismatchTooltip, value);
            }
        }
    }
}
