/*
 * Thin wrappers that hand one fixed app id to the Utils.Steam protocol helpers, to open the
 * workshop filtered by the Mod tag, validate the game, or list a given user's workshop items.
 */
using Utils.Steam;

namespace Launcher.Components
{
    public static class Arma3SteamProtocolCommands
    {
        private const int ArmaAppId = 107410;
        private const string ModTag = "Mod"; 

        public static void OpenWorkshopWithModTag()
        {
            ProtocolCommands.OpenGameworkshopWithRequiredTags(ArmaAppId, ModTag);
        }

        public static void ValidateArma3()
        {
            ProtocolCommands.ValidateGame(ArmaAppId);
        }

        public static void OpenUsersWorkshopItems(ulong steamId)
        {
            ProtocolCommands.OpenUsersWorkshopItems(steamId, ArmaAppId);
        }
    }
}
