using SharedResources.Mvvm;

namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// The address, port and password typed in the direct-connect window.
    /// </summary>
    public class DirectConnectViewModel : ViewModel
    {
        private string _serverAddress;
        private int? _port;
        private string _password;

        public string ServerAddress
        {
            get { return _serverAddress; }
            set { SetValue(ref _serverAddress, value); }
        }

        /// <summary>
        /// Null when no port was typed (the game's default port is used).
        /// </summary>
        public int? Port
        {
            get { return _port; }
            set { SetValue(ref _port, value); }
        }

        /// <summary>
        /// Null when no password was typed.
        /// </summary>
        public string Password
        {
            get { return _password; }
            set { SetValue(ref _password, string.IsNullOrEmpty(value) ? null : value); }
        }
    }
}
