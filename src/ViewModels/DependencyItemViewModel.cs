using Launcher.Extensions.Models;
using SharedResources;
using SharedResources.Mvvm;

namespace Launcher.ViewModels
{
    /// <summary>
    /// One dependency in the dependency list of a mod: whether it is subscribed and loaded, and
    /// whether the user picked it to be fixed.
    /// </summary>
    public class DependencyItemViewModel : ViewModel
    {
        public DependencyItemViewModelState State { get { return GetValue<DependencyItemViewModelState>(StateProperty); } set { SetValue(StateProperty, value); } }
        private readonly NotifyingProperty<DependencyItemViewModelState> StateProperty = N.Create<DependencyItemViewModelState>("State", DependencyItemViewModelState.Ok);

        public bool IsChecked { get { return GetValue<bool>(IsCheckedProperty); } set { SetValue(IsCheckedProperty, value); } }
        private readonly NotifyingProperty<bool> IsCheckedProperty = N.Create<bool>("IsChecked", false);

        public bool IsCheckable { get { return GetValue<bool>(IsCheckableProperty); } set { SetValue(IsCheckableProperty, value); } }
        private readonly NotifyingProperty<bool> IsCheckableProperty = N.Create<bool>("IsCheckable", false);

        public bool IsSubscribed { get { return GetValue<bool>(IsSubscribedProperty); } set { SetValue(IsSubscribedProperty, value); } }
        private readonly NotifyingProperty<bool> IsSubscribedProperty = N.Create<bool>("IsSubscribed", false);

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

        public bool WasMissing { get { return GetValue<bool>(WasMissingProperty); } set { SetValue(WasMissingProperty, value); } }
        private readonly NotifyingProperty<bool> WasMissingProperty = N.Create<bool>("WasMissing", false);

        public IAddonIdentifier Identifier { get; set; }

        public string DisplayName { get; set; }

        public string AuthorName { get; set; }

        public string Url { get; set; }

        public ulong Size { get; set; }

        public ExtensionInfo Extension { get; set; }

        /// <summary>
        /// New items start checked.
        /// </summary>
        public DependencyItemViewModel(IAddonIdentifier identifier, string displayName, string authorName, string url, ulong size)
        {
            IsChecked = true;
            Identifier = identifier;
            DisplayName = displayName;
            AuthorName = authorName;
            Url = url;
            Size = size;
        }

        /// <summary>
        /// An item for an extension that is present, so it counts as subscribed.
        /// </summary>
        internal static DependencyItemViewModel FromExtension(ExtensionInfo ex)
        {
            return new DependencyItemViewModel(ex.Identifier, ex.DisplayName, ex.Author, ex.Url, ex.FileSystemSpaceRequired) { IsChecked = true, IsSubscribed = true, WasMissing = false, Extension = ex };
        }
    }
}
