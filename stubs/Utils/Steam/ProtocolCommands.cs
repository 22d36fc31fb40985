// Stand-in for the maker's Utils library (not available): ProtocolCommands, which hands steam://
// commands to the Steam client through the shell.
namespace Utils.Steam
{
    using System.Diagnostics;

    public static class ProtocolCommands
    {
        public static void OpenGameworkshopWithRequiredTags(uint appId, string tag)
        {
            Run(string.Format("steam://openurl/https://steamcommunity.com/workshop/browse/?appid={0}&requiredtags[]={1}", appId, tag));
        }

        public static void ValidateGame(uint appId)
        {
            Run("steam://validate/" + appId);
        }

        public static void OpenUsersWorkshopItems(ulong steamId, uint appId)
        {
            Run(string.Format("steam://openurl/https://steamcommunity.com/profiles/{0}/myworkshopfiles/?appid={1}", steamId, appId));
        }

        private static void Run(string command)
        {
            Process.Start(new ProcessStartInfo(command) { UseShellExecute = true });
        }
    }
}
