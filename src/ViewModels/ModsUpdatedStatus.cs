/*
 * Progress-bar status that holds only a settable progress value.
 */
namespace Launcher.ViewModels
{
	internal class ModsUpdatedStatus : IProgressBarStatus
	{
		public double Progress { get; set; }
	}
}
