using System.ComponentModel;

namespace Launcher.ViewModels.Parameters
{
    /// <summary>
    /// One entry of the parameters page: a game switch with its texts, its group and whether it
    /// is used. Its string form (ToString) is its part of the game's command line.
    /// </summary>
    public interface IBasicParameterDefinition : INotifyPropertyChanged
    {
        /// <summary>
        /// Name the entry is known by (favourites file, lookups): the surrogate name when it has
        /// one, else the switch.
        /// </summary>
        string Id { get; }

        string DisplayText { get; }

        /// <summary>
        /// The switch without its leading dash, e.g. "skipIntro"; empty or null for entries that
        /// are not a switch.
        /// </summary>
        string CommandLineParameter { get; }

        ParameterGroup Group { get; }

        /// <summary>
        /// Platforms the switch applies to; null means every platform.
        /// </summary>
        GamePlatform[] SupportedPlatforms { get; }

        bool IsFavorite { get; set; }

        bool IsVisible { get; }

        bool IsEnabled { get; set; }

        /// <summary>
        /// The entry counts as used whether or not it is enabled.
        /// </summary>
        bool IsAlwaysPresent { get; }

        /// <summary>
        /// The entry never reaches the command line.
        /// </summary>
        bool Ignore { get; }
    }
}
