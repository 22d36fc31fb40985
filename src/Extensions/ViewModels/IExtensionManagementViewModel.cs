/*
 * Contract for the view model that manages extensions. Settable flags say whether all, none or
 * some mods are loaded and whether any loaded or available mods exist. Methods give a view model's
 * load position, its loaded state and the loaded mods. Commands cover clearing the filter, adding
 * local or Workshop mods, loading or unloading all, toggling all, and exporting or importing the
 * mod list.
 */
using Launcher.Extensions;
using System.Windows.Input;

namespace Launcher.Extensions.ViewModels
{
    using Launcher.Extensions.ViewModels;
    using System.Collections.Generic;
    using System.ComponentModel;

    internal interface IExtensionManagementViewModel : INotifyPropertyChanged
    {
        bool IsAllLoaded { get; set; }

        bool IsNoneLoaded { get; set; }

        bool IsSomeLoaded { get; set; }

        int LoadedExtensionsIndexOf(ExtensionViewModel evm);

        bool IsLoaded(ExtensionViewModel evm);

        IList<LoadedModItem> GetLoadedMods();

        ICommand ClearFilterCommand { get; }

        ICommand AddLocalMod { get; }

        ICommand LoadAllModsCommand { get; }

        ICommand UnloadAllModsCommand { get; }

        ICommand ExportListOfModsToFile { get; }

        ICommand ImportListOfModsFromFile { get; }

        ICommand ToggleAllCommand { get; }

        ICommand AddSteamWorkshopMod { get; }

        bool HasLoadedMods { get; set; }

        bool HasAvailableMods { get; set; }
    }
}
