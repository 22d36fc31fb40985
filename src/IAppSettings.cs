using Launcher.Properties;

namespace Launcher
{
    /// <summary>
    /// The application settings and the preset settings, loaded together.
    /// </summary>
    public interface IAppSettings
    {
        IApplicationSettings ApplicationSettings { get; }

        IPresetSettings PresetSettings { get; }

        /// <summary>
        /// Carries stored settings of an earlier version over; a failure resets both stores.
        /// </summary>
        void LoadSettings();
    }
}
