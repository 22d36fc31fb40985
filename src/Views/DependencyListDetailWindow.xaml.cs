using System.Windows;
using Launcher.ViewModels;

namespace Launcher.Views
{
    /// <summary>
    /// Lists a mod's dependencies with their state; closes when the view model asks to.
    /// </summary>
    public partial class DependencyListDetailWindow : Window
    {
        public DependencyListDetailWindow(DependencyListDetailViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
            viewModel.RequestClose += (sender, args) => Close();
        }
    }
}
