/*
 * A text status distinguished from StringModStatus only by its type.
 */
namespace Launcher.ViewModels
{
	public class SteamIsOnlineReadyToPlay : StringModStatus
	{
		public SteamIsOnlineReadyToPlay(string text) : base(text) {}
	}
}
