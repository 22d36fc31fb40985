using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Xml.Serialization;

using Launcher.Extensions.Models;

using SharedResources;

using Utils;
using Utils.GameData;
using Utils.Threading.Tasks;

using log4net;

using Path = System.IO.Path;

namespace Launcher.Extensions
{
	/// <summary>
	/// Encapsulates extensions related operations.
	/// Can synchronizes mods list as well as check currently selected extensions for validity.
	/// </summary>
	/// <remarks>
	/// Extension manager contains mods list, kept in sync.
	/// </remarks>
	public class ExtensionManager : ObservableObject, IExtensionManager, IDisposable
	{
		private static readonly ILog Logger = LogManager.GetLogger(typeof(ExtensionManager));

		private readonly string _appDataDirectoryPath;
		private readonly ExtensionListComposer _composer;
		private readonly IExtensionStorageRegistry _extensionStorageRegistry;
		private readonly TaskQueue _taskQueue = new TaskQueue();
		private readonly ILoadedExtensionsManager _loadedManager;
		private bool _isInitialized;

		/// <summary>
		/// This event is fired when list of extensions is changed
		/// </summary>
		public event NotifyCollectionChangedEventHandler ExtensionsListChanged;
		/// <summary>
		/// Fires when Extension manager is ready to operate.
		/// </summary>
		public event EventHandler Started;

		public event EventHandler<ModSynchronizedArgs> ModSynchronized;
		public event EventHandler<ModSynchronizedArgs> ModInstalled;
		
		public event EventHandler<ExtensionPropertyChangedEventArgs> ExtensionPropertyHasChanged;

		/// <summary>
		/// Should return true if manager is running and operating.
		/// This value should be true if <see cref="IExtensionManager" /> .<see cref="Started" /> event has fired.
		/// Use this property to determine if fired Started event was handled or not handled by class consumer.
		/// </summary>
		public bool IsRunning { get; private set; }
		public PboRegistry PboRegistry { get; private set; }
		public BisignRegistry BisignRegistry { get; private set; }
		public IExtensionsCollection ObservableExtensions => _composer.Extensions;

		public ExtensionManager([NotNull] string appDataDirectoryPath, PboRegistry pboRegistry, BisignRegistry bisignRegistry, ILoadedExtensionsManager loadedExtensionsManager)
		{
			if (appDataDirectoryPath == null)
				throw new ArgumentNullException("appDataDirectoryPath");
			_appDataDirectoryPath = appDataDirectoryPath;
			PboRegistry = pboRegistry;
			BisignRegistry = bisignRegistry;
			_loadedManager = loadedExtensionsManager;

			_extensionStorageRegistry = new ExtensionStorageRegistry();
			_composer = new ExtensionListComposer(_extensionStorageRegistry);
			// Raised from the composer; lazy loading is handled before subscribers see the change,
			// so they observe any loaded state it sets up.
			_composer.ExtensionsListChanged += (sender, e) =>
			{
				_loadedManager.HandleLazyLoad(e);

				var handler = ExtensionsListChanged;
				if (handler != null)
					handler(this, e);
			};
			_composer.ExtensionPropertyHasChanged += (sender, e) =>
			{
				var handler = ExtensionPropertyHasChanged;
				if (handler != null)
					handler(this, e);
			};
			_taskQueue.TaskComplete += TaskQueueOnTaskComplete;
		}

		/// <summary>
		/// Must run after every storage is registered: only stores present now get hooked and
		/// preloaded. Blocks until all preloads finish.
		/// </summary>
		public void Init()
		{
			_extensionStorageRegistry.EnumerateStores().Apply(HookStorage);

			var preloadTasks = new List<Task>();
			_extensionStorageRegistry.EnumerateStoresWithIds().Apply(store =>
			{
				var configSourcePath = GetConfigPath(store.Item1);
				// A missing settings file is not an error; the store preloads from an empty string
				// instead.
				var configSource = "";
				if (File.Exists(configSourcePath))
				{
					configSource = File.ReadAllText(configSourcePath);
				}
				else
				{
					Logger.InfoFormat("Can't load settings for storage {0} because file {1} doesn't exist.", store.Item1, configSourcePath);
				}
#pragma warning disable 168
				// A store whose PreloadData throws synchronously is logged and skipped, so one bad
				// store does not stop the others from loading.
				try
				{
					var preloadTask = store.Item2.PreloadData(configSource);
					// The continuation runs whether the preload succeeded or faulted, so WaitAll
					// below never rethrows a preload failure.
					var completionTask = preloadTask.ContinueWith(tsk =>
					{
						Logger.InfoFormat("Store {0} preloaded", store.Item1);
					});
					preloadTasks.Add(completionTask);
				}
				catch (Exception exc)
				{
					Logger.Warn(exc);
				}
#pragma warning restore 168
			});
			Task.WaitAll(preloadTasks.ToArray());
			_isInitialized = true;
		}

		/// <summary>
		/// Invokes extension runners and starts other tasks.
		/// This operation is asynchronous.
		/// </summary>
		public async Task Run()
		{
			// Each task only starts RunAsync and does not await the task it returns, so WhenAll
			// completes once every store has begun running, not finished.
			var tasks = _extensionStorageRegistry.EnumerateStoresWithIds().Select(store => new Task(() => store.Item2.RunAsync())).ToList();
			tasks.Apply(t => t.Start());
			await Task.WhenAll(tasks);
			// The queue starts only after stores are running, so repair and removal jobs never
			// reach a store that has not started.
			_taskQueue.Start();

			CheckAddonsIntegrity();

			// This will start mod tracker
			_composer.RequestListCompose();
			_composer.Start();

			// IsRunning is set after Started is raised, so handlers of Started still read false.
			Started.Raise(this, EventArgs.Empty);
			IsRunning = true;
		}

		/// <summary>
		/// Only detaches event handlers; settings are saved in Shutdown, which must be called
		/// separately.
		/// </summary>
		public void Dispose()
		{
			foreach (var extensionStorage in _extensionStorageRegistry.EnumerateStores())
			{
				UnhookStorage(extensionStorage);
			}
		}

		public ExtensionInfo Get(IAddonIdentifier addonIdentifier)
		{
			return _composer.Extensions.ToSyncArray().FirstOrDefault(mod => Equals(mod.Identifier, addonIdentifier));
		}

		public void RegisterStorage(StorageId id, IExtensionStorage storage)
		{
			_extensionStorageRegistry.Register(id, storage);
		}

		/// <summary>
		/// The composer stops first so list changes raised by stores while they shut down are not
		/// recomposed.
		/// </summary>
		public void Shutdown()
		{
			_composer.Shutdown();
			_extensionStorageRegistry.EnumerateStoresWithIds().Apply(store =>
			{
				string configSource = GetConfigPath(store.Item1);
				try
				{
					// Saving and shutting down are caught separately: a failed save still lets the
					// store shut down, and one failing store does not stop the rest.
					File.WriteAllText(configSource, store.Item2.SaveData());
				}
				catch (Exception exc)
				{
					Logger.Error(exc);
				}

				try
				{
					store.Item2.Shutdown();
				}
				catch (Exception exc)
				{
					Logger.Error(exc);
				}
			});
		}

		/// <summary>
		/// Deletes addon in all storages.
		/// </summary>
		/// <param name="extension">Extension to be deleted</param>
		/// <param name="removeFromList">Remove extension from list</param>
		/// <exception cref="ArgumentNullException">If extension is null</exception>
		public void DeleteAddon(ExtensionInfo extension, bool removeFromList = true)
		{
			if (extension == null) throw new ArgumentNullException("extension");
			foreach (var t in _extensionStorageRegistry.EnumerateStores())
			{
				t.RemoveExtension(extension);
			}
			if (removeFromList)
			{
				RemoveFromList(extension);
			}
		}

		/// <summary>
		/// Removes extension from internal mod list.
		/// Doesn't remove extension from extension storages.
		/// </summary>
		/// <param name="extension"></param>
		/// <exception cref="ArgumentNullException">If extension is null</exception>
		private void RemoveFromList(ExtensionInfo extension)
		{
			if (extension == null) throw new ArgumentNullException("extension");
			_composer.Remove(extension);
		}


		/// <summary>
		/// Removes addon from storage.
		/// </summary>
		/// <param name="extension">Addon to be removed</param>
		/// <remarks>
		/// Only removes addon if CanRemoveExtension property of storage is true
		/// </remarks>
		/// <exception cref="ArgumentNullException">If extension is null</exception>
		/// <exception cref="InvalidOperationException">If there is outstanding operation on extension</exception>
		public void RemoveAddon(ExtensionInfo extension)
		{
			if (extension == null) throw new ArgumentNullException("extension");
			// Removal runs later on the task queue; a store without CanRemoveExtension silently
			// does nothing.
			DoOnStorageQueued("Remove", extension, (s, e) =>
			{
				if (s.CanRemoveExtension)
				{
					s.RemoveExtension(e);
				}
			});
		}

		/// <summary>
		/// Repairs addon in storage
		/// </summary>
		/// <param name="extension">Addon to be repaired</param>
		/// <remarks>
		/// <para>Only repairs addon if CanRepairExtension property of storage is true</para>
		/// </remarks>
		/// <exception cref="ArgumentNullException">If extension is null</exception>
		/// <exception cref="InvalidOperationException">If there is outstanding operation on extension</exception>
		public void RepairAddon(ExtensionInfo extension)
		{
			if (extension == null) throw new ArgumentNullException("extension");
			DoOnStorageQueued("Repair", extension, (s, e) =>
			{
				if (s.CanRepairExtension)
				{
					s.RepairExtension(e);
				}
			});
		}

		public IModIntegrityCheckerResult CheckExtensionIntegrity(ExtensionInfo extension)
		{
			if (extension == null) throw new ArgumentNullException("extension");
			return DoOnStorage(extension, (s, e) =>
			{
				return s.CheckExtensionIntegrity(extension);
			});
		}

		/// <summary>
		/// Checks every mod, never stopping early, and returns true if at least one is corrupted;
		/// an empty list returns false.
		/// </summary>
		public bool CheckExtensionIntegrityOfAll()
		{
			return ObservableExtensions
				.ToList()
				.Aggregate(false, (current, extensionInfo) => current | (CheckExtensionIntegrity(extensionInfo) is ModCorruptedResult));
		}

		/// <summary>
		/// One settings file per store id, for example id "local" gives "local.json" under the app
		/// data folder.
		/// </summary>
		private string GetConfigPath(string storeName)
		{
			return Path.Combine(_appDataDirectoryPath, storeName + ".json");
		}

		private void TaskQueueOnTaskComplete(object sender, TaskQueueFailEventArgs e)
		{
			Logger.DebugFormat("Task complete: {0}", e);
		}

		/// <summary>
		/// At most one queued operation per extension identifier; a second request throws instead
		/// of queuing. If no store holds the extension, nothing is queued and no error is raised.
		/// </summary>
		private void DoOnStorageQueued(string operationName, ExtensionInfo extension, Action<IExtensionStorage, ExtensionInfo> action)
		{
			if (_taskQueue.FindInQueue(extension.Identifier))
				throw new InvalidOperationException("There is a running operation on that extension");
			var storage = GetStorageOfExtension(extension);
			if (storage != null)
			{
				_taskQueue.EnqueueTask(operationName, () => action(storage, extension), extension.Identifier);
			}
		}

		private void DoOnStorage(ExtensionInfo extension, Action<IExtensionStorage, ExtensionInfo> action)
		{
			try
			{
				var storage = GetStorageOfExtension(extension);
				if (storage != null)
					action(storage, extension);
			}
			catch (Exception exc)
			{
				Logger.Error(exc);
				throw;
			}
		}

		/// <summary>
		/// Returns default(T), null for the integrity result, when no store holds the extension.
		/// </summary>
		private T DoOnStorage<T>(ExtensionInfo extension, Func<IExtensionStorage, ExtensionInfo, T> function)
		{
			var storage = GetStorageOfExtension(extension);
			if (storage != null)
				return function(storage, extension);
			return default(T);
		}

		/// <summary>
		/// The first registered store that lists the identifier wins if several hold it.
		/// </summary>
		private IExtensionStorage GetStorageOfExtension(ExtensionInfo extension)
		{
			return _extensionStorageRegistry.EnumerateStores().FirstOrDefault(t => t.Extensions.ToList().Any(x => Equals(x.Identifier, extension.Identifier)));
		}

		private void HookStorage(IExtensionStorage storage)
		{
			// Owner is set before the handlers are attached and cleared only after they are
			// removed.
			storage.Owner = this;
			storage.ExtensionListChanged += HandleStorageExtensionListChanged;
			storage.ModSynchronized += HandleModSynchronized;
			storage.ModInstalled += HandleModInstalled;
		}

		private void UnhookStorage(IExtensionStorage storage)
		{
			storage.ExtensionListChanged -= HandleStorageExtensionListChanged;
			storage.ModSynchronized -= HandleModSynchronized;
			storage.ModInstalled -= HandleModInstalled;
			storage.Owner = null;
		}

		private void HandleStorageExtensionListChanged(object sender, EventArgs eventArgs)
		{
			_composer.RequestListCompose();
		}

		private void HandleModSynchronized(object sender, ModSynchronizedArgs e)
		{
			ModSynchronized.Raise(this, e);
		}

		private void HandleModInstalled(object sender, ModSynchronizedArgs e)
		{
			ModInstalled.Raise(this, e);
		}

		private void CheckAddonsIntegrity()
		{
			CheckAddonsIntegrity(_composer.Extensions.ToList());
		}

		/// <summary>
		/// Results are discarded; this only runs each store's check, and any exception stops the
		/// loop after being logged.
		/// </summary>
		private void CheckAddonsIntegrity(IEnumerable<ExtensionInfo> extensions)
		{
			Logger.Debug("Checking addons cache");
			if (extensions == null)
				throw new ArgumentNullException("extensions");
			foreach (var extensionInfo in extensions)
			{
				DoOnStorage(extensionInfo, (storage, ext) =>
				{
					storage.CheckExtensionIntegrity(ext);
				});
			}
		}
	}
}
