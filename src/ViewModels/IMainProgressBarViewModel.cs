using System.ComponentModel;

namespace Launcher.ViewModels
{
    /// <summary>
    /// The main progress bar: mod downloads, synchronisation and the Steam state.
    /// </summary>
    public interface IMainProgressBarViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Percent, 0 to 100.
        /// </summary>
        double CurrentProgress { get; }

        IProgressBarStatus Status { get; }
    }
}
