/*
 * Marks corrupted installed mods, and its Progress stays 0 because the constructor sets nothing.
 */
namespace Launcher.ViewModels
{
    internal class ModsCorruptedStatus: IProgressBarStatus
    {
        public double Progress { get; set; }

        public ModsCorruptedStatus()
        {

        }
    }
}
