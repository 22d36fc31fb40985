using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Launcher.ViewModels.Units;

namespace Launcher.ViewModels
{
    /// <summary>
    /// The game parameters page: the launch switches, kept in the application settings.
    /// </summary>
    public interface IParametersViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Raised when the stored platform setting changes.
        /// </summary>
        event EventHandler PreferredPlatformChanged;

        /// <summary>
        /// The platform the game runs on: the stored one, but always 32-bit on a 32-bit OS.
        /// </summary>
        GamePlatform CurrentGamePlatform { get; }

        bool IsBattlEyeEnabled { get; set; }

        bool IsFilePatchingEnabled { get; set; }

        bool IsHeadlessClientEnabled { get; set; }

        /// <summary>
        /// Builds the parameters for the game in <paramref name="arma3Folder"/>; profile names
        /// come from <paramref name="profiles"/>.
        /// </summary>
        void Initialize(string arma3Folder, ObservableCollection<string> profiles);

        /// <summary>
        /// Binds the unit parameter to the player's units.
        /// </summary>
        void UpdateUnits(IUnitsViewModel unitsViewModel);

        /// <summary>
        /// Saves the favourite parameters.
        /// </summary>
        void Shutdown();
    }
}
