namespace Launcher
{
    /// <summary>
    /// Folders the launcher keeps its data in.
    /// </summary>
    public interface IKnownPathsService
    {
        /// <summary>
        /// The launcher's folder under the user's local application data.
        /// </summary>
        string AppDataFolderPath { get; }

        /// <summary>
        /// The folder the launcher writes its logs to.
        /// </summary>
        string LauncherLogsFolderPath { get; }

        /// <summary>
        /// The Launcher folder next to the executable.
        /// </summary>
        string ProgramDataDirectory { get; }
    }
}
