namespace Launcher.Views.Servers
{
    using System.Windows;
    using Launcher.ViewModels.Servers;

    /// <summary>Interaction logic for DirectConnectWindow.xaml</summary>
    public partial class DirectConnectWindow : Window
    {
        private readonly DirectConnectViewModel _viewModel;

        public DirectConnectWindow(DirectConnectViewModel viewModel)
        {
            _viewModel = viewModel;
            this.InitializeComponent();
            this.DataContext = _viewModel;
            if (Application.Current != null && Application.Current.MainWindow != this)
            {
                this.Owner = Application.Current.MainWindow;
            }
            this.Loaded += (sender, args) => AddressBox.Focus();
        }

        /// <summary>
        /// A password box cannot be bound, so its text is handed to the view model here; the window
        /// closes with true only when an address was typed.
        /// </summary>
        private void ConnectButton_OnClick(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(_viewModel.ServerAddress))
            {
                AddressBox.Focus();
                return;
            }
            _viewModel.ServerAddress = _viewModel.ServerAddress.Trim();
            _viewModel.Password = PasswordBox.Password;
            this.DialogResult = true;
        }
    }
}
