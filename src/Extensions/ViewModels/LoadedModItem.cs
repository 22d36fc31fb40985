namespace Launcher.Extensions.ViewModels
{
    /// <summary>
    /// A loaded mod as passed to the game: its name for messages and its folder.
    /// </summary>
    public class LoadedModItem
    {
        public string DisplayName { get; private set; }

        public string Path { get; private set; }

        public LoadedModItem(string displayName, string path)
        {
            DisplayName = displayName;
            Path = path;
        }
    }
}
