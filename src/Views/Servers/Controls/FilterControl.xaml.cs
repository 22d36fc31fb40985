using System.Windows.Controls;

namespace Launcher.Views.Servers.Controls
{
    /// <summary>
    ///     Interaction logic for FilterControl.xaml
    /// </summary>
    public partial class FilterControl : UserControl
    {
        /// <summary>
        /// Filter panel for the server browser; its behaviour lives in the XAML and its bindings.
        /// </summary>
        public FilterControl()
        {
            this.InitializeComponent();
        }
    }
}
