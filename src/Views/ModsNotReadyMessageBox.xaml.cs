/*
 * Dialog window that shows a ModsNotReadyMessageBoxViewModel and closes when that view model
 * raises RequestClose. The parameterless constructor only loads the XAML, leaving no view model
 * and no DataContext.
 */
namespace Launcher.Views
{
    using System;
    using SharedResources.Controls;

    /// <summary>Interaction logic for ModsNotReadyMessageBox.xaml</summary>
    public partial class ModsNotReadyMessageBox : CompositeDialogWindow
    {
        private readonly ModsNotReadyMessageBoxViewModel _viewModel;

        public ModsNotReadyMessageBox()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Ctor.
        /// Assign DataContext of this window.
        /// </summary>
        /// <param name="viewModel">My viewmodel.</param>
        public ModsNotReadyMessageBox(ModsNotReadyMessageBoxViewModel viewModel)
        {
            _viewModel = viewModel;
            // The view model raises RequestClose from both of its commands and when its Setup
            // auto-resolves every item. The window never unsubscribes.
            _viewModel.RequestClose += this.ViewModelOnRequestClose;
            this.InitializeComponent();
            // This is set after InitializeComponent so the XAML bindings resolve against the view
            // model.
            this.DataContext = _viewModel;
        }

        private void ViewModelOnRequestClose(object sender, EventArgs eventArgs)
        {
            // The outcome stays in the view model's NotReadyItemActionResult after the window
            // closes.
            this.Close();
        }
    }
}
