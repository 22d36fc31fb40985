/*
 * Code-behind of a user control whose content lives in its XAML; the constructor only loads that
 * markup.
 */
using System.Windows.Controls;

namespace Launcher.Controls
{
    /// <summary>
    /// Interaction logic for MainWindowBattlEyeStatusControl.xaml
    /// </summary>
    public partial class MainWindowBattlEyeStatusControl : UserControl
    {
        public MainWindowBattlEyeStatusControl()
        {
            InitializeComponent();
        }
    }
}
