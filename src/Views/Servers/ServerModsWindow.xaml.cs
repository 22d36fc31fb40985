/*
 * Shows a server's mod list with ServerModsListViewModel as its DataContext. The window closes
 * itself when the view model raises RequestClose, and a hyperlink click passes its absolute URL to
 * BrowserUtils.TryOpenUrl.
 */
namespace Launcher.Views.Servers
{
    using System;
    using System.Windows.Navigation;
    using Launcher.ViewModels.Servers;
    using SharedResources.Controls;
    using Utils;

    /// <summary>Interaction logic for ServerModsWindow.xaml</summary>
    internal partial class ServerModsWindow : CompositeDialogWindow
    {
        public ServerModsWindow(ServerModsListViewModel viewModel)
        {
            viewModel.RequestClose += this.ViewModelOnRequestClose;
            this.InitializeComponent();
            this.DataContext = viewModel;
        }

        private void ViewModelOnRequestClose(object sender, EventArgs eventArgs)
        {
            this.Close();
        }

        /// <summary>
        /// The find and download actions open their page in the browser.
        /// </summary>
        private void Hyperlink_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            BrowserUtils.TryOpenUrl(e.Uri.AbsoluteUri);
            // Marking the event handled keeps it from bubbling on to other RequestNavigate
            // handlers further up the element tree.
            e.Handled = true;
        }
    }
}
