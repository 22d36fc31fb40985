/*
 * Text-only status that adds nothing to StringModStatus except its own type.
 */
using SharedResources.Mvvm;

namespace Launcher.ViewModels
{
	public class PBWaitingForSteamToDownloadInstallModsStatus : StringModStatus
	{
		public PBWaitingForSteamToDownloadInstallModsStatus(string text)
			: base(text)
		{
		}
	}
}
