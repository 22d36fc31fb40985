/*
 * Status types for Steam and mod-update states, each passing only its display text to
 * StringModStatus, so the class itself is what tells one state from another.
 */
namespace Launcher.ViewModels
{
    public class PBWaitingForSteamToDownloadUpdateModsStatus : StringModStatus
    {
        public PBWaitingForSteamToDownloadUpdateModsStatus(string text): base(text) {}
    }

    public class SteamIsOnlineModsUpToDateStatus : StringModStatus
    {
        public SteamIsOnlineModsUpToDateStatus(string text) : base(text) { }
    }

    public class SteamNotRunningStatus : StringModStatus
    {
        public SteamNotRunningStatus(string text) : base(text) { }
    }

    public class SteamOfflineStatus : StringModStatus
    {
        public SteamOfflineStatus(string text) : base(text) { }
    }
}
