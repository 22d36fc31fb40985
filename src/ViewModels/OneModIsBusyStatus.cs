/*
 * Progress-bar status that holds only a settable progress value.
 */
namespace Launcher.ViewModels
{
	public class OneModIsBusyStatus : IProgressBarStatus
	{
		public double Progress { get; set; }
	}
}
