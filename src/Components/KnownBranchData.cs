namespace Launcher.Components
{
    /// <summary>
    /// A Steam branch of the game and the name shown for it.
    /// </summary>
    public class KnownBranchData
    {
        public string SteamBranchName { get; set; }

        public string DisplayName { get; set; }
    }
}
