namespace Launcher.Extensions
{
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Threading.Tasks;
    using Models;
    using Utils;

    /// <summary>
    /// Manages list of actual mods loaded in game.
    /// </summary>
    /// <remarks> This object can be accessed from the UI thread. Exception are calls of
    /// this object from IExtensionManager notifications. This may result in exceptions when
    /// collection is visible in the UI thread. For the UI this must be refactored.</remarks>
    public interface ILoadedExtensionsManager
    {
        event NotifyCollectionChangedEventHandler LoadedExtensionsListChanged;

        IEnumerable<IAddonIdentifier> LoadedExtensions { get;  }

        /// <summary>
        /// The position of the mod in the game's load order.
        /// </summary>
        int GetLoadOrder([NotNull]IAddonIdentifier identifier);

        bool IsLoaded([NotNull]IAddonIdentifier identifier);

        IReadOnlyList<IAddonIdentifier> GetLoadedExtensions();

        /// <summary>
        /// Set may still resolve dependencies, while SetExactly applies the given list as it is.
        /// </summary>
        Task Set(IEnumerable<IAddonIdentifier> loadedAddonPublishedIds);
        Task SetExactly(IEnumerable<IAddonIdentifier> loadedAddonPublishedIds);

        void Load(ExtensionInfo extension);

        void LoadAll();

        void Unload(ExtensionInfo extension);

        void UnloadAll();

        /// <summary>
        /// Moves movedExtension to the position of targetExtension in the load order.
        /// </summary>
        void Change(
            ExtensionInfo movedExtension,
            ExtensionInfo targetExtension);
        /// <summary>
        /// Await this after changing the list, before you read the list back.
        /// </summary>
        Task WaitForLoadedListUpdate();

        void LoadExtensions(IList<IAddonIdentifier> addedItemsToLoad);

        /// <summary>
        /// The function supplies the extensions that are currently available for loading.
        /// </summary>
        void Initialize(System.Func<IEnumerable<ExtensionInfo>> func);

        void HandleLazyLoad(NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs);

        /// <summary>
        /// Loads the given identifiers once they turn up in the available list.
        /// </summary>
        void RequestLazyLoad(IEnumerable<IAddonIdentifier> identifiers);
    }
}
