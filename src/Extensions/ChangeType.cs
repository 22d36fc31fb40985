namespace Launcher.Extensions
{
    /// <summary>
    /// Describes what caused a change to the loaded list, and the dependency resolution uses it to
    /// decide what to add or remove.
    /// </summary>
    public enum ChangeType
    {
        Add,
        Remove,
        Clear,

        /// <summary>
        /// Process is about to load or is loading all available extensions.
        /// </summary>
        LoadAll,

        /// <summary>
        /// Process is about to load or is loading some extensions.
        /// </summary>
        LoadBatch,

        Refresh,
    }
}
