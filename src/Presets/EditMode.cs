namespace Launcher.Presets
{
    /// <summary>
    /// States of edit mode.
    /// </summary>
    public enum EditMode
    {
        /// <summary>
        /// Editing preset is not allowed.
        /// </summary>
        ReadOnly,

        /// <summary>
        /// Editing preset is allowed.
        /// </summary>
        Edit
    }
}
