/*
 * Backs the launcher's options screen: it keeps a live list of watched local mod folders, lets the
 * user move the Steam mods folder, and exposes the statistics-sending switch. The watched-folder
 * list mirrors the local extension storage through its Watchers change event, and every add or
 * remove goes to that storage rather than to the list. A folder move goes through SwitchFolder,
 * which checks the target and records a pending transfer. UpdateModStoragePathProperties then
 * re-reads the pending target and the current folder so the bindings show whether a move is still
 * outstanding. Displayed is meant to be called each time the screen is shown, to refresh these
 * values.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using Launcher.Properties;
using Launcher.Extensions;
using Launcher.Statistics;
using log4net;
using SharedResources;
using SharedResources.Mvvm;
using SharedResources.Win32.FileDialogs;
using Utils;

namespace Launcher.ViewModels
{
	internal class OptionsViewModel : ViewModel
	{
		/// <summary>
		/// Static logger, used only to record exceptions thrown while adding watched folders.
		/// </summary>
		private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();

		private readonly ILocalExtensionStorage _localExtensionStorage;
		private readonly ISteamExtensionStorage _steamExtensionStorage;
		private readonly IKnownPathsService _knownPathsService;
		private readonly IGameLocator _gameLocator;
		private readonly SteamExtensionStorageSettings _sesSettings;
		private readonly IStatisticsFacade _statisticsFacade;

		public ICommand AddWatcher { get; private set; }
		public ICommand RemoveWatcher { get; private set; }
		public ICommand RemoveWatcherWithParam { get; private set; }

		/// <summary>
		/// Private copy of the storage's watcher paths, replaced wholesale on each change; bindings
		/// read it through WatcherPathsView.
		/// </summary>
		private ObservableCollection<string> WatchedPaths { get; set; }
		public ListCollectionView WatcherPathsView { get; private set; }

		public ICommand MoveSteamModsFolder { get; private set; }

		public ICommand RestoreDefaultSteamModsFolder { get; private set; }

		public ICommand FindSteamModsFolder { get; private set; }

		public ICommand FindFutureSteamModsFolder { get; private set; }

		public ICommand AddWatcherForArma3Folder { get; private set; }

		/// <summary>
		/// The folder a move has been requested to, as read back from the saved transfer data; it
		/// is null or blank when no move is pending.
		/// </summary>
		private readonly NotifyingProperty<string> SteamModsParentFolderProperty = N.Create<string>("SteamModsParentFolder", null);

		public string SteamModsParentFolder
		{
			get { return GetValue(SteamModsParentFolderProperty); }
			set { SetValue(SteamModsParentFolderProperty, value); }
		}

		/// <summary>
		/// The folder mods live in right now, taken from the Steam extension storage settings.
		/// </summary>
		private readonly NotifyingProperty<string> CurrentSteamModsParentFolderProperty = N.Create<string>("CurrentSteamModsParentFolder", null);

		public string CurrentSteamModsParentFolder
		{
			get { return GetValue(CurrentSteamModsParentFolderProperty); }
			set { SetValue(CurrentSteamModsParentFolderProperty, value); }
		}

		private readonly NotifyingProperty<bool> SteamModsFolderChangeRequestedProperty = N.Create<bool>("SteamModsFolderChangeRequested", false);

		public bool SteamModsFolderChangeRequested
		{
			get { return GetValue(SteamModsFolderChangeRequestedProperty); }
			set { SetValue(SteamModsFolderChangeRequestedProperty, value); }
		}

		private readonly NotifyingProperty<bool> IsStatisticsInitializedProperty = N.Create<bool>("IsStatisticsInitialized", false);

		/// <summary>
		/// Not backed by a NotifyingProperty: the value always comes from the statistics facade, so
		/// callers must raise the change notification themselves after it changes.
		/// </summary>
		public bool IsStatisticsEnabled
		{
			// When the facade is missing or not initialized, this reads false; writes in that
			// state are dropped.
			get { return _statisticsFacade != null && _statisticsFacade.IsInitialized && _statisticsFacade.IsSendingEnabled; }
			set
			{
				// Changing the setting only if we've got an initialized IStatisticsFacade
				if (_statisticsFacade != null && _statisticsFacade.IsInitialized)
				{
					_statisticsFacade.IsSendingEnabled = value;
				}
			}
		}

		public bool IsStatisticsInitialized
		{
			get { return GetValue(IsStatisticsInitializedProperty); }
			set { SetValue(IsStatisticsInitializedProperty, value); }
		}

		public OptionsViewModel(
			ILocalExtensionStorage localExtensionStorage,
			ISteamExtensionStorage steamExtensionStorage,
			IKnownPathsService knownPathsService,
			IGameLocator gameLocator,
			SteamExtensionStorageSettings sesSettings,
			IStatisticsFacade statisticsFacade
			)
		{
			_localExtensionStorage = localExtensionStorage;
			_steamExtensionStorage = steamExtensionStorage;
			_knownPathsService = knownPathsService;
			_gameLocator = gameLocator;
			_sesSettings = sesSettings;
			_statisticsFacade = statisticsFacade;

			WatchedPaths = new ObservableCollection<string>();
			if (_localExtensionStorage != null)
			{
				localExtensionStorage.Watchers.CollectionChanged += WatchersOnCollectionChanged;
				// Only when local storage is present is the list filled and kept in sync;
				// otherwise it stays empty, and the watcher commands report they cannot run.
				WatchedPaths.SetRange(_localExtensionStorage.ListWatcherPaths().Select((DirectoryInfo t) => t.FullName));
			}

			WatcherPathsView = new ListCollectionView(WatchedPaths);
			WatcherPathsView.Refresh();

			MoveSteamModsFolder = new RelayCommand(
				() =>
				{
					var folderDialog = new OpenFolderDialog
					{
						ForceOldDialog = Settings.Default.UseOldFolderSelectionDialog
					};
					// ReSharper disable once AssignNullToNotNullAttribute
					if (folderDialog.ShowDialog(Application.Current.MainWindow))
					{
						// After the switch, the properties are reloaded from the saved data. This
						// also overwrites the tentative SteamModsParentFolder that SwitchFolder
						// sets before any check that may fail.
						SwitchFolder(knownPathsService, folderDialog.SelectedFolder);
						UpdateModStoragePathProperties();
					}
				});

			RestoreDefaultSteamModsFolder = new RelayCommand(
				() =>
				{
					// The game folder serves as the default mods location, so restoring is just a
					// switch to that folder.
					string defaultFolder = _gameLocator.GetGameExecutablePath().GameFolder;
					SwitchFolder(knownPathsService, defaultFolder);
					UpdateModStoragePathProperties();
				});

			FindSteamModsFolder = new RelayCommand(
				() =>
				{
					Utils.WindowsExplorerHelper.OpenFolder(CurrentSteamModsParentFolder);
				});

			FindFutureSteamModsFolder = new RelayCommand(
				() =>
				{
					Utils.WindowsExplorerHelper.OpenFolder(SteamModsParentFolder);
				});

			AddWatcher = new RelayCommand(
				() =>
				{
					var folderDialog = new OpenFolderDialog(Guid.Parse("A530453D-6A72-471B-0002-106FC9DF1100"))
					{
						ForceOldDialog = Settings.Default.UseOldFolderSelectionDialog,
						MultiSelect = true,
						RestoreDirectory = true,
					};

					// ReSharper disable once AssignNullToNotNullAttribute
					if (folderDialog.ShowDialog(Application.Current.MainWindow))
					{
						// Each selected folder is tried on its own, so a throwing AddWatcher is
						// logged and the rest are still added. Blank or missing paths are skipped
						// without a message.
						foreach (var folder in folderDialog.SelectedFolders)
						{
							try
							{
								if (!string.IsNullOrWhiteSpace(folder) && Directory.Exists(folder))
								{
									_localExtensionStorage.AddWatcher(folder);
								}
							}
							catch (Exception ex)
							{
								Logger.Error(ex);
							}
						}
					}
				}, () => _localExtensionStorage != null);

			AddWatcherForArma3Folder = new RelayCommand(
				() =>
				{
					try
					{
						var gamePath = _gameLocator.GetGameExecutablePath().GameFolder;
						if (String.IsNullOrWhiteSpace(gamePath) || !Directory.Exists(gamePath))
						{
							ModernMessageBox.Show(MessageBoxTemplates.Arma3FolderIsNotKnown);
						}
						else
						{
							_localExtensionStorage.AddWatcher(gamePath);
						}
					}
					catch (Exception e)
					{
						Logger.Error(e);
					}
				});

			RemoveWatcher = new RelayCommand(
				() =>
				{
					// Removes whichever path is selected in the view; nothing happens when no item
					// is selected.
					string path = WatcherPathsView.CurrentItem as string;
					if (path != null)
					{
						_localExtensionStorage.RemoveWatcher(path);
					}
				}, () => _localExtensionStorage != null);

			RemoveWatcherWithParam = new RelayCommand<string>(
				(path) =>
				{
					if (path != null)
					{
						var result = ModernMessageBox.Show(MessageBoxTemplates.RemoveWatchedFolder, path);
						// Only an explicit Yes removes the folder; any other answer leaves it
						// watched.
						if (result == MessageBoxResult.Yes)
						{
							_localExtensionStorage.RemoveWatcher(path);
						}
					}
				}, (path) => _localExtensionStorage != null && !string.IsNullOrWhiteSpace(path));

		}

		public void Displayed()
		{
			UpdateModStoragePathProperties();

			if (_statisticsFacade != null)
			{
				IsStatisticsInitialized = _statisticsFacade.IsInitialized;
				// Reading the getter and assigning the same value back leaves the facade
				// unchanged; the explicit notification below is what refreshes the bound checkbox.
				IsStatisticsEnabled = IsStatisticsInitialized && _statisticsFacade.IsSendingEnabled;
				NotifyPropertyChanged("IsStatisticsEnabled");
			}
		}

		private void UpdateModStoragePathProperties()
		{
			// Pending-move state is read from data saved under the app-data folder, not from
			// memory, so it reflects what SaveData last wrote.
			var dth = new DirectoryTransferHelper(_knownPathsService.AppDataFolderPath);
			dth.LoadData();

			SteamModsParentFolder = dth.NewFolder;
			CurrentSteamModsParentFolder = _sesSettings.ModFolder;

			// A change counts as requested only when both folders are known and differ after
			// normalizing; e.g. pending "D:\Mods" with current "C:\Game" gives true, and a blank
			// pending folder gives false.
			SteamModsFolderChangeRequested =
				!string.IsNullOrWhiteSpace(SteamModsParentFolder)
&& !string.IsNullOrWhiteSpace(CurrentSteamModsParentFolder)
&& SteamModsParentFolder.NormalizePath() != CurrentSteamModsParentFolder.NormalizePath();
		}

		private void SwitchFolder(IKnownPathsService knownPathsService, string newFolderPath)
		{
			// Both comparisons normalize paths, so two spellings that normalize to the same string
			// are treated as the same folder.
			bool isSameAsNewParentFolder = SteamModsParentFolder != null && newFolderPath.NormalizePath() == SteamModsParentFolder.NormalizePath();
			bool isSameAsCurrentParentFolder = CurrentSteamModsParentFolder != null && newFolderPath.NormalizePath() == CurrentSteamModsParentFolder.NormalizePath();

			if (isSameAsCurrentParentFolder && isSameAsNewParentFolder)
			{
				// No need for any actions, just update the UI
				UpdateModStoragePathProperties();
				return;
			}

			// If the target is already the pending folder, a transfer is on record and the checks
			// are skipped; the method only refreshes.
			if (!isSameAsNewParentFolder)
			{
				SteamModsParentFolder = newFolderPath;

				var dth = new DirectoryTransferHelper(knownPathsService.AppDataFolderPath);
				dth.LoadData();

				var checkResult = dth.CheckSpace(_steamExtensionStorage.Extensions, newFolderPath);
				var notEnoughSpaceCheckResult = checkResult as DirectoryTransferHelper.NotEnoughSpaceCheckResult;
				if (notEnoughSpaceCheckResult != null)
				{
					// Sizes are shown in megabytes by dividing twice by 1024; e.g. 2147483648 free
					// bytes appears as 2048.
					ModernMessageBox.Show(MessageBoxTemplates.DirectoryTransferHelperNotEnoughSpaceCheckResult,
						newFolderPath,
						notEnoughSpaceCheckResult.Drive.RootDirectory,
						notEnoughSpaceCheckResult.Drive.VolumeLabel,
						notEnoughSpaceCheckResult.CopyTransfer / 1024f / 1024f,
						notEnoughSpaceCheckResult.Drive.AvailableFreeSpace / 1024f / 1024f);
					return;
				}

				if (checkResult is DirectoryTransferHelper.UnaccessibleCheckResult)
				{
					ModernMessageBox.Show(MessageBoxTemplates.DirectoryTransferHelperUnaccessibleCheckResult, newFolderPath);
					return;
				}

				if (checkResult is DirectoryTransferHelper.CannotMoveToSubfolder)
				{
					ModernMessageBox.Show(MessageBoxTemplates.DirectoryTransferHelperCannotMoveToSubfolder, newFolderPath);
					return;
				}

				var userQuestionResult = ModernMessageBox.Show(MessageBoxTemplates.DirectoryTransferHelperMoveQuestion, newFolderPath);
				// Only No cancels; any other answer goes on to request the transfer.
				if (userQuestionResult == MessageBoxResult.No)
				{
					return;
				}

				// The request is only recorded here. It takes effect only once SaveData succeeds.
				dth.RequestTransfer(_steamExtensionStorage.Extensions, newFolderPath);

				var saveResult = dth.SaveData();
				if (!saveResult)
				{
					ModernMessageBox.Show(MessageBoxTemplates.DirectoryTransferSaveError);
				}
				else
				{
					// Moving back to the current folder saves a request but offers no restart,
					// because mods are already there.
					if (!isSameAsCurrentParentFolder)
					{
						var restartToTransferQuestionResult = ModernMessageBox.Show(MessageBoxTemplates.DirectoryTransferHelperRestartQuestion, newFolderPath);
						if (restartToTransferQuestionResult == MessageBoxResult.Yes)
						{
							ApplicationExtension.RestartWithOriginalCommandLine(Application.Current);
						}
					}
				}
			}
			UpdateModStoragePathProperties();
		}

		private void WatchersOnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			// The list is rebuilt from storage instead of applying the event's individual changes,
			// so it cannot drift from the storage's own list.
			WatchedPaths.SetRange(_localExtensionStorage.ListWatcherPaths().Select(t => t.FullName));
			WatcherPathsView.Refresh();
		}
	}
}
