using System.Windows.Controls;

namespace Launcher.Controls
{
    /// <summary>
    /// Base of a control shown as the content of a modal dialog (the host side is
    /// <see cref="IModalDialogHost"/>). Derived controls get their content from their XAML.
    /// </summary>
    public class ModalDialogUserControl : UserControl
    {
    }
}
