/*
 * Keeps one merged list of the extensions from every registered storage and rebuilds it on a
 * long-running background task whenever a compose is requested. A request signals an auto-reset
 * event. Requests come from callers, from an extension reporting changed dependencies, or from
 * Remove. Each wake-up runs one pass. The pass diffs the current list against the storages,
 * attaches or detaches the per-extension handlers and swaps in a new collection. It then raises
 * Add and Remove notifications through Execute.Context, followed by Composed. Start must run
 * before any pass happens, and requests made earlier stay pending because the event stays
 * signaled.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Launcher.Extensions.Models;
using log4net;
using Utils;
using Utils.Collections;
using Utils.Presentation;
using Utils.Threading;
using IContext = Utils.Threading.IContext;

namespace Launcher.Extensions
{
    internal class ExtensionListComposer : IDisposable
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(ExtensionManager));

        public event NotifyCollectionChangedEventHandler ExtensionsListChanged;

        public event EventHandler<ExtensionPropertyChangedEventArgs> ExtensionPropertyHasChanged;

        public event EventHandler<SynchronizationResultEventArgs> Composed;

        /// <summary>
        /// Returns whichever collection is current; each successful pass replaces it with a new
        /// instance, so a reference taken earlier keeps showing the old list.
        /// </summary>
        public ExtensionsCollection Extensions => _extensions;

        private readonly CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();

        private readonly IExtensionStorageRegistry _extensionStorageRegistry;
        
        private readonly Task _listCompositionTask;

        /// <summary>
        /// Auto-reset: several Set calls before the worker wakes collapse into a single pass, and
        /// the event rearms as soon as WaitOne returns.
        /// </summary>
        private readonly AutoResetEvent _compositionRequestEvent = new AutoResetEvent(false);

        private CancellationToken _cancellationToken;

        private ExtensionsCollection _extensions = new ExtensionsCollection();

        /// <summary>
        /// Serializes a pass's read-and-replace of _extensions with Remove; the notification Remove
        /// raises runs while this lock is held.
        /// </summary>
        private readonly object _extensionsLock = new object();

        public ExtensionListComposer(IExtensionStorageRegistry extensionStorageRegistry)
        {
            _extensionStorageRegistry = extensionStorageRegistry;
            _cancellationToken = _cancellationTokenSource.Token;
            // Created unstarted, so nothing is composed until Start runs it with the LongRunning
            // option.
            _listCompositionTask = new Task(ComposeBody, _cancellationToken, TaskCreationOptions.LongRunning);
        }

        public void Start()
        {
            _listCompositionTask.Start();
        }

        public void Shutdown()
        {
            // Only cancels the token; the worker sees it after WaitOne next returns, that is, on
            // the next compose request.
            _cancellationTokenSource.Cancel();
        }

        private void ComposeBody()
        {
            var cancellationToken = _cancellationToken;
            // Cancellation is checked both before and after each pass. A pass that throws is
            // logged and the loop waits for the next request.
            while (_compositionRequestEvent.WaitOne())
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    return;
                }

                try
                {
                    var hasChanges = ComposeBodyIteration();

                    if (cancellationToken.IsCancellationRequested)
                    {
                        break;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }
        }

        private void OnExtensionsListChanged(NotifyCollectionChangedEventArgs e)
        {
            var handler = ExtensionsListChanged;
            handler?.Invoke(this, e);
        }

        private bool ComposeBodyIteration()
        {
            Logger.Debug("Compose start");
            var hasChanges = false;

            // Suppression applies to the collection current now; CombineExtensionsFromStorages
            // swaps in a new one on success, so ResumeNotifications below reaches whichever
            // instance is current then.
            _extensions.SuppressNotifications();

            SynchronizationResult<ExtensionInfo> result;

            lock (_extensionsLock)
            {
                result = CombineExtensionsFromStorages();

                hasChanges |= result.HasChanges;
            }

            Logger.Debug("Compose loaded list updated");
            if (hasChanges)
            {
                IContext context = Execute.Context;
                // List-change events are delivered through Execute.Context.Invoke rather than
                // directly on the worker thread, while Composed is raised from the worker itself.
                context.Invoke(() =>
                {
                    // Null or empty Added or Removed lists raise nothing; when both have items,
                    // Add is raised before Remove.
                    if (result.Added != null && result.Added.Any())
                    {
                        OnExtensionsListChanged(
                            new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add,
                                @result.Added.ToList()));
                    }

                    if (result.Removed != null && result.Removed.Any())
                    {
                        OnExtensionsListChanged(
                            new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove,
                                @result.Removed.ToList()));
                    }
                });

                this.Composed.Raise(this, new SynchronizationResultEventArgs(result));
            }

            _extensions.ResumeNotifications();
            Logger.Info("End compose");

            return hasChanges;
        }

        private SynchronizationResult<ExtensionInfo> CombineExtensionsFromStorages()
        {
            // Stays null if anything throws; an empty SynchronizationResult is then returned and
            // _extensions is left as it was.
            SynchronizationResult<ExtensionInfo> result = null;

            try
            {
                // This snapshot, once Synchronize has run on it, becomes the new collection at the
                // end.
                var extensionsFull = _extensions.ToSyncArray().ToList();
                var extensions = new List<ExtensionInfo>(_extensionStorageRegistry.EnumerateStores().SelectMany(t => t.Extensions));

                result = CollectionUtils.Synchronize(
                    extensionsFull,
                    extensions,
                    UpdateExtension,
                    new ExtensionDataEqualityComparer(),
                    new ExtensionIdentityComparer());

                // Handlers go only on newly added items and come off removed ones, so an item kept
                // across passes stays subscribed exactly once.
                foreach (var extensionInfo in result.Added)
                {
                    // A dependency change on any listed extension queues another pass.
                    extensionInfo.DependenciesHasChanged += ExtensionInfoOnDependenciesHasChanged;
                    extensionInfo.PropertyChanged += ExtensionInfoOnPropertyChanged;
                }

                foreach (var extensionInfo in result.Removed)
                {
                    extensionInfo.DependenciesHasChanged -= ExtensionInfoOnDependenciesHasChanged;
                    extensionInfo.PropertyChanged -= ExtensionInfoOnPropertyChanged;
                }

                // Replaces rather than mutates the collection, which is why Extensions must be
                // re-read after a pass.
                _extensions = new ExtensionsCollection(extensionsFull);
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
            }

            return result ?? new SynchronizationResult<ExtensionInfo>();
        }

        private void ExtensionInfoOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Casts sender to ExtensionInfo, which holds because this handler is attached only to
            // items from result.Added.
            this.ExtensionPropertyHasChanged.Raise( this, new ExtensionPropertyChangedEventArgs((ExtensionInfo)sender, e.PropertyName));
        }

        private void ExtensionInfoOnDependenciesHasChanged(object sender, EventArgs e)
        {
            RequestListCompose();
        }

        public void RequestListCompose()
        {
            Logger.Debug($"Compose list requested");
            // Only signals; the pass runs later on the worker, and repeated calls before it wakes
            // cost one pass.
            _compositionRequestEvent.Set();
        }

        private static void UpdateExtension(ExtensionInfo arg1, ExtensionInfo arg2)
        {
            // Copies the second argument's data onto the first; Synchronize supplies both.
            arg1.CopyFrom(arg2);
        }

        public void Dispose()
        {
            Shutdown();
        }

        public void Remove(ExtensionInfo extension)
        {
            // Removes at once and notifies synchronously on the caller's thread, then queues a
            // pass to reconcile with the storages; an extension not in the list is ignored and
            // nothing is raised.
            lock (_extensionsLock)
            {
                if (_extensions.Contains(extension))
                {
                    _extensions.Remove(extension);
                    OnExtensionsListChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove,
                        new[] { extension }));

                    RequestListCompose();
                }
            }
        }
    }
}
