/*
 * Manages the toolbar's filter box, which exists twice: once beside the left buttons and once on a
 * row below them. Each size change shows one host and collapses the other. Ctrl with F or E in the
 * main window focuses whichever box is visible, and focusing or first clicking a box selects all
 * its text.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Launcher.Controls
{
    /// <summary>
    ///     Interaction logic for AddonManagementToolbar.xaml
    /// </summary>
    public partial class AddonManagementToolbar : UserControl
    {
        public AddonManagementToolbar()
        {
            InitializeComponent();

            // Hooked on the main window so the shortcut works wherever focus sits; if there is no
            // application or main window at construction, it is never hooked.
            if(Application.Current != null && Application.Current.MainWindow != null)
                Application.Current.MainWindow.KeyDown += OnKeyDown;

            FilterRightTextBox.GotKeyboardFocus += FilterBoxOnGotFocus;
            // The preview event fires before the TextBox moves the caret, so the first click can
            // become focus plus select-all.
            FilterRightTextBox.PreviewMouseLeftButtonDown += SelectivelyIgnoreMouseButton;

            FilterBottomTextBox.GotKeyboardFocus += FilterBoxOnGotFocus;
            FilterBottomTextBox.PreviewMouseLeftButtonDown += SelectivelyIgnoreMouseButton;
        }

        private void FilterBoxOnGotFocus(object sender, RoutedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            if(tb != null)
                tb.SelectAll();
        }

        private void SelectivelyIgnoreMouseButton(object sender, MouseButtonEventArgs e)
        {
            TextBox tb = sender as TextBox;
            if(tb != null)
                if(!tb.IsKeyboardFocusWithin)
                {
                    // Handling the click stops the TextBox from placing the caret and undoing the
                    // selection; Focus then raises GotKeyboardFocus, which selects all. Clicks on
                    // an already focused box pass through.
                    e.Handled = true;
                    tb.Focus();
                }
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            // The bitwise test only requires the Control flag, so Ctrl+Shift+F matches too.
            if((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                if(e.Key == Key.F || e.Key == Key.E)
                {
                    if(!IsVisible)
                        return;

                    if(FilterRightTextBox.IsVisible)
                    {
                        FilterRightTextBox.Focus();
                        FilterRightTextBox.SelectAll();
                    }
                    else if(FilterBottomTextBox.IsVisible)
                    {
                        FilterBottomTextBox.Focus();
                        FilterBottomTextBox.SelectAll();
                    }
                }
        }

        /// <summary>
        ///     Pseudo responsive layout code forces filter text box to move down if it won't fit on the top right
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrameworkElement_OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Example: 800 wide with 450 of buttons leaves 350, over 270, so the right box gets
            // min(300, 320) = 300; a gap of 290 gives 260; a gap of 270 or less moves it below.
            if(PrimaryToolbar.ActualWidth - LeftButtonsStack.ActualWidth > 270)
            {
                FilterRight.Width = Math.Min(300,
                    PrimaryToolbar.ActualWidth - LeftButtonsStack.ActualWidth - 30);
                FilterRight.Visibility = Visibility.Visible;
                FilterBottom.Visibility = Visibility.Collapsed;
            }
            else
            {
                FilterRight.Visibility = Visibility.Collapsed;
                FilterBottom.Visibility = Visibility.Visible;
            }
        }
    }
}
