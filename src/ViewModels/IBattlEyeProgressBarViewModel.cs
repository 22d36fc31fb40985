using System.ComponentModel;

namespace Launcher.ViewModels
{
    /// <summary>
    /// The status bar of a BattlEye start.
    /// </summary>
    public interface IBattlEyeProgressBarViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// True while BattlEye is preparing the game.
        /// </summary>
        bool IsActive { get; }

        /// <summary>
        /// The last status BattlEye reported; null before the first.
        /// </summary>
        BattlEyeStatusCode? Status { get; }
    }
}
