using Launcher.Steam.Servers;

namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// One downloadable content of a server: whether the server needs it and whether it is owned
    /// here.
    /// </summary>
    public class ServerDlcItem
    {
        public Dlcs Dlc { get; set; }

        public string DlcName { get; set; }

        public bool IsRequired { get; set; }

        public bool IsOwned { get; set; }
    }
}
