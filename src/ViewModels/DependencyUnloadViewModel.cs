using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Launcher.Extensions;
using Launcher.Extensions.Models;
using SharedResources;
using SharedResources.Mvvm;
using Utils;

namespace Launcher.ViewModels
{
    /// <summary>
    /// View model for asking a user how to unload an extension with other extensions depending on it
    /// </summary>
    public class DependencyUnloadViewModel : ViewModel, IRequestCloseViewModel
    {
        /// <summary>
        /// Kept only so the constructor arguments stay referenced; the commands record a resolution
        /// and never unload anything themselves.
        /// </summary>
        private readonly IEnumerable<ExtensionInfo> _unloadRootExtensions;
        private readonly IEnumerable<ExtensionInfo> _affectedDependencies;

        public event EventHandler RequestClose;

        /// <summary>
        /// Initializes a new instance of the <see cref="DependencyUnloadViewModel"/> class.
        /// </summary>
        /// <param name="unloadRootExtensions">The extensions that should be unloaded</param>
        /// <param name="affectedDependencies">The extensions that are affected by this unload by being source or target of a dependency</param>
        public DependencyUnloadViewModel(IEnumerable<ExtensionInfo> unloadRootExtensions,
            IEnumerable<ExtensionInfo> affectedDependencies)
        {

            _unloadRootExtensions = unloadRootExtensions;
            _affectedDependencies = affectedDependencies;
            // "Items" names the view a bound content control should show first.
            ViewName = "Items";

            // Each affected extension gets its own item view model, so the user can enable or
            // disable it before choosing UnloadSelected; the list is built once here and later
            // changes to the source sequence are not reflected.
            AffectedDependencies = new ObservableCollection<DependencyUnloadAffectedDependencyItemViewModel>(
                _affectedDependencies.Select(a => new DependencyUnloadAffectedDependencyItemViewModel(a)));

            // Every command sets Resolution before raising RequestClose, so whoever handles the
            // close reads the user's choice; closing the window another way leaves Resolution at
            // its default value.
            UnloadAll = new RelayCommand(() =>
            {
                Resolution = DependencyChangeByUnloadResolution.UnloadAll;
                FireRequestClose();
            }, null);

            UnloadSelected = new RelayCommand(() =>
            {
                Resolution = DependencyChangeByUnloadResolution.UnloadSelected;
                FireRequestClose();
            }, null);

            UnloadSourceExtensionsOnly = new RelayCommand(() =>
            {
                Resolution = DependencyChangeByUnloadResolution.Unload;
                FireRequestClose();
            }, null);

            Cancel = new RelayCommand(() =>
            {
                Resolution = DependencyChangeByUnloadResolution.Cancel;
                FireRequestClose();
            }, null);
        }

        /// <summary>
        /// Raise is an extension helper that receives the event field directly, so a call with no
        /// subscribers goes through that helper rather than invoking the delegate here.
        /// </summary>
        private void FireRequestClose()
        {
            RequestClose.Raise(this, EventArgs.Empty);
        }

        /// <summary>
        /// Unloads the enabled <see cref="DependencyUnloadAffectedDependencyItemViewModel"/> and all <see cref="_unloadRootExtensions"/>
        /// </summary>
        public ICommand UnloadAll { get; private set; }
        /// <summary>
        /// Unloads the enabled <see cref="DependencyUnloadAffectedDependencyItemViewModel"/>
        /// </summary>
        public ICommand UnloadSelected { get; private set; }
        /// <summary>
        /// Unloads only all <see cref="_unloadRootExtensions"/> and ignores <see cref="DependencyUnloadAffectedDependencyItemViewModel"/>
        /// </summary>
        public ICommand UnloadSourceExtensionsOnly { get; private set; }
        /// <summary>
        /// Does not unload any extensions
        /// </summary>
        public ICommand Cancel { get; private set; }

        /// <summary>
        /// Gets or sets the name of the current view; only to be used if a content control using view models is bound to this
        /// </summary>
        public String ViewName { get; set; }

        /// <summary>
        /// Gets or sets the user's chosen resolution for the dependency conflict
        /// </summary>
        public DependencyChangeByUnloadResolution Resolution { get; set; }

        /// <summary>
        /// Gets a collection of <see cref="DependencyUnloadAffectedDependencyItemViewModel"/> that represents
        /// the extensions that depend on <see cref="_unloadRootExtensions"/> and/or are a dependency of an extension
        /// that depends on <see cref="_unloadRootExtensions"/>
        /// </summary>
        public ObservableCollection<DependencyUnloadAffectedDependencyItemViewModel> AffectedDependencies
        { get; private set; }
    }
}
