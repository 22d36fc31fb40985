using System.ComponentModel;
using SharedResources;

namespace Launcher.ViewModels
{
    /// <summary>
    /// Switches the status area between the main progress bar (index 0) and the BattlEye bar
    /// (index 1).
    /// </summary>
    public interface IUniversalProgressBarViewModel : INotifyPropertyChanged
    {
        int SelectedIndex { get; set; }

        RelayCommand PreviousStatusBar { get; }

        RelayCommand NextStatusBar { get; }
    }
}
