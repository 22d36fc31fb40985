/*
 * A text status that adds nothing to its StringModStatus base.
 */
namespace Launcher.ViewModels
{
	public class LoadingDataStatus: StringModStatus
	{
		public LoadingDataStatus(string text) : base(text) {}
	}
}
