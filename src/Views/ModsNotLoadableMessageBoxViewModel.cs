/*
 * Backs a dialog that lists mods which cannot be loaded yet and records which of three choices the
 * user made. Setup fills Items. Each command stores its choice in NotReadyItemActionResult before
 * raising RequestClose, so a listener handling the close can read the result.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Launcher.Extensions.Models;
using SharedResources;
using SharedResources.Mvvm;
using Utils;

namespace Launcher.Views
{
	public class ModsNotLoadableMessageBoxViewModel : ViewModel, IRequestCloseViewModel
	{
		private readonly NotifyingProperty<bool> HasCorruptedProperty = N.Create<bool>("HasCorrupted", false);
		private readonly NotifyingProperty<bool> HasNotInstalledProperty = N.Create<bool>("HasNotInstalled", false);
		private readonly NotifyingProperty<bool> HasWorkingProperty = N.Create<bool>("HasWorking", false);
		/// <summary>
		/// Starts as None, so a dialog closed without running any command reports None.
		/// </summary>
		private readonly NotifyingProperty<NotReadyForLoadActionResult> NotReadyItemActionResultProperty = N.Create(() => default(ModsNotLoadableMessageBoxViewModel).NotReadyItemActionResult, NotReadyForLoadActionResult.None);

		public ObservableCollection<NotReadyItemViewModel> Items { get; private set; }

		public ICommand LoadAllAvailable { get; private set; }
		public ICommand UnloadAll { get; private set; }
		public ICommand Cancel { get; private set; }
		public NotReadyForLoadActionResult NotReadyItemActionResult
		{
			get { return GetValue(NotReadyItemActionResultProperty); }
			set { SetValue(NotReadyItemActionResultProperty, value, true); }
		}

		public ModsNotLoadableMessageBoxViewModel()
		{
			Items = new ObservableCollection<NotReadyItemViewModel>();
			LoadAllAvailable = new RelayCommand(() =>
			{
				NotReadyItemActionResult = NotReadyForLoadActionResult.LoadAvailable;
				DoRequestClose();
			});
			UnloadAll = new RelayCommand(() =>
			{
				NotReadyItemActionResult = NotReadyForLoadActionResult.UnloadAll;
				DoRequestClose();
			});
			Cancel = new RelayCommand(() =>
			{
				NotReadyItemActionResult = NotReadyForLoadActionResult.Cancel;
				DoRequestClose();
			});
		}

		public event EventHandler RequestClose;

		private void DoRequestClose()
		{
			RequestClose.Raise(this);
		}

		/// <summary>
		/// Clears Items first, so calling Setup again replaces the list. Reasons are checked in the
		/// order busy, not installed, corrupted. A busy mod that is also not installed shows as
		/// BeingProcessed, and an installed, intact, idle mod is left out.
		/// </summary>
		public void Setup(IEnumerable<ExtensionInfo> mods)
		{
			Items.Clear();
			foreach (var mod in mods)
			{
				if (mod.IsBusy)
				{
					Items.Add(new NotReadyItemViewModel(mod, NotReadyReason.BeingProcessed));
				}
				else if (!mod.IsInstalled)
				{
					Items.Add(new NotReadyItemViewModel(mod, NotReadyReason.NotInstalled));
				}
				else if (mod.IsInstalled && mod.IsCorrupted())
				{
					Items.Add(new NotReadyItemViewModel(mod, NotReadyReason.Corrupted));
				}
			}
		}
	}
}
