using System.Windows;
using System.Windows.Controls;

namespace Launcher.Controls
{
    /// <summary>
    ///     User Control for Overlays that need to be rendered on top of mods
    /// </summary>
    public partial class AddonManagementOverlays : UserControl
    {
        /// <summary>
        /// Loads the overlay markup; the control has no code-behind logic of its own.
        /// </summary>
        public AddonManagementOverlays()
        {
            InitializeComponent();
        }
    }
}
