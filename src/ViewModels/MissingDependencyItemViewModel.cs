/*
 * Shows one missing dependency with its Steam details and subscribes to it on demand. Identifier
 * must be a SteamAddonIdentifier, because the Subscribe command casts it before calling the Steam
 * facade.
 */
using System.Windows.Input;
using Launcher.Extensions.Models;
using Launcher.Steam;
using SharedResources;
using SharedResources.Mvvm;

namespace Launcher.ViewModels
{
	public class MissingDependencyItemViewModel : ViewModel
	{
		private readonly ILauncherSteamFacade _steamFacade;

		public bool IsSubscribed
		{
			get { return GetValue(IsSubscribedProperty); }
			set { SetValue(IsSubscribedProperty, value); }
		}
		private readonly NotifyingProperty<bool> IsSubscribedProperty = N.Create(() => default(MissingDependencyItemViewModel).IsSubscribed, false);

		public string DisplayName { get; set; }
		public string AuthorName { get; set; }
		public string Url { get; set; }
		public ulong Size { get; set; }
		public IAddonIdentifier Identifier { get; set; }

		public ICommand Subscribe { get; set; }

		public MissingDependencyItemViewModel(IAddonIdentifier identifier, string displayName, string authorName, string url, ulong size, ILauncherSteamFacade steamFacade)
		{
			_steamFacade = steamFacade;
			DisplayName = displayName;
			AuthorName = authorName;
			Url = url;
			Size = size;
			Identifier = identifier;
			Subscribe = new RelayCommand(async () =>
			{
				var result = await _steamFacade.SubscribeAsync(((SteamAddonIdentifier)Identifier).PublishId);
				// Only a successful subscription sets IsSubscribed. A false result leaves it
				// unchanged, unlike the batch command, which copies the result directly.
				if (result)
				{
					IsSubscribed = true;
				}
			});
		}
	}
}
