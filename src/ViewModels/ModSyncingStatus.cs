/*
 * Text-only status that adds nothing to StringModStatus except its own type.
 */
namespace Launcher.ViewModels
{
	public class ModSyncingStatus : StringModStatus
	{
		public ModSyncingStatus(string text) : base(text)
		{
		}
	}
}
