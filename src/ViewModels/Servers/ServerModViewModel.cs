/*
 * A view model holding one server mod's name, optional Steam id and hash.
 */
using SharedResources.Mvvm;

namespace Launcher.ViewModels.Servers
{
    public class ServerModViewModel : ViewModel
    {
        public string ModName { get; set; }
        public ulong? SteamId { get; set; }
        public string Hash { get; set; }
    }
}
