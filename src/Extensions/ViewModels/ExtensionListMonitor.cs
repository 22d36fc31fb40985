using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using Launcher.Extensions.Models;

namespace Launcher.Extensions.ViewModels
{
    /// <summary>
    /// Monitors the extensions list for changes, then signals the supplied
    /// transient task when the required extensios have been added
    /// </summary>
    public class ExtensionListMonitor
    {
        /// <summary>
        /// Hashset of the steam ids used to delect completion ...
        /// </summary>
        private readonly ISet<ulong> _steamIdsToWaitFor;
        /// <summary>
        /// Extension manager reference
        /// </summary>
        private readonly IExtensionManager _extensionManager;
        /// <summary>
        /// Completion promise
        /// </summary>
        private readonly TaskCompletionSource<bool> _taskCompletionSource = new TaskCompletionSource<bool>();

        /// <summary>
        /// Task representing monitor state, completes when all result extensions
        /// have been seen
        /// </summary>
        public Task Task
        {
            // With an empty id set this task is already complete when the constructor returns,
            // because the first Update finds nothing left to wait for.
            get { return _taskCompletionSource.Task; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="steamIdsToWaitFor">The unique IDs of the extensions the task should be completed for</param>
        /// <param name="extensionManager">Extension manager interface</param>
        public ExtensionListMonitor(ISet<ulong> steamIdsToWaitFor, IExtensionManager extensionManager)
        {
            // Make sure the bindings are correct and hook up listeners
            this._steamIdsToWaitFor = new HashSet<ulong>(steamIdsToWaitFor);
            // The id set is copied, so later changes to the caller's set do not affect what this
            // monitor waits for, and ExceptWith never alters the caller's set.
            this._extensionManager = extensionManager;
            // The handler is never detached, so the manager keeps this monitor alive and Update
            // keeps running after the task has completed; TrySetResult makes those later calls
            // harmless.
            this._extensionManager.ExtensionsListChanged += ExtensionManagerOnExtensionsListChanged;
            // First call to update
            Update();
        }

        /// <summary>
        /// Update the comparision, and complete if needed
        /// </summary>
        /// <param name="ofType">optional extensions to also omit</param>
        private void Update(IEnumerable<ExtensionInfo> ofType = null)
        {
            // Remove the ids we have from the _steamIdsToWaitFor set
            _steamIdsToWaitFor.ExceptWith(
                _extensionManager.ObservableExtensions.Select(t => t.Identifier).OfType<SteamAddonIdentifier>().Select(t => t.PublishId)
                );
            // OfType
            if (ofType != null)
            {
                // Also remove the things being removedm incase there is some conflict over a convert id
                _steamIdsToWaitFor.ExceptWith(
                    ofType.Select(t => t.Identifier).OfType<SteamAddonIdentifier>().Select(t => t.PublishId)
                    );
            }
            // If we have everything, complete the task
            if (!_steamIdsToWaitFor.Any())
            {
                // We are done!
                _taskCompletionSource.TrySetResult(true);
            }
        }

        /// <summary>
        /// Extension manager list change listener
        /// </summary>
        /// <param name="sender">sender reference</param>
        /// <param name="e">notify collection change args</param>
        private void ExtensionManagerOnExtensionsListChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Key the collection update, with the old values
            Update(e.OldItems?.OfType<ExtensionInfo>());
        }
    }
}
