/*
 * Groups the outcome of adding local mods into bound collections: mods added, mods already
 * present, corrupted mods, and the folders involved.
 */
using System.Collections.ObjectModel;

namespace Launcher.ViewModels
{
	public class LocalModAddResultViewModel
	{
		public ObservableCollection<LocalModAddResultItemViewModel> Added { get; private set; }
		public ObservableCollection<LocalModAddResultItemViewModel> AlreadyPresent { get; private set; }
		public ObservableCollection<LocalModAddResultItemViewModel> Corrupted { get; private set; }
		public ObservableCollection<string> Folders { get; private set; }

		/// <summary>
		/// Every collection is created here and its property has a private setter, so bound views
		/// can rely on the same non-null instances for this object's whole life.
		/// </summary>
		public LocalModAddResultViewModel()
		{
			Added = new ObservableCollection<LocalModAddResultItemViewModel>();
			AlreadyPresent = new ObservableCollection<LocalModAddResultItemViewModel>();
			Corrupted = new ObservableCollection<LocalModAddResultItemViewModel>();
			Folders = new ObservableCollection<string>();
		}
	}
}
