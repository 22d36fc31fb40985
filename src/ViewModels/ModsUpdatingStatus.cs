/*
 * Text-only status that adds nothing to StringModStatus except its own type.
 */
using SharedResources.Mvvm;

namespace Launcher.ViewModels
{
	public class ModsUpdatingStatus : StringModStatus
	{
		public ModsUpdatingStatus(string text)
			: base(text)
		{
		}
	}
}
