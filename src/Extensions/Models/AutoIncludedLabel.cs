namespace Launcher.Extensions.Models
{
    /// <summary>
    /// Represents a label displayed on an extension if it was loaded via a watched folder.
    /// </summary>
    public class AutoIncludedLabel : ExtensionLabel
    {
        /// <summary>
        /// Records which watched folder caused the extension to be included.
        /// </summary>
        public AutoIncludedLabel(string watchedFolder)
        {
            WatchedFolder = watchedFolder;
        }

        public string WatchedFolder { get; set; }
    }
}
