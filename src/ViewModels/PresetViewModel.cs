/*
 * Represents one named preset in a list owned by a PresetsViewModel, with an edit mode that
 * switches it between display and rename. The proposed name sits in RequestNewName and is checked
 * against the parent's presets, both through IDataErrorInfo and by the rename command's
 * can-execute. Renaming deletes the preset under its old name, saves it under the new one, adds it
 * back to the list and makes it active again if it was. DefaultPresetViewModel starts with the
 * localized unsaved-preset name.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using Launcher.Extensions.Models;
using Launcher.Presets;
using SharedResources;
using SharedResources.Mvvm;
using Strings = Launcher.Strings;

namespace Launcher.ViewModels
{
    internal class PresetViewModel : ViewModel, IDataErrorInfo
    {
        public string RequestNewName
        {
            get { return (string)GetValue(RequestNewNameProperty); }
            set
            {
                // Each change re-evaluates the rename command and asks WPF to requery all
                // commands, so the rename button follows the name's validity as the user types.
                SetValue(RequestNewNameProperty, value, true);

                RenameItemRenameCommand.Update();
                CommandManager.InvalidateRequerySuggested();
            }
        }

        public IUpdateableCommand CancelItemRenameCommand { get; set; }
        public IUpdateableCommand RenameItemRenameCommand { get; set; }

        public EditMode EditMode
        {
            get { return (EditMode) GetValue(EditModeProperty); }
            set
            {
                // Only a change into Edit clears the proposed name, so the rename box opens empty.
                // Setting Edit while already editing keeps the typed text.
                if (EditMode != value)
                {
                    if (value == EditMode.Edit)
                    {
                        RequestNewName = "";
                    }
                }

                SetValue(EditModeProperty, value, true); 
            }
        }

        public PresetsViewModel ParentViewModel
        {
            get { return _parentViewModel; }
        }

        public bool IsModified
        {
            get { return (bool)GetValue(IsModifiedProperty); }
            set { SetValue(IsModifiedProperty, value, true); }
        }

        public string Name
        {
            get { return (string)GetValue(NameProperty); }
            set { SetValue(NameProperty, value, true); }
        }

        public IList<IAddonIdentifier> LoadedAddonPublishedIds
        {
            get { return _loadedAddonPublishedIds; }
        }

        /// <summary>
        /// Only RequestNewName is validated, against the current Name and the parent's presets. Any
        /// other column returns an empty string, which IDataErrorInfo treats as no error.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                if (columnName == RequestNewNameProperty.Name)
                {
                    return PresetNameErrorHandling.GetErrorMessageForPresetNameForRename(Name, RequestNewName, ParentViewModel.Presets);
                }

                return "";
            }
        }

        public string Error { get; private set; }

        /// <summary>
        /// The protected constructor runs first to create the commands; then the parent is stored,
        /// which validation and renaming both read.
        /// </summary>
        public PresetViewModel(PresetsViewModel parentViewModel) : this()
        {
            _parentViewModel = parentViewModel;
        }

        /// <summary>
        /// Field initializers run before any constructor body, so these descriptors exist by the
        /// time the constructors set Name or EditMode.
        /// </summary>
        private readonly NotifyingProperty EditModeProperty = new NotifyingProperty("EditMode", typeof(EditMode), Presets.EditMode.ReadOnly);
        private readonly NotifyingProperty IsModifiedProperty = new NotifyingProperty("IsModified", typeof(bool), false);
        private readonly NotifyingProperty NameProperty = new NotifyingProperty("Name", typeof(string), null);
        private readonly NotifyingProperty RequestNewNameProperty = new NotifyingProperty("RequestNewName", typeof(string), null);
        private readonly IList<IAddonIdentifier> _loadedAddonPublishedIds = new List<IAddonIdentifier>();
        private readonly PresetsViewModel _parentViewModel;

        protected PresetViewModel()
        {
            CancelItemRenameCommand = new RelayCommand<object>(param => CancelEdit());
            // Both lambdas ignore the command parameter and act on this instance.
            RenameItemRenameCommand = new RelayCommand<PresetViewModel>(param => RenamePreset(this), param => CanRenamePreset(this));
        }

        private async void RenamePreset(PresetViewModel presetViewModel)
        {
            // An unchanged name skips the delete-and-save cycle but still hides the rename
            // controls below.
            if (presetViewModel.Name != presetViewModel.RequestNewName)
            {
                // Captured before the deletion can change ActivePreset, so the renamed preset can
                // be made active again afterwards.
                var couldBeActivePreset = ParentViewModel.ActivePreset == presetViewModel;

                // Awaited: for the active preset the deletion first switches to a default preset,
                // and the old name must be gone before the new one is saved and listed.
                await ParentViewModel.DeletePresetCoreAsync(presetViewModel);

                presetViewModel.Name = presetViewModel.RequestNewName;

                ParentViewModel.SavePreset(presetViewModel);

                ParentViewModel.Presets.Add(presetViewModel);

                if (couldBeActivePreset)
                {
                    ParentViewModel.ActivePreset = presetViewModel;
                }
            }

            ParentViewModel.HideActiveControls();
        }

        private bool CanRenamePreset(PresetViewModel presetViewModel)
        {
            // Takes the same three inputs as the error message in the indexer.
            return PresetNameErrorHandling.CheckNameIsValidForRename(presetViewModel.Name, presetViewModel.RequestNewName, ParentViewModel.Presets);
        }

        public void CancelEdit()
        {
            // Leaving Edit keeps RequestNewName as it is; the next entry into Edit is what clears
            // it.
            EditMode = EditMode.ReadOnly;
        }
    }

    internal class DefaultPresetViewModel : PresetViewModel
    {
        public DefaultPresetViewModel(PresetsViewModel parentViewModel) : base(parentViewModel)
        {
            // Runs after the base constructors, so the commands and the parent are already in
            // place.
            Name = Strings.PresetName_UnsavedPreset;
        }
    }
}
