/*
 * Keeps the ordered list of loaded extension identifiers and applies changes to it on a background
 * loop. Public requests become commands in a producer-consumer queue. The loop started by
 * Initialize drains them in batches and applies each one through the dependency manager. It then
 * raises a Reset change event and completes any awaiting tasks. Every list change goes through
 * SwitchLoadedExtensionsList, which replaces the set's contents and drops a cached snapshot and
 * index map that readers rebuild lazily under a reader-writer lock.
 */
namespace Launcher.Extensions
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Diagnostics.CodeAnalysis;

    using log4net;

    using Launcher.Extensions.Models;

    using Utils;
    using Utils.Collections;
    using Utils.Fun;
    using Utils.Threading;

	[SuppressMessage("ReSharper", "ParameterHidesMember")]
    internal partial class LoadedExtensionManager : ILoadedExtensionsManager
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(LoadedExtensionManager));

        private static readonly ILog LockLogger = LogManager.GetLogger("LockLogger");

        private readonly IDependencyManager _dependencyManager;

        /// <summary>
        /// Created unstarted so that no command is processed before Initialize supplies the
        /// extension source; Initialize starts it.
        /// </summary>
        private readonly Task _loadOrderProcessingTask;

        /// <summary>
        /// Maps each loaded identifier to its position in the cached list. It is null until the
        /// first GetLoadedExtensions call and after each cache clear.
        /// </summary>
        private IDictionary<IAddonIdentifier, int> _cacheLoadedListIndexes;

        /// <summary>
        /// Recursion support is needed because GetLoadedExtensionsIndexes holds the upgradeable
        /// read lock while calling GetLoadedExtensions, which enters it again.
        /// </summary>
        private readonly ReaderWriterLockSlim _cacheSynchronizationLock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

        private readonly OrderedObservableIdentifierSet _loadedExtensions = new OrderedObservableIdentifierSet();

        /// <summary>
        /// Checked at the top of each loop pass; while it reports paused, the loop waits before
        /// taking more commands.
        /// </summary>
        private readonly PauseToken _loadOrderChangesPaused = default(PauseToken);
        /// <summary>
        /// Identifiers asked for by RequestLazyLoad before they appear among the available
        /// extensions. Code that reads and changes it together locks on the collection itself.
        /// </summary>
        private readonly SynchronizedCollection<IAddonIdentifier> _onAddedLoadList = new SynchronizedCollection<IAddonIdentifier>();

        /// <summary>
        /// Filled by the public request methods and drained in batches only by ProcessLoadChanges.
        /// </summary>
        private readonly AsyncProducerConsumerCollection<LoadedExtensionCommand> _queuedLoadCommands
            = new AsyncProducerConsumerCollection<LoadedExtensionCommand>();

        /// <summary>
        /// Serializes the compare-and-replace in SwitchLoadedExtensionsList, so two writers cannot
        /// both pass the equality check against the same old list.
        /// </summary>
        private readonly object _switchLoadedExtensionsListLock = new object();

        /// <summary>
        /// Set after every processed batch. As an auto-reset event it releases one waiter, or stays
        /// signaled until the next wait if nobody is waiting.
        /// </summary>
        private readonly AutoResetEvent _ladedWaitHandle = new AutoResetEvent(false);

        /// <summary>
        /// Snapshot copy of the load order; null marks the cache as stale.
        /// </summary>
        private IReadOnlyList<IAddonIdentifier> _cachedLoadedList;

        /// <summary>
        /// Supplies all available extensions. It is null until Initialize, so RequestLazyLoad and
        /// LoadAll commands depend on Initialize having run.
        /// </summary>
        private Func<IEnumerable<ExtensionInfo>> _getAllExtensions;

        public LoadedExtensionManager([NotNull] IDependencyManager dependencyManager)
        {
            if (dependencyManager == null)
            {
                throw new ArgumentNullException("dependencyManager");
            }

            _dependencyManager = dependencyManager;

            // Any change to the set, from SetRange or elsewhere, invalidates the cached snapshot
            // and indexes.
            _loadedExtensions.CollectionChanged += LoadedExtensionsOnCollectionChanged;

            _loadOrderProcessingTask = new Task(ProcessLoadChanges, TaskCreationOptions.LongRunning);
        }

        public event NotifyCollectionChangedEventHandler LoadedExtensionsListChanged;

        public virtual IEnumerable<IAddonIdentifier> LoadedExtensions
        {
            get
            {
                // Returns the live set rather than a copy; GetLoadedExtensions gives a stable
                // snapshot.
                return _loadedExtensions;
            }
        }

        public void Initialize([NotNull] Func<IEnumerable<ExtensionInfo>> getAllExtensions)
        {
            if (getAllExtensions == null)
            {
                throw new ArgumentNullException("getAllExtensions");
            }

            _getAllExtensions = getAllExtensions;
			// A second Initialize call throws here, since a started Task cannot be started again.
			_loadOrderProcessingTask.Start();
        }

        /// <summary>
        /// Expects events from a collection of ExtensionInfo. Added items release parked
        /// identifiers for loading, removed items discard them, and other actions are ignored.
        /// </summary>
        public void HandleLazyLoad(NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:

                    IList<IAddonIdentifier> identifiersToLoad;
                    lock (_onAddedLoadList)
                    {
                        var elements = e.NewItems.OfType<ExtensionInfo>().Select(t => t.Identifier);
                        // Only parked identifiers whose extension just arrived are taken: with
                        // parked [A, B] and A added, the result is [A] and B stays parked.
                        identifiersToLoad = _onAddedLoadList.Intersect(elements).ToList();
                        _onAddedLoadList.RemoveAll(identifiersToLoad);
                    }

                    // Runs outside the lock and calls LoadExtensions directly on the caller's
                    // thread instead of going through the command queue.
                    LoadExtensions(identifiersToLoad);

                    break;

                case NotifyCollectionChangedAction.Remove:

                    ISet<IAddonIdentifier> identifiersToRemove;
                    lock (_onAddedLoadList)
                    {
                        var elements = e.OldItems.OfType<ExtensionInfo>().Select(t => t.Identifier);
                        identifiersToRemove = _onAddedLoadList.Intersect(elements).ToHashSet();
                        // Removed extensions are no longer waited for; nothing is unloaded here.
                        _onAddedLoadList.RemoveAll(identifiersToRemove);
                    }

                    break;
            }
        }

        /// <summary>
        /// Null input is ignored. Each identifier already among the available extensions is loaded
        /// now. The rest are parked, once each, until HandleLazyLoad sees them added.
        /// </summary>
        public void RequestLazyLoad(IEnumerable<IAddonIdentifier> identifiers)
        {
            if (identifiers == null)
            {
                return;
            }

            var toLoad = new List<IAddonIdentifier>();

            lock (_onAddedLoadList)
            {
                foreach (var addonIdentifier in identifiers)
                {
                    // Queries the extension source once per identifier.
                    if (_getAllExtensions().Any(t => Equals(t.Identifier, addonIdentifier)))
                    {
                        toLoad.Add(addonIdentifier);
                    }
                    else
                    {
                        if (!_onAddedLoadList.Contains(addonIdentifier))
                        {
                            _onAddedLoadList.Add(addonIdentifier);
                        }
                    }
                }
            }

            // Runs even when toLoad is empty, passing the current list through the dependency
            // manager.
            LoadExtensions(toLoad.ToArray());
        }

        /// <summary>
        /// Returns the zero-based position in the load order, or -1 when the identifier is not
        /// loaded. With order [A, B, C], B gives 1.
        /// </summary>
        public int GetLoadOrder(IAddonIdentifier identifier)
        {
            if (identifier == null)
            {
                throw new ArgumentNullException("identifier");
            }

            var indexes = GetLoadedExtensionsIndexes();
            int index;
            if (!indexes.TryGetValue(identifier, out index))
            {
                return -1;
            }

            return index;
        }

        /// <summary>
        /// Reads the freshly rebuilt index map, so the answer reflects the list at call time. A
        /// null identifier makes the dictionary lookup throw.
        /// </summary>
        public bool IsLoaded(IAddonIdentifier identifier)
        {
            return GetLoadedExtensionsIndexes().ContainsKey(identifier);
        }

        /// <summary>
        /// Rebuilds the cache through GetLoadedExtensions before returning it, so the indexes match
        /// the current list. The cached indexes are a snapshot that is replaced, never cleared, so
        /// a caller may read them after the list changes.
        /// </summary>
        public IDictionary<IAddonIdentifier, int> GetLoadedExtensionsIndexes()
        {
            _cacheSynchronizationLock.EnterUpgradeableReadLock();
            try
            {
                GetLoadedExtensions();

                return _cacheLoadedListIndexes;
            }
            finally
            {
                _cacheSynchronizationLock.ExitUpgradeableReadLock();
            }
        }

        /// <summary>
        /// A snapshot of the load order, cached with each identifier's index until the list
        /// changes.
        /// </summary>
        public IReadOnlyList<IAddonIdentifier> GetLoadedExtensions()
        {
            _cacheSynchronizationLock.EnterUpgradeableReadLock();
            try
            {
                if (_cachedLoadedList == null)
                {
                    _cacheSynchronizationLock.EnterWriteLock();
                    try
                    {
                        // Copied so that readers keep a consistent list even if the set changes
                        // afterwards.
                        var list = _loadedExtensions.ToList();
                        var indexes = new Dictionary<IAddonIdentifier, int>();
                        for (int i = 0; i < list.Count; i++)
                        {
                            // If an identifier appeared twice, its later position would overwrite
                            // the earlier one.
                            indexes[list[i]] = i;
                        }
                        _cacheLoadedListIndexes = indexes;
                        _cachedLoadedList = list;
                    }
                    finally
                    {
                        _cacheSynchronizationLock.ExitWriteLock();
                    }
                }

                return _cachedLoadedList;
            }
            finally
            {
                _cacheSynchronizationLock.ExitUpgradeableReadLock();
            }
        }

        public void Unload(IEnumerable<ExtensionInfo> extensions)
        {
            // Each extension in the sequence is queued for unload.
            foreach (var extension in extensions)
            {
                _queuedLoadCommands.Add(new UnloadExtensionCommand(extension));
            }
        }

        /// <summary>
        /// Copies the input before queueing. The returned task finishes after the batch containing
        /// the command. This path builds the list through the dependency manager's chain builder.
        /// </summary>
        public Task Set(IEnumerable<IAddonIdentifier> loadedAddonPublishedIds)
        {
            return Enqueue(new SetLoadedExtensionsCommand(loadedAddonPublishedIds.ToList()));
        }

        /// <summary>
        /// Unlike Set, the identifiers are applied exactly as given, with no dependency resolution.
        /// </summary>
        public Task SetExactly(IEnumerable<IAddonIdentifier> loadedAddonPublishedIds)
        {
            return Enqueue(new SetLoadedExtensionsExactlyCommand(loadedAddonPublishedIds.ToList()));
        }

        /// <summary>
        /// Load, LoadAll, UnloadAll, Unload and Change queue commands without a completion source,
        /// so callers cannot await them. WaitForLoadedListUpdate only signals that some batch
        /// finished.
        /// </summary>
        public void Load(ExtensionInfo extension)
        {
            _queuedLoadCommands.Add(new LoadExtensionCommand(extension));
        }

        public void LoadAll()
        {
            _queuedLoadCommands.Add(new LoadAllExtensionCommand());
        }

        public void UnloadAll()
        {
            _queuedLoadCommands.Add(new UnloadAllExtensionCommand());
        }

        public void Unload([NotNull] ExtensionInfo extension)
        {
            _queuedLoadCommands.Add(new UnloadExtensionCommand(extension));
        }

        public void Change(ExtensionInfo movedExtension, ExtensionInfo targetExtension)
        {
            _queuedLoadCommands.Add(new ChangeExtensionOrder(movedExtension, targetExtension));
        }

        /// <summary>
        /// Central write path. It replaces the whole list only when the new one differs from the
        /// current snapshot, then raises a Reset event outside the lock so handlers run without
        /// holding it.
        /// </summary>
        public void SwitchLoadedExtensionsList(IEnumerable<IAddonIdentifier> newCollection)
        {
            IList<IAddonIdentifier> listed;
            lock (_switchLoadedExtensionsListLock)
            {
                // Avoids a copy when the caller already passed a list.
                listed = newCollection as IList<IAddonIdentifier>
                         ?? newCollection.ToList();

                // An identical order raises no event, so repeating the same change does nothing.
                if (GetLoadedExtensions().SequenceEqual(listed))
                {
                    return;
                }

                _loadedExtensions.SetRange(listed);
                ClearLoadedExtensionsCache();
            }

            OnLoadedExtensionsListChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        private void ClearLoadedExtensionsCache()
        {
            _cacheSynchronizationLock.EnterWriteLock();
            
            try
            {
                _cachedLoadedList = null;
                _cacheLoadedListIndexes = null;
            }
            finally
            {
                _cacheSynchronizationLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Attaches a completion source that ProcessLoadChanges completes or faults once the
        /// command's batch has been processed.
        /// </summary>
        private Task Enqueue(LoadedExtensionCommand loadCommand)
        {
            var taskCompletionSource = new TaskCompletionSource<object>(false);
            loadCommand.TaskCompletionSource = taskCompletionSource;

            _queuedLoadCommands.Add(loadCommand);

            return taskCompletionSource.Task;
        }

        private void LoadedExtensionsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            ClearLoadedExtensionsCache();
        }

        private void OnLoadedExtensionsListChanged(NotifyCollectionChangedEventArgs e)
        {
            if (LoadedExtensionsListChanged != null)
            {
                LoadedExtensionsListChanged(this, e);
            }
        }

        /// <summary>
        /// Each pass waits for commands, takes every command available at that moment and applies
        /// them in arrival order.
        /// </summary>
        private async void ProcessLoadChanges()
        {
            while (true)
            {
                if (_loadOrderChangesPaused.IsPaused)
                {
                    await _loadOrderChangesPaused.WaitWhilePausedAsync().ConfigureAwait(false);
                }

                LoadedExtensionCommand[] queuedLoadCommands = await _queuedLoadCommands.TakeAllAvailableWaitable().ConfigureAwait(false);

                var ordered = queuedLoadCommands.ToList();
                var completionSourcesCompleted = new List<LoadedExtensionCommand>();

                // LastOrDefault picks the final override in the batch, so when there are two
                // overrides, the earlier one is dropped along with the commands before it.
                var firstOverride = ordered.LastOrDefault(t => t is IOverrideCommand);
                if (firstOverride != null)
                {
                    var index = ordered.IndexOf(firstOverride);
                    // Removes every command before the override's position, so with commands
                    // [Load, Set, Unload] where Set is the override, the index is 1 and only [Set,
                    // Unload] remain.
                    // Dropped commands still finish with the batch, so their callers are not left
                    // waiting.
                    completionSourcesCompleted.AddRange(ordered.Take(index));
                    ordered.RemoveRange(0, index);
                }

                // Becomes true as soon as one command is attempted, even if it failed or changed
                // nothing, so a non-empty batch raises a Reset event.
                bool changed = false;
                foreach (LoadedExtensionCommand command in ordered)
                {
                    changed = true;
                    try
                    {
                        Raise(command);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("Failed to apply a load order command.", ex);
                        if (command.TaskCompletionSource != null)
                        {
                            command.TaskCompletionSource.TrySetException(ex);
                        }

                        continue;
                    }

                    completionSourcesCompleted.Add(command);
                }

                if (changed)
                {
                    // Raised in addition to any event that SwitchLoadedExtensionsList raised
                    // during the batch.
                    OnLoadedExtensionsListChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));

                    foreach (var loadedCommand in completionSourcesCompleted.Where(t => t.TaskCompletionSource != null))
                    {
                        // Only successful and superseded commands reach this point; failed ones
                        // were already faulted with TrySetException.
                        loadedCommand.TaskCompletionSource.SetResult(true);
                    }
                }

                _ladedWaitHandle.Set();
            }
            // ReSharper disable once FunctionNeverReturns
        }

        private void Raise(LoadedExtensionCommand current)
        {
            // Dispatches on the command's runtime type to the matching Impl method.
            Switch.Create(current)
                .Case<UnloadAllExtensionCommand>(_ => UnloadAllImpl(), true)
                .Case<LoadAllExtensionCommand>(_ => LoadAllImpl(), true)
                .Case<LoadExtensionCommand>(_ => LoadExtensionImpl(_.Extension), true)
                .Case<UnloadExtensionCommand>(_ => UnloadExtensionImpl(_.Extension), true)
                .Case<SetLoadedExtensionsCommand>(_ => SetLoadedExtensionsImpl(_.Extensions), true)
                .Case<SetLoadedExtensionsExactlyCommand>(_ => SetLoadedExtensionsExactlyImpl(_.Extensions), true)
                .Case<ChangeExtensionOrder>(_ => ChangeExtensionLoadOrderImpl(_.MovedExtension, _.TargetExtension), false);
        }
        /// <summary>
        /// Rebuilds the snapshot from the set, reapplies it and reports whether the order differs
        /// afterwards.
        /// </summary>
        [Obsolete]
        private bool Refresh()
        {
            ClearLoadedExtensionsCache();
            IReadOnlyList<IAddonIdentifier> before = GetLoadedExtensions();
            SetLoadedExtensionsSilent(GetLoadedExtensions());
            IReadOnlyList<IAddonIdentifier> after = GetLoadedExtensions();
            return before.SequenceEqual(after) == false;
        }

        private void SetLoadedExtensionsSilent(IEnumerable<IAddonIdentifier> loadedAddonPublishedIds)
        {
            SwitchLoadedExtensionsList(loadedAddonPublishedIds);
        }
        /// <summary>
        /// Waits for the next batch signal from the processing loop, passing a 60-second span to
        /// ToTask.
        /// </summary>
        public async Task WaitForLoadedListUpdate()
        {
            await _ladedWaitHandle.ToTask(TimeSpan.FromSeconds(60));
        }
        private void UnloadAllImpl()
        {
            // Empties the list through the common path, so the Reset event fires only if something
            // was loaded.
            SwitchLoadedExtensionsList(Enumerable.Empty<IAddonIdentifier>());
        }

        private bool UnloadExtensionImpl([NotNull] IEnumerable<ExtensionInfo> extensions)
        {
            if (extensions == null)
            {
                throw new ArgumentNullException("extensions");
            }

            // Duplicate extensions collapse before dependency solving.
            var exts = extensions.ToHashSet();

            Logger.DebugFormat("Unloading {0}:", string.Join("; ",
                exts.Select(@extension => string.Format("name = {1}, id = {0}", @extension.Identifier, @extension.DisplayName))));
            List<IAddonIdentifier> solved;
            // The dependency manager computes the new list from a copy of the current one. When it
            // reports failure, the list is left unchanged.
            if (!_dependencyManager.SolveOrphanedDependencies(exts, out solved, new List<IAddonIdentifier>(LoadedExtensions)))
                return false;
            SwitchLoadedExtensionsList(solved);
            // Recalculate and Notify run only after the new list is in place.
            _dependencyManager.Recalculate();
            _dependencyManager.Notify();
            return true;
        }

        private void SetLoadedExtensionsImpl(IEnumerable<IAddonIdentifier> loadedAddonPublishedIds)
        {
            // Rebuilds the full chain from the requested identifiers instead of merging them with
            // the current list.
            IList<IAddonIdentifier> loads = _dependencyManager.CreateDependencyChain(null, ChangeType.Refresh,
                loadedAddonPublishedIds.ToList());

            SwitchLoadedExtensionsList(loads);
            _dependencyManager.Notify();
        }

        private void SetLoadedExtensionsExactlyImpl(IEnumerable<IAddonIdentifier> loadedAddonPublishedIds)
        {
            SwitchLoadedExtensionsList(loadedAddonPublishedIds);
            _dependencyManager.Notify();
        }

        private void LoadExtensionImpl([NotNull] ExtensionInfo extension)
        {
            // Starts from the current order with the new identifier appended.
            var ids = new List<IAddonIdentifier>(LoadedExtensions) { extension.Identifier };
            var preview = _dependencyManager.PreviewDependencyChain(new[] { extension.Identifier }, ChangeType.Add, ids, new List<IAddonIdentifier>(LoadedExtensions));
            // When the preview reports missing or loadable dependencies, the identifiers in
            // SelectedToLoad are appended as well.
            if (preview.MissingNodes.Any() || preview.AvailableForLoad.Any())
            {
                var args = new DependencyChangeByLoadEventArgs(null, preview.AllDependencies,
                    new[] { extension.Identifier });

                ids.AddRange(args.SelectedToLoad);
            }

            // The dependency manager's result, not ids, becomes the new order.
            IList<IAddonIdentifier> handled = _dependencyManager.HandleDependenciesInAvailableExtensions(ids);

            SwitchLoadedExtensionsList(handled);
            _dependencyManager.Notify();
        }

        public void LoadExtensions([NotNull] IList<IAddonIdentifier> extensions)
        {
            if (extensions == null)
            {
                throw new ArgumentNullException("extensions");
            }

            var loadedExtensions = LoadedExtensions.ToList();

            // Union keeps the current order and appends only new identifiers: loaded [A, B] with a
            // request for [B, C] gives [A, B, C].
            var selectedItems = new List<IAddonIdentifier>(loadedExtensions).Union(extensions).ToList();

            IList<IAddonIdentifier> handled = _dependencyManager.HandleDependenciesInAvailableExtensions(selectedItems);

            SwitchLoadedExtensionsList(handled);
            _dependencyManager.Notify();
            
        }

        private void LoadAllImpl()
        {
            // Only extensions not already loaded are taken, sorted by display name, and appended
            // after the current order. The dependency chain then decides the final list. Unlike
            // the other load paths, Notify is not called.
            var selectedItems =
                _getAllExtensions()
                    .Where(t => !LoadedExtensions.Contains(t.Identifier))
                    .OrderBy(t => t.DisplayName)
                    .Select(t => t.Identifier)
                    .ToArray();
            var rangeToLoad =
                LoadedExtensions.ToList();
            rangeToLoad.AddRange(selectedItems);
            IList<IAddonIdentifier> newLoaded = _dependencyManager.CreateDependencyChain(null, ChangeType.LoadAll, rangeToLoad);
            SwitchLoadedExtensionsList(newLoaded);
        }

        private bool UnloadExtensionImpl([NotNull] ExtensionInfo extension)
        {
            if (extension == null)
            {
                throw new ArgumentNullException("extension");
            }

            return UnloadExtensionImpl(new[] { extension });
        }

        private void ChangeExtensionLoadOrderImpl(ExtensionInfo movedExtension, ExtensionInfo targetExtension)
        {
            // Works on a copy, so returning early leaves the real list untouched.
            var list = GetLoadedExtensions().ToList();

            if (targetExtension == null)
            {
                // remove it and add to the end
                var oldOrderIndex = list.IndexOf(movedExtension.Identifier);
                if (oldOrderIndex < 0)
                {
                    return;
                }

                // With [A, B, C] and A moved to the end, the result is [B, C, A].
                list.RemoveAt(oldOrderIndex);
                list.Add(movedExtension.Identifier);
            }
            else
            {
                var oldOrderIndex = list.IndexOf(movedExtension.Identifier);
                if (oldOrderIndex < 0)
                {
                    return;
                }

                list.RemoveAt(oldOrderIndex);

                // Searched after the removal, so the insert lands just before the target: [A, B,
                // C, D] with D moved before B gives [A, D, B, C]. Moving an extension onto itself
                // finds no target and changes nothing.
                var indexOf = list.IndexOf(targetExtension.Identifier);
                if (indexOf < 0)
                {
                    return;
                }

                // put it before the target
                list.Insert(indexOf, movedExtension.Identifier);
            }

            // The reordered list is applied as it stands, with no dependency check or Notify.
            SwitchLoadedExtensionsList(list);
        }
    }
}
