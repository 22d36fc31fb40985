namespace Launcher.Views
{
    /// <summary>
    /// Tells the player what to do when the launcher keeps waiting for the Steam client.
    /// </summary>
    public partial class FixWaitingForSteamGuideWindow
    {
        public FixWaitingForSteamGuideWindow()
        {
            InitializeComponent();
        }
    }
}
