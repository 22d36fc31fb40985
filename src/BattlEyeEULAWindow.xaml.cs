/*
 * Builds the EULA view model and closes the window with the dialog result that the view model
 * passes in its close request.
 */
using SharedResources.Mvvm;

using Launcher.ViewModels;

namespace Launcher {
    public partial class BattlEyeEULAWindow
    {
        public BattlEyeEULAWindow()
        {
            var viewModel = new BattlEyeEULAViewModel();
            viewModel.RequestClose += (o, args) =>
                {
                    // Setting DialogResult only works on a window shown with ShowDialog.
                    DialogResult = args.DialogResult;
                    Close();
                };
            DataContext = viewModel;

            this.InitializeComponent();
        }
    }
}
