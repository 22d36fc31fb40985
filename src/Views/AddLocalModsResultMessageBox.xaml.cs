using System.Windows;

namespace Launcher.Views
{
    /// <summary>
    /// Interaction logic for AddLocalModsResultMessageBox.xaml
    /// </summary>
    public partial class AddLocalModsResultMessageBox : Window
    {
        public AddLocalModsResultMessageBox()
        {
            InitializeComponent();
        }
    }
}
