/*
 * Code-behind that only loads the list header control's XAML content in its constructor.
 */
using System.Windows.Controls;

namespace Launcher.Controls
{
    public partial class AddonManagementListHeader : UserControl
    {
        public AddonManagementListHeader()
        {
            InitializeComponent();
        }
    }
}
