using System.Windows;
using System.Windows.Controls;

namespace Launcher.Controls {
    /// <summary>
    /// Логика взаимодействия для TestDialog.xaml
    /// </summary>
    public partial class TestDialog : ModalDialogUserControl {
        public TestDialog() {
            InitializeComponent();
        }
    }
}
