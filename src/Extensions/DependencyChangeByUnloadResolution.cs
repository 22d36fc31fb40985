namespace Launcher.Extensions
{
    /// <summary>
    /// The user's choice when unloading a mod would break other mods that depend on it.
    /// </summary>
    public enum DependencyChangeByUnloadResolution
    {
        /// <summary>
        /// Cancel leaves the loaded list exactly as it was.
        /// </summary>
        Cancel,

        /// <summary>
        /// Unload dependent extensions, but leave dependency. This may cause invalid dependency in loaded list.
        /// </summary>
        Unload,

        /// <summary>
        /// Load all available
        /// </summary>
        UnloadAll,

        /// <summary>
        /// Load selected dependencies
        /// </summary>
        UnloadSelected
    }
}
