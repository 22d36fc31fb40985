/*
 * Code-behind only: the constructor loads the control's XAML-defined content through
 * InitializeComponent, with no further logic.
 */
using System.Windows.Controls;

namespace Launcher.Controls
{
    /// <summary>
    /// Interaction logic for MainWindowProgressBarControl.xaml
    /// </summary>
    public partial class MainWindowProgressBarControl : UserControl
    {
        public MainWindowProgressBarControl()
        {
            InitializeComponent();
        }
    }
}
