using System;
using System.Windows;
using Launcher.ViewModels;

namespace Launcher.Extensions.ViewModels
{
    /// <summary>
    /// Asks which missing or unloaded dependencies to subscribe to and load; closes when the view
    /// model asks to.
    /// </summary>
    public partial class DependencyLoadWindow : Window
    {
        public DependencyLoadWindow(DependencyLoadViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
            viewModel.RequestClose += (sender, args) => Close();
        }
    }
}
