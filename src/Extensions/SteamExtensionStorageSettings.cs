namespace Launcher.Extensions
{
    /// <summary>
    /// Folder paths used by the store-backed mod storage; none is checked for null here.
    /// </summary>
    public class SteamExtensionStorageSettings
    {
        public SteamExtensionStorageSettings()
        {
        }

        /// <summary>
        /// Gets or sets the mod folder.
        /// </summary>
        public string ModFolder { get; set; }

        /// <summary>
        /// Gets or sets the image cache folder.
        /// </summary>
        public string ImageCacheFolder { get; set; }

        /// <summary>
        /// Gets or sets the game root folder.
        /// </summary>
        public string GameRootFolder { get; set; }
    }
}
