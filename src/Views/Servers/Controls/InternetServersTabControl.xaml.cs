/*
 * Code-behind for a server list tab: it exposes the tab's view model and an empty-state template
 * as dependency properties, and handles the filter text box, sort menu, filters popup and a
 * copy-info row menu. A Ctrl+F or Ctrl+E press in the main window focuses the filter box and
 * selects its text. The sort menu is restyled on each open from the DataContext view model's
 * current sort mode and direction, and its item clicks write those values back to the same view
 * model.
 */
using System;
using System.Linq;
using System.Text;
using Launcher.ViewModels.Servers;
using SharedResources;
using Utils;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Launcher.Controls;

namespace Launcher.Views.Servers.Controls
{
    /// <summary>
    /// Interaction logic for InternetServersTabControl.xaml
    /// </summary>
    internal partial class InternetServersTabControl
    {
        public static readonly DependencyProperty TabViewModelProperty = DependencyProperty.Register(
            "TabViewModel",
            typeof (ServersTabViewModel),
            typeof (InternetServersTabControl),
            new PropertyMetadata(null));

        public static readonly DependencyProperty EmptyTemplateProperty = DependencyProperty.Register(
            "EmptyTemplate",
            typeof (DataTemplate),
            typeof (InternetServersTabControl),
            new PropertyMetadata(null));

        /// <summary>
        /// Assigned in OnApplyTemplate. Until then it is null and the keyboard shortcut does
        /// nothing.
        /// </summary>
        private TextBox _filterBox;

        public ServersTabViewModel TabViewModel
        {
            get { return (ServersTabViewModel) GetValue(TabViewModelProperty); }
            set { SetValue(TabViewModelProperty, value); }
        }

        public DataTemplate EmptyTemplate
        {
            get { return (DataTemplate) GetValue(EmptyTemplateProperty); }
            set { SetValue(EmptyTemplateProperty, value); }
        }

        public InternetServersTabControl()
        {
            InitializeComponent();

            if (Application.Current != null && Application.Current.MainWindow != null)
            {
                // Listening on the main window lets the shortcut work wherever focus is inside it.
                // If no main window exists at construction time, no subscription is made.
                Application.Current.MainWindow.KeyDown += OnKeyDown;
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _filterBox = PART_FilterTextBox;

            if (_filterBox != null)
            {
                _filterBox.GotKeyboardFocus += FilterBoxOnGotFocus;
                // Together with the focus handler, this makes the first click into an unfocused
                // box select all of its text instead of placing the caret.
                _filterBox.PreviewMouseLeftButtonDown += SelectivelyIgnoreMouseButton;
            }
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                if (e.Key == Key.F || e.Key == Key.E)
                {
                    // Several instances may share the main window. The visibility checks keep
                    // hidden tabs from taking focus.
                    if (IsVisible && _filterBox != null && _filterBox.IsVisible)
                    {
                        _filterBox.Focus();
                        _filterBox.SelectAll();
                    }

                    return;
                }
            }
        }

        /// <summary>
        /// Marks the first mouse-down as handled, so the box does not move the caret and clear the
        /// selection. The Focus call then raises GotKeyboardFocus, and FilterBoxOnGotFocus selects
        /// all. Clicks made while the box already has focus pass through unchanged.
        /// </summary>
        private void SelectivelyIgnoreMouseButton(object sender, MouseButtonEventArgs e)
        {
            var t = sender as TextBox;

            if (t != null && !t.IsKeyboardFocusWithin)
            {
                e.Handled = true;
                t.Focus();
            }
        }

        private void FilterBoxOnGotFocus(object sender, RoutedEventArgs e)
        {
            var t = sender as TextBox;

            if (t != null)
            {
                t.SelectAll();
            }
        }

        private void SortButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            var cm = (ContextMenu) Resources["SortContextMenu"];
            var b = (ButtonBase) sender;
            cm.PlacementTarget = b;
            cm.Placement = PlacementMode.Relative;
            cm.VerticalOffset = b.ActualHeight;
            // Right-aligns the menu under the button. For example, a 120-wide button and an
            // 80-wide menu give an offset of 40.
            cm.HorizontalOffset = b.ActualWidth - cm.ActualWidth;
            cm.IsOpen = true;

            var vm = (ServersTabViewModel) DataContext;

            // Items tagged with a PingSorterMode are sort keys. Items tagged with a string are
            // direction choices, matched against bool.ToString(), which gives "True" or "False",
            // so those tags must use that exact casing.
            foreach (var menuItem in cm.Items.OfType<MenuItem>())
            {
                if (menuItem.Tag is PingSorterMode)
                {
                    if ((PingSorterMode) menuItem.Tag == vm.Sort)
                    {
                        menuItem.Style = (Style) Resources["SelectedMenuItemStyle"];
                    }
                    else
                    {
                        menuItem.Style = (Style) Resources["UnselectedMenuItemStyle"];
                    }
                }
                else if (menuItem.Tag is string)
                {
                    if ((string) menuItem.Tag == vm.SortReversed.ToString())
                    {
                        menuItem.Style = (Style) Resources["SelectedMenuItemStyle"];
                    }
                    else
                    {
                        menuItem.Style = (Style) Resources["UnselectedMenuItemStyle"];
                    }
                }
            }
        }

        private void MenuItem_OnClick(object sender, RoutedEventArgs e)
        {
            var mi = (MenuItem) sender;
            var vm = (ServersTabViewModel) DataContext;
            // The cast throws if this handler is attached to an item whose Tag is not a
            // PingSorterMode.
            vm.Sort = (PingSorterMode) mi.Tag;
        }
        private void MenuItem2_OnClick(object sender, RoutedEventArgs e)
        {
            var mi = (MenuItem) sender;
            var vm = (ServersTabViewModel) DataContext;
            // bool.Parse ignores case but throws FormatException for any tag that is not a boolean
            // word.
            vm.SortReversed = bool.Parse((string) mi.Tag);
        }

        private void SearchButton_Click(object sender, RoutedEventArgs e)
        {
            var popup = FindName("FiltersPopup") as Popup;
            if (popup != null)
                popup.IsOpen = false;
        }

        private void FiltersPopup_OnClosed(object sender, EventArgs e)
        {
            // Re-enables the toggle that was disabled when the popup opened. These two handlers
            // must stay paired, or the button stays unclickable.
            FilterToggleButton.IsHitTestVisible = true;
        }

        private void FilterToggleButton_OnClick(object sender, RoutedEventArgs e)
        {
            var popup = FindName("FiltersPopup") as Popup;
            if (popup != null)
                popup.IsOpen = true;

            // While the popup is open, the toggle ignores clicks.
            FilterToggleButton.IsHitTestVisible = false;
        }

        private void CopyInfoMenuItem_OnClick(object sender, RoutedEventArgs e)
        {
            // Any failure falls to the generic error message. This covers a menu not hosted on a
            // DataGrid, an empty selection, a selected item that is not a row view model, and a
            // clipboard error.
            try
            {
                var mi = (MenuItem) sender;
                var ctx = (ContextMenu) mi.Parent;
                var dg = (DataGrid) ctx.PlacementTarget;

                // Uses the item of the first selected cell. With no selection, the index throws
                // and the catch handles it.
                var row = (ServerRowViewModel) dg.SelectedCells[0].Item;
                var text = new StringBuilder();
                text.AppendFormat("Server name: {0}", row.Name).AppendLine();
                text.AppendFormat("Address: {0}:{1}", row.IpAddress, row.ConnectionPort).AppendLine();
                text.AppendFormat("Server version: {0}", row.ServerVersion).AppendLine();
                text.AppendFormat("Required game version: {0}", row.GameVersion).AppendLine();
                text.AppendLine();
                text.AppendFormat("Map: {0}", row.Map).AppendLine();
                text.AppendFormat("Mission: {0}", row.Mission).AppendLine();
                text.AppendFormat("Players: {0}/{1}", row.CurrentPlayers, row.MaxPlayers).AppendLine();
                
                ClipboardUtils.SetTextToClipboardSafe(text.ToString());
                // The clipboard receives only the details. The message box shows the same text
                // with a confirmation line prepended.
                text.Insert(0, Strings.SBS_Message_ServerInfoCopied + Environment.NewLine);
                ModernMessageBox.Show(text.ToString(), Strings.SBS_Message_ServerInfoCopiedHeader);
            }
            catch (Exception )
            {
                ModernMessageBox.Show("Unable to copy information to the clipboard.", "Error");
            }
        }
    }
}
