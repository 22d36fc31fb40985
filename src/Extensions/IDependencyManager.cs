/*
 * Contract for tracking dependencies between extensions. Initialize wires it to the extension
 * manager and the loaded-extensions manager, and three events report dependency changes in general
 * and those caused by loading or unloading. It builds dependency chains for a given change type
 * from base and loaded identifier lists. It also answers whether a dependency is satisfied and
 * lists or counts an extension's known dependencies. SolveOrphanedDependencies returns its working
 * list through an out parameter.
 */
namespace Launcher.Extensions
{
    using System;
    using System.Collections.Generic;
    using Launcher.Extensions.Models;
    using Utils;

    public interface IDependencyManager
    {
        event EventHandler DependencyChanged;

        event EventHandler<DependencyChangeByUnloadEventArgs> DependencyChangeByUnload;

        event EventHandler<DependencyChangeByLoadEventArgs> DependencyChangeByLoad;

        void Initialize(IExtensionManager extensionManager,
            ILoadedExtensionsManager loadManager);

        /// <summary>
        /// changeOriginators is marked NotNull. The base and currently loaded lists are the sets
        /// the chain is previewed against, and the result describes what was detected.
        /// </summary>
        DependencyDetectionResult PreviewDependencyChain(
            [NotNull]ICollection<IAddonIdentifier> changeOriginators,
            ChangeType mode,
            IList<IAddonIdentifier> baseExtensionList,
            IList<IAddonIdentifier> currentlyLoadedExtensions);

        bool IsSatisfied(DependecyInfo di);

        int GetDependiesCount(ExtensionInfo extensionInfo);

        IEnumerable<DependencyNode> GetKnownDependies(ExtensionInfo extensionInfo);

        void Recalculate();

        IList<IAddonIdentifier> CreateDependencyChain(IAddonIdentifier identifierThatCausedLoad,
            ChangeType mode,
            List<IAddonIdentifier> baseExtensionList);

        /// <returns> <c>true</c> for solved dependencies in base <see cref="HandleDependenciesInAvailableExtensions"/></returns>
        bool SolveOrphanedDependencies(
            ICollection<ExtensionInfo> extentsionsMat,
            out List<IAddonIdentifier> tempList,
            IList<IAddonIdentifier> currentlyLoadedExtensions);

        IList<IAddonIdentifier> HandleDependenciesInAvailableExtensions(IList<IAddonIdentifier> baseExtensionList);

        void Notify();
    }
}
