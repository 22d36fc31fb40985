using System.Windows;

namespace Launcher.ViewModels
{
    /// <summary>
    /// Asks what to do with the mods that depend on the ones being unloaded; closes when the view
    /// model asks to.
    /// </summary>
    public partial class DependencyUnloadWindow : Window
    {
        public DependencyUnloadWindow(DependencyUnloadViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
            viewModel.RequestClose += (sender, args) => Close();
        }
    }
}
