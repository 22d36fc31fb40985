using System.ComponentModel;
using System.Threading.Tasks;
using Launcher.Extensions;
using Launcher.Extensions.ViewModels;
using Launcher.Steam;
using SharedResources.Mvvm;

namespace Launcher.ViewModels
{
    /// <summary>
    /// The mod presets: the saved sets of loaded mods, which one is active, and sharing them.
    /// </summary>
    internal interface IPresetsViewModel
    {
        /// <summary>
        /// Presets sorted by name.
        /// </summary>
        ICollectionView PresetsSorted { get; }

        /// <summary>
        /// Loads exactly the mods of the preset given as parameter and makes it the active one.
        /// </summary>
        IUpdateableCommand ActivatePresetCommand { get; }

        /// <summary>
        /// As <see cref="ActivatePresetCommand"/>, for callers that must wait until the preset's
        /// mods are loaded.
        /// </summary>
        Task ActivatePresetAsync(PresetViewModel preset);

        /// <summary>
        /// Reads the presets from disk and restores the mods loaded at the last exit.
        /// </summary>
        Task InitializeAsync();

        /// <summary>
        /// Turns on export and import of presets; until then both do nothing.
        /// </summary>
        void EnablePresetSharing(IExtensionManager extensionManager, ILauncherSteamFacade launcherSteamFacade);

        /// <summary>
        /// Makes a preset of a shared mod list, subscribing to the missing Workshop mods.
        /// </summary>
        Task ImportPresetAsync(PresetTransferInfo presetFileData);
    }
}
