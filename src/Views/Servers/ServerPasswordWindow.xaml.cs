namespace Launcher.Views.Servers
{
    using System.Windows;
    using Launcher.ViewModels.Servers;

    /// <summary>Interaction logic for ServerPasswordWindow.xaml</summary>
    public partial class ServerPasswordWindow : Window
    {
        private readonly ServerPasswordViewModel _viewModel;

        public ServerPasswordWindow(ServerPasswordViewModel viewModel)
        {
            _viewModel = viewModel;
            this.InitializeComponent();
            this.DataContext = _viewModel;
            this.Loaded += (sender, args) => PasswordBox.Focus();
        }

        /// <summary>
        /// A password box cannot be bound, so its text is handed to the view model here.
        /// </summary>
        private void JoinButton_OnClick(object sender, RoutedEventArgs e)
        {
            _viewModel.Password = PasswordBox.Password;
            this.DialogResult = true;
        }
    }
}
