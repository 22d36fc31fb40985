using SharedResources.Mvvm;

namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// The password asked for before joining a server that requires one.
    /// </summary>
    public class ServerPasswordViewModel : ViewModel
    {
        private string _password;

        public ServerPasswordViewModel(ServerRowViewModel server)
        {
            Server = server;
        }

        public ServerRowViewModel Server { get; private set; }

        public string Password
        {
            get { return _password; }
            set { SetValue(ref _password, value); }
        }
    }
}
