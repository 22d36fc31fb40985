/*
 * Stands in for the units view when there is nothing to load. Both collections stay empty, both
 * commands take a string and do nothing, and Initialize, Setup, Shutdown and InitializationFailed
 * return without effect. Neither event is raised, GetUnitForServer gives null for any endpoint,
 * ViewStatus always reads None, and HasOneOrMoreUnits stays false because nothing sets it.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Net;
using System.Windows.Input;
using Launcher.Steam;
using SharedResources;

namespace Launcher.ViewModels.Units
{
	public class DummyUnitsViewModel: IUnitsViewModel
	{
		public event PropertyChangedEventHandler PropertyChanged;
		public event EventHandler InitializationCompleted;

		public DummyUnitsViewModel()
		{
			this.Units = new ObservableCollection<UnitViewModel>();
			this.Servers = new ObservableCollection<IPEndPoint>();

			this.FindUnitCommand = new RelayCommand<string>(p => { });
			this.ToggleSelectedCommand = new RelayCommand<string>(p => { });
		}

		/// <summary>
		/// Unit1 to Unit3 and SelectedUnitId are plain settable values with no change notification,
		/// since PropertyChanged is never raised.
		/// </summary>
		public UnitViewModel Unit1
		{
			get;
			set;
		}

		public UnitViewModel Unit2
		{
			get;
			set;
		}

		public UnitViewModel Unit3
		{
			get;
			set;
		}

		public ICommand ToggleSelectedCommand
		{
			get; 
			private set;
		}

		public ICommand FindUnitCommand
		{
			get;
			private set;
		}

		public ObservableCollection<UnitViewModel> Units
		{
			get; 
			private set;
		}

		public ObservableCollection<IPEndPoint> Servers
		{
			get;
			private set;
		}

		public string SelectedUnitId
		{
			get;
			set;
		}

		public bool HasOneOrMoreUnits
		{
			get; 
			private set;
		}

        public bool IsUnitPreselected
        {
            get; set;
        }

		public void Initialize()
		{
			
		}

		public UnitViewModel GetUnitForServer(IPEndPoint connectionEndPoint)
		{
			return null;
		}

		public void Setup(ILauncherSteamFacade steamFacade)
		{
			
		}

		public void Shutdown()
		{
			
		}

		public void InitializationFailed()
		{
			
		}

		public UnitsViewStatus ViewStatus
		{
			get
			{
				return UnitsViewStatus.None;
			}
		}
	}
}
