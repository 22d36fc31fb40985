/*
 * Pairs one mod with the reason it cannot be loaded, as one row of the not-loadable dialog.
 */
using Launcher.Extensions.Models;
using SharedResources;
using SharedResources.Mvvm;

namespace Launcher.Views
{
	public class NotReadyItemViewModel : ViewModel
	{
		public ExtensionInfo Extension
		{
			get { return GetValue(ExtensionProperty); }
			set { SetValue(ExtensionProperty, value, true); }
		}
		private readonly NotifyingProperty<ExtensionInfo> ExtensionProperty = N.Create(() => default(NotReadyItemViewModel).Extension);

		public NotReadyReason NotReadyReason
		{
			get { return GetValue(NotReadyReasonProperty); }
			set { SetValue(NotReadyReasonProperty, value, true); }
		}
		/// <summary>
		/// Holds None until the constructor sets the reason given by the caller.
		/// </summary>
		private readonly NotifyingProperty<NotReadyReason> NotReadyReasonProperty = N.Create(() => default(NotReadyItemViewModel).NotReadyReason, NotReadyReason.None);

		public NotReadyItemViewModel(ExtensionInfo extension, NotReadyReason notReadyReason)
		{
			NotReadyReason = notReadyReason;
			Extension = extension;
		}
	}
}
