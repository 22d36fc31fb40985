/*
 * Backs one row in a server's mod list. Its flags are kept in notifying properties. Loaded and
 * subscribed each combine a plain flag with a "super" flag, and the getter reports true if either
 * is set. Setting a super flag raises change notification under the combined property's name, so
 * bindings on IsLoaded or IsSubscribed refresh. Clearing a combined property clears both flags.
 * The row also holds the mod's identity, display data, and the actions it can offer.
 */
using System.Collections.ObjectModel;
using Launcher.Extensions;
using Launcher.Extensions.Models;
using Launcher.ViewModels.Servers.Actions;
using SharedResources.Mvvm;
using N = SharedResources.N;

namespace Launcher.ViewModels.Servers
{
	public class ServerModsListItemViewModel : ViewModel
	{
		private readonly SharedResources.NotifyingProperty<bool> IsLoadedProperty = N.Create("IsLoaded", false);
		private readonly SharedResources.NotifyingProperty<bool> IsSubscribedProperty = N.Create("IsSubscribed", false);
		private readonly SharedResources.NotifyingProperty<bool> IsSuperLoadedProperty = N.Create("IsSuperLoaded", false);
		private readonly SharedResources.NotifyingProperty<bool> IsSuperSubscribedProperty = N.Create("IsSuperSubscribed", false);
		/// <summary>
		/// The row state starts as Ok until something assigns another value.
		/// </summary>
		private readonly SharedResources.NotifyingProperty<ServerModItemViewModelState> StateProperty = N.Create("State", ServerModItemViewModelState.Ok);
		private readonly SharedResources.NotifyingProperty<bool> WasMissingProperty = N.Create("WasMissing", false);
	    private readonly ModViewModel _mvm;
		private bool _isSubscribable;
		private bool _isSteam;

		public ServerModsListItemViewModel()
		{
			// Created once here; the setter is private, so only this class could replace the
			// collection.
			AvailableActions = new ObservableCollection<IServerModAction>();
		}

		public IAddonIdentifier Identifier { get; set; }

		public string AuthorName { get; set; }

		public string Url { get; set; }

		public ulong Size { get; set; }
		public ExtensionInfo Extension { get; set; }

		public bool IsReady { get; set; }

		public string DisplayName { get; set; }

		public bool IsSubscribed
		{
			// For example, with the plain flag false and IsSuperSubscribed true, this returns
			// true.
			get { return GetValue(IsSubscribedProperty) || IsSuperSubscribed; }
			set
			{
				// Clearing the plain flag also clears the super flag; otherwise the getter would
				// still report true through IsSuperSubscribed. The clear only happens when the
				// super flag is set.
				SetValue(IsSubscribedProperty, value, false);
				if (!value && IsSuperSubscribed)
				{
					IsSuperSubscribed = false;
				}
			}
		}

		public bool IsSubscribable
		{
			get { return _isSubscribable; }
			set { SetValue(ref _isSubscribable, value, "IsSubscribable"); }
		}

		public bool IsSuperSubscribed
		{
			get { return GetValue(IsSuperSubscribedProperty); }
			set
			{
				SetValue(IsSuperSubscribedProperty, value, false);
				// Raised under the combined name because the IsSubscribed getter depends on this
				// flag.
				NotifyPropertyChanged(IsSubscribedProperty.Name);
			}
		}

		public bool IsSuperLoaded
		{
			get { return GetValue(IsSuperLoadedProperty); }
			set
			{
				SetValue(IsSuperLoadedProperty, value, false);
				// Notifies IsLoaded as well, since its getter reads IsSuperLoaded.
				NotifyPropertyChanged(IsLoadedProperty.Name);
			}
		}

		public bool IsLoaded
		{
			// True when either the plain flag or IsSuperLoaded is set.
			get { return GetValue(IsLoadedProperty) || IsSuperLoaded; }
			set
			{
				// Setting false also clears IsSuperLoaded, so the combined getter can
				// drop to false.
				SetValue(IsLoadedProperty, value, false);
				if (!value && IsSuperLoaded)
				{
					IsSuperLoaded = false;
				}
			}
		}

		public bool WasMissing
		{
			get { return GetValue(WasMissingProperty); }
			set { SetValue(WasMissingProperty, value, false); }
		}

		public bool IsSteam
		{
			get { return _isSteam; }
			set { SetValue(ref _isSteam, value, "IsSteam"); }
		}

		public ServerModItemViewModelState State
		{
			get { return GetValue(StateProperty); }
			set { SetValue(StateProperty, value, false); }
		}

		public IServerModAction CurrentAction { get; set; }
		public ObservableCollection<IServerModAction> AvailableActions { get; private set; }
	}
}
