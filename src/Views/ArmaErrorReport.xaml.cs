/*
 * Shows a game error report with the given view model as its DataContext, and closes the window
 * whenever that view model raises RequestClose.
 */
namespace Launcher.Views
{
    using System;
    using Launcher.ViewModels;
    using Utils;

    /// <summary>
    /// Interaction logic for ArmaErrorReport.xaml
    /// </summary>
    public partial class ArmaErrorReport
    {
        public ArmaErrorReport([NotNull] GameErrorReportViewModel vm)
        {
            if (vm == null) throw new ArgumentNullException("vm");
            this.InitializeComponent();
            this.DataContext = vm;
            vm.RequestClose += (sender, args) => { this.Close(); };
        }
    }
}
