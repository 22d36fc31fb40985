/*
 * Code-behind for one row in a preset list, whose DataContext is a PresetViewModel. Starting an
 * edit hides the parent's save-as UI and switches every preset in the parent list to read-only. It
 * then puts this row's preset into edit mode and seeds the name box from the select button's
 * caption. Pressing Return pushes the typed name into its binding and runs the confirm button's
 * command, and clicking confirm forces a layout pass.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Launcher.ViewModels;

namespace CustomControls {
    public partial class PresetLineControl {
        /// <summary>
        /// Registered with a null default so the decorator can be supplied by binding from XAML.
        /// </summary>
        public static readonly DependencyProperty AdornerDecoratorProperty =
            DependencyProperty.Register("AdornerDecorator",
                typeof (AdornerDecorator),
                typeof (PresetLineControl),
                new PropertyMetadata(null));

        public AdornerDecorator AdornerDecorator {
            get { return (AdornerDecorator) GetValue(AdornerDecoratorProperty); }
            set { SetValue(AdornerDecoratorProperty, value); }
        }

        public PresetLineControl() {
            InitializeComponent();
        }

        private PresetViewModel ViewModel => (PresetViewModel) DataContext;

        private void EditButton_OnClick(object sender, RoutedEventArgs e) {
            PresetViewModel vm = ViewModel;
            vm.ParentViewModel.SaveAsVisible = false;

            // If this preset is in the parent's list, the loop also sets it to ReadOnly, so the
            // Edit assignment must come after the loop.
            foreach (PresetViewModel pvm in vm.ParentViewModel.Presets) {
                pvm.EditMode = Launcher.Presets.EditMode.ReadOnly;
            }
            vm.EditMode = Launcher.Presets.EditMode.Edit;
            // The cast assumes the select button's content is a string; the name box starts with
            // the current caption selected.
            NameTextBox.Text = (string) SelectButton.Content;
            NameTextBox.SelectAll();
            NameTextBox.Focus();
        }

        private void NameTextBox_OnKeyUp(object sender, KeyEventArgs e) {
            if (e.Key == Key.Return) {
                // The source is updated before the command runs so it sees the typed name whatever
                // the binding's update trigger is.
                var be = NameTextBox.GetBindingExpression(TextBox.TextProperty);
                be?.UpdateSource();
                if (ConfirmRenameButton.Command.CanExecute(ViewModel))
                    ConfirmRenameButton.Command.Execute(ViewModel);
            }
        }

        private void ConfirmRenameButton_OnClick(object sender, RoutedEventArgs e) {
            // Forces an immediate arrange and layout so the row reflects the rename without
            // waiting for the next layout pass.
            InvalidateArrange();
            UpdateLayout();
        }
    }
}
