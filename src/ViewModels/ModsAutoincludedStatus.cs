/*
 * A progress-bar status that carries only a settable progress value.
 */
namespace Launcher.ViewModels
{
	class ModsAutoincludedStatus : IProgressBarStatus
	{
		public double Progress { get; set; }
	}
}
