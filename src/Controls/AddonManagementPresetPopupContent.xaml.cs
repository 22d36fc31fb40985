/*
 * Makes Return in the save text box commit its text to the binding and then run the save button's
 * command.
 */
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace Launcher.Controls
{
    /// <summary>
    ///     Interaction logic for AddonManagementPresetPopupContent.xaml
    /// </summary>
    public partial class AddonManagementPresetPopupContent : UserControl
    {
        public AddonManagementPresetPopupContent()
        {
            InitializeComponent();
        }

        private void SaveTextBox_OnKeyUp(object sender, KeyEventArgs e)
        {
            if(e.Key == Key.Return)
            {
                // TextBox text bindings update their source on focus loss by default, so the value
                // is pushed first for the command to see the typed text.
                BindingExpression expression = SaveTextBox.GetBindingExpression(TextBox.TextProperty);
                if(expression != null)
                    expression.UpdateSource();

                if(SaveButton.Command.CanExecute(null))
                    SaveButton.Command.Execute(null);
            }
        }
    }
}
