namespace Launcher.Views
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows.Input;
    using System.Windows.Threading;
    using Extensions;
    using Extensions.Models;
    using SharedResources;
    using SharedResources.Controls;
    using SharedResources.Mvvm;
    using Steam;
    using Utils;

    /// <summary>ViewModel for a messagebox that is shown when mods are not yet ready. Not ready means they are corrupted and or not installed but have a RootDir pointing outside of Arma 3.</summary>
    public class ModsNotReadyMessageBoxViewModel : ViewModel, IRequestCloseViewModel, IDisposable
    {
        private readonly IExtensionManager _extensionManager;

        private readonly NotifyingProperty<bool> HasCorruptedProperty = N.Create("HasCorruptedMods", false);

        private readonly NotifyingProperty<bool> HasNotInstalledProperty = N.Create("HasNotInstalledMods", false);

        private readonly NotifyingProperty<bool> HasNotReadyModsProperty = N.Create("HasNotReadyMods", false);

        private readonly NotifyingProperty<bool> HasWorkingProperty = N.Create("HasBusyMods", false);

        /// <summary>
        /// Starts as None; stays None if the window is closed without a command or an autoresolve.
        /// </summary>
        private readonly NotifyingProperty<NotReadyItemActionResult> NotReadyItemActionResultProperty = N.Create("NotReadyItemActionResult", global::Launcher.Views.NotReadyItemActionResult.None);
        private readonly ILauncherSteamFacade _steamFacade;
        private IList<ExtensionInfo> _mods;
        private IList<ExtensionInfo> _modsInitiallyNotReady;

        private Dispatcher _uiDispatcher;

        /// <summary>
        /// Ctor.
        /// Assign steam facade and different commands.
        /// </summary>
        /// <param name="steamFacade">Steamfacade.</param>
        /// <param name="extensionManager"></param>
        public ModsNotReadyMessageBoxViewModel(ILauncherSteamFacade steamFacade, IExtensionManager extensionManager)
        {
            _uiDispatcher = Dispatcher.CurrentDispatcher;
            _steamFacade = steamFacade;
            _extensionManager = extensionManager;
            _extensionManager.ExtensionPropertyHasChanged +=
                this.ExtensionManagerOnExtensionPropertyHasChanged;
            this.Items = new ObservableCollection<NotReadyItemViewModel>();
            this.PlayWithoutMods =
                new RelayCommand(
                    () =>
                        {
                            NotReadyItemActionResult = NotReadyItemActionResult.PlayWithoutMods;
                            this.DoRequestClose();
                        });
            this.ChangeLoadedMods =
                new RelayCommand(
                    () =>
                        {
                            NotReadyItemActionResult = NotReadyItemActionResult.Cancel;
                            this.DoRequestClose();
                        });
        }

        /// <summary>
        /// A bool indicating if any of the mods that are not ready are corrupted.
        /// </summary>
        public bool HasCorruptedMods
        {
            get
            {
                return this.GetValue(this.HasCorruptedProperty);
            }
            private set
            {
                this.SetValue(this.HasCorruptedProperty, value);
            }
        }

        /// <summary>
        /// A bool indicating if any of the mods that are not ready are busy being downloaded/updated.
        /// </summary>
        public bool HasBusyMods
        {
            get
            {
                return this.GetValue(this.HasWorkingProperty);
            }
            private set
            {
                this.SetValue(this.HasWorkingProperty, value);
            }
        }

        /// <summary>
        /// A bool indicating if any of the mods that are not ready are in any way uninstalled.
        /// </summary>
        public bool HasNotInstalledMods
        {
            get
            {
                return this.GetValue(this.HasNotInstalledProperty);
            }
            private set
            {
                this.SetValue(this.HasNotInstalledProperty, value);
            }
        }

        public bool HasNotReadyMods
        {
            get
            {
                return this.GetValue(this.HasNotReadyModsProperty);
            }
            private set
            {
                this.SetValue(this.HasNotReadyModsProperty, value);
            }
        }

        public bool CanLoadAndPlay
        {
            get
            {
                // Reads the flags only; no change notification is raised for this property when
                // they change.
                return !this.HasCorruptedMods && !this.HasBusyMods && !this.HasNotInstalledMods && !this.HasNotReadyMods;
            }
        }

        /// <summary>
        /// All mods that are not ready in all senses of the words.
        /// </summary>
        [UsedInXaml]
        public ObservableCollection<NotReadyItemViewModel> Items { get; private set; }

        /// <summary>Command to play. Use it or not idc at this point.</summary>
        [UsedInXaml]
        public ICommand PlayWithoutMods { get; private set; }

        /// <summary>Command to go back to change mods.</summary>
        [UsedInXaml]
        public ICommand ChangeLoadedMods { get; private set; }

        public NotReadyItemActionResult NotReadyItemActionResult
        {
            get
            {
                return this.GetValue<NotReadyItemActionResult>(this.NotReadyItemActionResultProperty);
            }

            set
            {
                this.SetValue(this.NotReadyItemActionResultProperty, value);
            }
        }

        public void Dispose()
        {
            _extensionManager.ExtensionPropertyHasChanged -=
                this.ExtensionManagerOnExtensionPropertyHasChanged;
        }

        public event EventHandler RequestClose;

        private void ExtensionManagerOnExtensionPropertyHasChanged(object sender, ExtensionPropertyChangedEventArgs e)
        {
            // Only changes to mods in the current list trigger a rebuild; events arriving before
            // Setup(mods) are ignored because _mods is still null.
            if (this._mods != null && this._mods.Any(t => Equals(t.Identifier, e.Extension.Identifier)))
            {
                // The event may come from another thread, so the rebuild is queued on the
                // dispatcher captured in the constructor, which must be the UI thread.
                this._uiDispatcher.InvokeAsync(this.Setup);
            }
        }

        private void DoRequestClose()
        {
            this.RequestClose.Raise(this, EventArgs.Empty);
        }

        public void Setup()
        {
            // The Has* flags are only ever set to true here and never reset, so they stay true
            // after a mod recovers.
            this.Items.Clear();
            foreach (var ready in _mods)
            {
                // Order decides the reason: a mod that is not ready is reported as NotReady even
                // if it is also busy, uninstalled or corrupted.
                if (!ready.IsReady)
                {
                    this.Items.Add(new NotReadyItemViewModel(ready, NotReadyReason.NotReady));
                    this.HasNotReadyMods = true;
                }
                else if (ready.IsBusy)
                {
                    this.Items.Add(new NotReadyItemViewModel(ready, NotReadyReason.BeingProcessed));
                    this.HasBusyMods = true;
                }
                else if (!ready.IsInstalled)
                {
                    this.Items.Add(new NotReadyItemViewModel(ready, NotReadyReason.NotInstalled));
                    this.HasNotInstalledMods = true;
                }
                else if (ready.IsInstalled && ready.IsCorrupted())
                {
                    this.Items.Add(new NotReadyItemViewModel(ready, NotReadyReason.Corrupted));
                    this.HasCorruptedMods = true;
                }
            }

            // This should not be needed for the base game, as we cancel anyway if these entries are no longer ready.
            // However, this can happen to addons, so we need to at least include them in the list, as other addons may depend on it.
            if (_modsInitiallyNotReady != null)
            {
                // Mods that were listed on the first pass stay in the list with reason None once
                // resolved, so the user still sees them; this list is null during the first pass.
                foreach (var extensionInfo in this._modsInitiallyNotReady)
                {
                    // Compares by reference, so a different ExtensionInfo object for the same mod
                    // would be added twice.
                    if (this.Items.All(t => t.Extension != extensionInfo))
                    {
                        this.Items.Add(new NotReadyItemViewModel(extensionInfo, NotReadyReason.None));
                    }
                }
            }

            // Also true when Items is empty, so a call with no problem mods closes the dialog at
            // once with Autoresolved.
            if (this.Items.All(t => t.NotReadyReason == NotReadyReason.None))
            {
                this.NotReadyItemActionResult = NotReadyItemActionResult.Autoresolved;
                this.DoRequestClose();
            }
        }

        /// <summary>
        /// Precondition: mods must not be null. Must be called once before the change handler can
        /// do anything.
        /// </summary>
        public void Setup(IEnumerable<ExtensionInfo> mods)
        {
            this._mods = mods.ToList();
            // Runs before _modsInitiallyNotReady is set, so the snapshot taken below holds only the
            // mods that had a reason on this first pass.
            this.Setup();
            this._modsInitiallyNotReady =
                this.Items.Select(t => t.Extension).ToList();
        }
    }

}
