/*
 * Code-behind for a toolbar user control; its constructor only loads the content defined in XAML
 * and adds no behaviour.
 */
using System.Windows.Controls;

namespace Launcher.Controls
{
    /// <summary>
    /// Interaction logic for AddonManagementDevToolbar.xaml
    /// </summary>
    public partial class AddonManagementDevToolbar : UserControl
    {
        public AddonManagementDevToolbar()
        {
            InitializeComponent();
        }
    }
}
