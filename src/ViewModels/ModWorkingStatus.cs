/*
 * Text-only status that adds nothing to StringModStatus except its own type.
 */
namespace Launcher.ViewModels
{
	public class ModWorkingStatus : StringModStatus
	{
		public ModWorkingStatus(string text)
			: base(text)
		{ }
	}
}
