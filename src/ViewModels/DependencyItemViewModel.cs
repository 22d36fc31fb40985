using Launcher.Extensions.Models;
using SharedResources;
using SharedResources.Mvvm;

namespace Launcher.ViewModels
{
    /// <summary>
    /// One dependency in the dependency list of a mod: a load item that also tells whether it is
    /// loaded, and whether this dialog subscribed or loaded it.
    /// </summary>
    public class DependencyItemViewModel : LoadItemViewModel
    {
        public bool IsCheckable { get { return GetValue<bool>(IsCheckableProperty); } set { SetValue(IsCheckableProperty, value); } }
        private readonly NotifyingProperty<bool> IsCheckableProperty = N.Create<bool>("IsCheckable", false);

        public bool IsLoaded { get { return GetValue<bool>(IsLoadedProperty); } set { SetValue(IsLoadedProperty, value); } }
        private readonly NotifyingProperty<bool> IsLoadedProperty = N.Create<bool>("IsLoaded", false);

        /// <summary>
        /// Set when this dialog subscribed the dependency.
        /// </summary>
        public bool IsSuperSubscribed { get { return GetValue<bool>(IsSuperSubscribedProperty); } set { SetValue(IsSuperSubscribedProperty, value); } }
        private readonly NotifyingProperty<bool> IsSuperSubscribedProperty = N.Create<bool>("IsSuperSubscribed", false);

        /// <summary>
        /// Set when this dialog asked for the dependency to be loaded.
        /// </summary>
        public bool IsSuperLoaded { get { return GetValue<bool>(IsSuperLoadedProperty); } set { SetValue(IsSuperLoadedProperty, value); } }
        private readonly NotifyingProperty<bool> IsSuperLoadedProperty = N.Create<bool>("IsSuperLoaded", false);

        public DependencyItemViewModel(IAddonIdentifier identifier, string displayName, string authorName, string url, ulong size)
            : base(identifier, displayName, authorName, url, size)
        {
        }

        /// <summary>
        /// An item for an extension that is present, so it counts as subscribed.
        /// </summary>
        internal static new DependencyItemViewModel FromExtension(ExtensionInfo ex)
        {
            return new DependencyItemViewModel(ex.Identifier, ex.DisplayName, ex.Author, ex.Url, ex.FileSystemSpaceRequired) { IsChecked = true, IsSubscribed = true, WasMissing = false, Extension = ex };
        }
    }
}
