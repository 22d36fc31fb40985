/*
 * Supplies the fixed 32-bit, 64-bit and BattlEye executable names used when probing for the game.
 */
namespace Launcher
{
    public class GameLocatorSettingsFactory : IGameLocatorSettingsFactory
    {
        public GameLocatorSettings Create()
        {
            return new GameLocatorSettings("Arma3.exe", "Arma3_x64.exe", "Arma3BattlEye.exe");
        }
    }
}
