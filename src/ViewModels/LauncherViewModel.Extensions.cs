/*
 * Sets up the extension subsystem at launcher startup. It creates the extension manager, registers
 * the local and Steam storages, wires up the dependency and load managers and the management view
 * model, then runs the manager's Init on the thread pool. After that, presets are loaded and
 * preset sharing is enabled. Any pending mod folder transfer is carried out before the manager
 * runs. Event handlers are attached last. TransferModFolderIfRequestedAsync reads the saved
 * transfer request, checks free space, moves mods behind a modal progress window and saves the
 * outcome.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Launcher.Extensions;
using Launcher.Extensions.ViewModels;
using SharedResources;
using SharedResources.Mvvm;
using Utils.Fun;
using Utils.Threading.Tasks;

namespace Launcher.ViewModels
{
	internal partial class LauncherViewModel : ViewModel, ILauncherViewModel, IRequestCloseViewModel, IDialogService, IGameLauncher
	{
		async Task HandleExtensionsInitialize(ISteamExtensionStorage ses, SteamExtensionStorageSettings sesSettings)
		{
			ExtensionManager = new Extensions.ExtensionManager(_knownPathsService.AppDataFolderPath, _pboRegistry, _bisignRegistry, _loadManager);
			// Both storages are registered under fixed ids before Init, so Init and Run see the
			// local and Steam sources.
			ExtensionManager.RegisterStorage(new StorageId("Local"), LocalExtensionStorage);
			ExtensionManager.RegisterStorage(new StorageId("Steam"), ses);

			_dependencyManager.Initialize(ExtensionManager, _loadManager);
			// The lambda reads the ExtensionManager property and copies ObservableExtensions on
			// every call, so the load manager always gets the current list rather than a startup
			// snapshot.
			_loadManager.Initialize(() => ExtensionManager.ObservableExtensions.ToArray());

			ExtensionManagementViewModel = new ExtensionManagementViewModel(
				ExtensionManager
				, _steamFacade
				, this
				, _uiContext
				, _appSettings
				, LocalExtensionStorage
				, this
				, _loadManager
				, _dependencyManager
				, _parameters
			);

			_gameParameterProcessor = new GameParameterProcessor(ExtensionManagementViewModel);

			// Init runs on the thread pool, so the calling context stays free until it finishes.
			await Task.Run(() =>
			{
				ExtensionManager.Init();
			});

			if (ExtensionManager != null)
			{
				//. heavy presets initialization
				PresetsViewModel = new PresetsViewModel(_knownPathsService.AppDataFolderPath, _loadManager);
				await PresetsViewModel.InitializeAsync();

			}

			//. enable preset sharing
			PresetsViewModel.EnablePresetSharing(ExtensionManager, _steamFacade);

			Logger.Info("Preset initialized");

			#region TransferModFolder task

			// The failure is logged and rethrown, which ends initialization here: Run is never
			// reached and no handlers are attached.
			try
			{
				await TransferModFolderIfRequestedAsync(sesSettings);
			}
			catch (Exception exc)
			{
				Logger.Warn(exc);
				throw;
			}

			#endregion

			#region RunProcessLine task

			try
			{
				await ExtensionManager.Run();
				// Null file system objects are filtered out before FullName is read, so only Steam
				// extensions present on disk hand their full paths to the local storage.
				LocalExtensionStorage.UpdateExcludedFiles(ses.Extensions.Where(t => t.FileSystemObject != null).Select(t => t.FileSystemObject.FullName).ToArray());
			}
			catch (Exception exc)
			{
				Logger.Warn(exc);
				throw;
			}

			#endregion

			// Raised on the load manager's worker thread, which reads the resolution as soon as the
			// handlers return: the dialog runs on the UI context and the worker waits until it closes.
			_dependencyManager.DependencyChangeByUnload += (sender, args) => _uiContext.Invoke(() => OnAffectedDependencies(args)).Wait();

			// This is subscribed after Init and Run, so installs raised during those steps do not
			// reach this handler.
			ExtensionManager.ModInstalled += ExtensionManagerOnModInstalled;
		}

		/// <summary>
		/// Checks free space at the target, moves eligible mods and reports the outcome; the
		/// helper data is saved in every branch, the settings where the folder changes.
		/// </summary>
		async Task TransferModFolderIfRequestedAsync(SteamExtensionStorageSettings sesSettings)
		{
			var helper = new DirectoryTransferHelper(_knownPathsService.AppDataFolderPath);
			helper.LoadData();
			// Without a request the method returns before SaveData, so the stored helper data is
			// left untouched.
			if (!helper.IsTransferRequested)
				return;

			var oldFolder = sesSettings.ModFolder;
			var newFolder = helper.NewFolder;

			var checkResult = helper.CheckSpace(_ses.Extensions, newFolder);

			switch (checkResult)
			{
				// Both results take the same transfer path, and the list of mods to move is
				// filtered by CanBeTransfered.
				case DirectoryTransferHelper.NothingToTransferCheckResult _:
				case DirectoryTransferHelper.OkCheckResult _:
					{
						//. start transfer
						DirectoryTransferHelper.TransferResult r = null;

						// The transfer task is handed to the window, and r is read only after
						// ShowDialog returns. An exception inside the task is shown and leaves r
						// null, so the else branch below also runs.
						var w = new Launcher.Views.SimpleWorkingWindow(Task.Run(async () =>
						{
							try
							{
								var toTransfer = _ses.Extensions.Where(CanBeTransfered).ToList();
								r = await helper.TransferStorageFolder(toTransfer, oldFolder);
							}
							catch (Exception exc)
							{
								System.Windows.MessageBox.Show(Strings.DirectoryTransfer_UnexpectedFatalError + "\n\n" + exc, "");
							}
						}))
						{
							MainLabel = Strings.DirectoryTransfer_TransferingLabel
							, Owner = _appLocator.Current.MainWindow
						};
						w.ShowDialog();

						// The folder and settings change only on success. Mods whose Act is false
						// are listed one per line, each prefixed with "- ".
						if (r != null && r.Success)
						{
							sesSettings.ModFolder = newFolder;
							new SteamExtensionStorageSettingsSource(_knownPathsService).Save(sesSettings);

							var cannotMove = r.Results.Where(t => t.Value.Act == false).ToList();

							if (cannotMove.Any())
							{
								ModernMessageBox.Show(MessageBoxTemplates.DirectoryTransferCannotMoveMods,
													  string.Join(Environment.NewLine, cannotMove.Select(t => "- " + t.Key.DisplayName)));
							}
						}
						else
						{
							System.Windows.MessageBox.Show(Strings.DirectoryTransfer_UnexpectedFatalError, "");
						}

						helper.SaveData();

						break;
					}

				// Any other result cancels the transfer and shows a message. Sizes in bytes are
				// divided by 1024 twice to give MiB, for example 3221225472 bytes becomes 3072.
				default:
					Switch.Create(checkResult).Case((DirectoryTransferHelper.NotEnoughSpaceCheckResult rt) =>
					{
						helper.CancelTransfer();

						ModernMessageBox.Show(MessageBoxTemplates.DirectoryTransferHelperNotEnoughSpaceCheckResult
											  , newFolder
											  , rt.Drive.RootDirectory
											  , rt.Drive.VolumeLabel
											  , rt.CopyTransfer / 1024f / 1024f
											  , rt.Drive.AvailableFreeSpace / 1024f / 1024f);
					}, true)
						.Case((DirectoryTransferHelper.UnaccessibleCheckResult rt) =>
						{
							helper.CancelTransfer();

							ModernMessageBox.Show(MessageBoxTemplates.DirectoryTransferHelperUnaccessibleCheckResult
												  , newFolder);
						}, true);
					// SaveData runs after the cancellation, so the cancelled state is stored.
					helper.SaveData();
					break;
			}
		}
	}
}
