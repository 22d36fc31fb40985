using System.Windows;
using Launcher.Extensions.ViewModels;

namespace Launcher.Views
{
    /// <summary>
    /// Asks whether a local mod is only removed from the list or also deleted from the disk.
    /// </summary>
    public partial class DeleteLocalAddonMessageBox : Window
    {
        private DeleteLocalAddonResult _result = DeleteLocalAddonResult.Cancel;

        public DeleteLocalAddonMessageBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The mod asked about; the dialog shows it.
        /// </summary>
        internal ExtensionViewModel Extension
        {
            get { return (ExtensionViewModel)DataContext; }
            set { DataContext = value; }
        }

        /// <summary>
        /// Shows the dialog and returns the choice; closing it otherwise gives Cancel.
        /// </summary>
        public DeleteLocalAddonResult ShowModal()
        {
            ShowDialog();
            return _result;
        }

        private void RemoveButton_OnClick(object sender, RoutedEventArgs e)
        {
            _result = DeleteLocalAddonResult.Remove;
            Close();
        }

        private void RemoveAndDeleteButton_OnClick(object sender, RoutedEventArgs e)
        {
            _result = DeleteLocalAddonResult.RemoveAndDeleteFile;
            Close();
        }
    }
}
