// Stand-in for the maker's SharedResources library (not available).
// Holds CompositeDialogWindow: the base window of the launcher's composed message boxes
// (content from XAML, view model as DataContext).

using System.Windows;

namespace SharedResources.Controls
{
    /// <summary>
    /// A dialog window: not in the taskbar, centred on its owner. Its content comes from the
    /// derived window's XAML; it closes when the derived window calls Close.
    /// </summary>
    public class CompositeDialogWindow : Window
    {
        public CompositeDialogWindow()
        {
            ShowInTaskbar = false;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
        }
    }
}
