using System.Windows;

namespace Launcher.Views
{
    /// <summary>
    /// Lists the mods that can't be loaded and asks what to do; the choice stays in the view
    /// model, which closes the window.
    /// </summary>
    public partial class ModsNotLoadableMessageBox : Window
    {
        public ModsNotLoadableMessageBox(ModsNotLoadableMessageBoxViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
            viewModel.RequestClose += (sender, args) => Close();
        }
    }
}
