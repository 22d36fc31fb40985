namespace Launcher.Presets
{
    using System.Collections.Generic;

    /// <summary>
    /// Allows to load, unload and save presets.
    /// </summary>
    public interface IPresetManager
    {
        /// <summary>
        /// Loads list of presets.
        /// </summary>
        IEnumerable<PresetInfo> LoadPresets();

        /// <summary>
        /// Loads content of one preset.
        /// </summary>
        PresetInfo LoadPreset(string presetName);

        /// <summary>
        /// Saves content of one preset.
        /// </summary>
        void SavePreset(PresetInfo dto);

        /// <summary>
        /// Removes preset.
        /// </summary>
        void RemovePreset(PresetInfo dto);

        /// <summary>
        /// Saves default preset state.
        /// </summary>
        void SaveDefaultPreset(PresetInfo dto);

        /// <summary>
        /// Loads default preset state.
        /// </summary>
        PresetInfo LoadDefaultPreset();

    }
}
