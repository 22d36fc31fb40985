/*
 * Checks that LoadedExtensionManager finishes every SetExactly call queued before Initialize, when
 * the calls are handled in one batch, and that the last call decides the loaded set. A dependency
 * manager that passes lists through unchanged keeps dependency logic out of the outcome.
 */
namespace Launcher.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    using Launcher.Extensions;
    using Launcher.Extensions.Models;

    using Xunit;

    public class LoadedExtensionManagerTests
    {
        [Fact]
        public async Task EverySetQueuedInOneBatchFinishes()
        {
            var manager = new LoadedExtensionManager(new PassThroughDependencyManager());
            // Queued before Initialize, so both are taken in the same batch.
            Task first = manager.SetExactly(new[] { new SteamAddonIdentifier(1) });
            Task second = manager.SetExactly(new[] { new SteamAddonIdentifier(2) });

            // Initialize gets an empty extension source, so only the queued identifiers matter.
            manager.Initialize(() => Enumerable.Empty<ExtensionInfo>());

            Task both = Task.WhenAll(first, second);
            // Racing against a ten-second delay turns a task that is never completed into a
            // failure rather than a hung test.
            Assert.Same(both, await Task.WhenAny(both, Task.Delay(TimeSpan.FromSeconds(10))));
            // Each SetExactly replaces the whole set, so once both calls have run only id 2 is
            // loaded.
            Assert.Equal(new[] { new SteamAddonIdentifier(2) }, manager.GetLoadedExtensions());
        }

        /// <summary>
        /// Implements IDependencyManager with no dependency effects. Its checks report every
        /// dependency satisfied with none known, and its chain methods return the list they are
        /// given. PreviewDependencyChain and SolveOrphanedDependencies throw NotSupportedException
        /// if they are called.
        /// </summary>
        private class PassThroughDependencyManager : IDependencyManager
        {
            /// <summary>
            /// The add and remove accessors are empty, so every handler is discarded and the events
            /// never reach anyone.
            /// </summary>
            public event EventHandler DependencyChanged { add { } remove { } }

            public event EventHandler<DependencyChangeByUnloadEventArgs> DependencyChangeByUnload { add { } remove { } }

            public event EventHandler<DependencyChangeByLoadEventArgs> DependencyChangeByLoad { add { } remove { } }

            public void Initialize(IExtensionManager extensionManager, ILoadedExtensionsManager loadManager) { }

            public DependencyDetectionResult PreviewDependencyChain(ICollection<IAddonIdentifier> changeOriginators, ChangeType mode, IList<IAddonIdentifier> baseExtensionList, IList<IAddonIdentifier> currentlyLoadedExtensions) => throw new NotSupportedException();

            public bool IsSatisfied(DependecyInfo di) => true;

            public int GetDependiesCount(ExtensionInfo extensionInfo) => 0;

            public IEnumerable<DependencyNode> GetKnownDependies(ExtensionInfo extensionInfo) => Enumerable.Empty<DependencyNode>();

            public void Recalculate() { }

            public IList<IAddonIdentifier> CreateDependencyChain(IAddonIdentifier identifierThatCausedLoad, ChangeType mode, List<IAddonIdentifier> baseExtensionList) => baseExtensionList;

            public bool SolveOrphanedDependencies(ICollection<ExtensionInfo> extentsionsMat, out List<IAddonIdentifier> tempList, IList<IAddonIdentifier> currentlyLoadedExtensions) => throw new NotSupportedException();

            public IList<IAddonIdentifier> HandleDependenciesInAvailableExtensions(IList<IAddonIdentifier> baseExtensionList) => baseExtensionList;

            public void Notify() { }
        }
    }
}
