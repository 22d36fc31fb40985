/*
 * A text status distinguished from StringModStatus only by its type.
 */
namespace Launcher.ViewModels
{
	public class PBWaitingForSteamToDownloadUpdateModsNoUgcStatus : StringModStatus
	{
		public PBWaitingForSteamToDownloadUpdateModsNoUgcStatus(string text) : base(text) {}
	}
}
