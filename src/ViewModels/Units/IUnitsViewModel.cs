using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Net;
using Launcher.Steam;

namespace Launcher.ViewModels.Units
{
    /// <summary>
    /// The player's units and the one preselected for the game.
    /// </summary>
    public interface IUnitsViewModel : INotifyPropertyChanged
    {
        event EventHandler InitializationCompleted;

        UnitsViewStatus ViewStatus { get; }

        ObservableCollection<UnitViewModel> Units { get; }

        ObservableCollection<IPEndPoint> Servers { get; }

        string SelectedUnitId { get; set; }

        bool IsUnitPreselected { get; set; }

        bool HasOneOrMoreUnits { get; }

        /// <summary>
        /// Must be called before Initialize.
        /// </summary>
        void Setup(ILauncherSteamFacade steamFacade);

        void Initialize();

        void InitializationFailed();

        UnitViewModel GetUnitForServer(IPEndPoint connectionEndPoint);

        void Shutdown();
    }
}
