namespace Launcher.Extensions
{
    using System;
    using System.Collections.Specialized;
    using System.Threading.Tasks;
    using Models;
    using Properties;
    using Utils;
    using Utils.GameData;

    /// <summary>
    /// Operations over all active addons and allows their synchronization.
    /// </summary>
    public interface IExtensionManager
    {
        /// <summary>
        /// A single facade over every registered storage, whether Steam or local.
        /// </summary>
        event NotifyCollectionChangedEventHandler ExtensionsListChanged;
        event EventHandler<ExtensionPropertyChangedEventArgs> ExtensionPropertyHasChanged;
        event EventHandler Started;
        event EventHandler<ModSynchronizedArgs> ModSynchronized;
        event EventHandler<ModSynchronizedArgs> ModInstalled;

        IExtensionsCollection ObservableExtensions { get; }
        PboRegistry PboRegistry { get; }
        BisignRegistry BisignRegistry { get; }

        void Init();
        Task Run();

        /// <summary>
        /// With removeFromList set to false, the files are deleted but the entry stays in the list.
        /// </summary>
        void DeleteAddon(
            [NotNull]
            ExtensionInfo extension,
            bool removeFromList = true);

        void RemoveAddon([NotNull]ExtensionInfo extension);

        void RepairAddon([NotNull] ExtensionInfo extension);

        /// <summary>
        /// Forwards the check to the storage that owns the extension.
        /// </summary>
        IModIntegrityCheckerResult CheckExtensionIntegrity([NotNull] ExtensionInfo extension);

        bool CheckExtensionIntegrityOfAll();

        void Shutdown();

        /// <summary>
        /// Returns an instance of extension
        /// </summary>
        /// <param name="identifier">Extension identifier which can contain only a string id <see cref="ExtensionInfo.StorageType"/> of extension source.</param>
        /// <returns>A reference or null, if not found.</returns>
        ExtensionInfo Get(IAddonIdentifier identifier);

        /// <summary>
        /// Register each storage before Run, so that it takes part in startup.
        /// </summary>
        void RegisterStorage(StorageId id, IExtensionStorage storage);
    }
}
