/*
 * Holds the three executable file names the probe looks for; only the 64-bit name can be changed
 * after construction.
 */
namespace Launcher
{
    public class GameLocatorSettings
    {
        public string GameExecutableName { get; private set; }

        public string GameExecutableName64 { get; set; }

        public string BattlEyeExecutableName { get; private set; }

        public GameLocatorSettings(string gameExecutableName, string gameExecutableName64, string battlEyeExecutableName)
        {
            GameExecutableName = gameExecutableName;
            GameExecutableName64 = gameExecutableName64;
            BattlEyeExecutableName = battlEyeExecutableName;
        }
    }
}
