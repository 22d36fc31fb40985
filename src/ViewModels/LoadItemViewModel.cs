/*
 * Represents one mod entry in a load list. State and the checked, subscribed and missing flags are
 * notifying properties for binding, while the identity, name, author, link, size and extension are
 * plain properties. FromExtension builds an entry from an ExtensionInfo, using the space it needs
 * on disk as the size and marking it subscribed and not missing.
 */
using Launcher.Extensions.Models;
using SharedResources;
using SharedResources.Mvvm;

namespace Launcher.ViewModels
{
	public class LoadItemViewModel : ViewModel
	{
		public DependencyItemViewModelState State { get { return GetValue<DependencyItemViewModelState>(StateProperty); } set { SetValue(StateProperty, value); } }
		/// <summary>
		/// Every entry starts in the Ok state until something else sets State.
		/// </summary>
		private readonly NotifyingProperty<DependencyItemViewModelState> StateProperty = N.Create<DependencyItemViewModelState>("State", DependencyItemViewModelState.Ok);

		public bool IsChecked { get { return GetValue<bool>(IsCheckedProperty); } set { SetValue(IsCheckedProperty, value); } }
		private readonly NotifyingProperty<bool> IsCheckedProperty = N.Create<bool>("IsChecked", false);

		public bool IsSubscribed { get { return GetValue<bool>(IsSubscribedProperty); } set { SetValue(IsSubscribedProperty, value); } }
		private readonly NotifyingProperty<bool> IsSubscribedProperty = N.Create<bool>("IsSubscribed", false);

		public bool WasMissing { get { return GetValue<bool>(WasMissingProperty); } set { SetValue(WasMissingProperty, value); } }
		private readonly NotifyingProperty<bool> WasMissingProperty = N.Create<bool>("WasMissing", false);

		public IAddonIdentifier Identifier { get; set; }

		public string DisplayName { get; set; }

		public string AuthorName { get; set; }

		public string Url { get; set; }

		public ulong Size { get; set; }

		public ExtensionInfo Extension { get; set; }

		public LoadItemViewModel(IAddonIdentifier identifier, string displayName, string authorName, string url, ulong size)
		{
			// The property default is false, but the constructor sets it to true, so every new
			// entry starts checked.
			IsChecked = true;
			Identifier = identifier;
			DisplayName = displayName;
			AuthorName = authorName;
			Url = url;
			Size = size;
		}

		internal static LoadItemViewModel FromExtension(ExtensionInfo ex)
		{
			// Extension is not set here and stays null.
			return new LoadItemViewModel(ex.Identifier, ex.DisplayName, ex.Author, ex.Url, ex.FileSystemSpaceRequired) {IsChecked = true, IsSubscribed = true, WasMissing = false};
		}
	}
}
