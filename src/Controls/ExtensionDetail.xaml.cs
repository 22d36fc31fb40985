/*
 * Code-behind for an extension's detail view. It opens a button's own context menu below that
 * button. When a context menu closes, it looks up the enclosing AddonManagementListBody and calls
 * BreakReorder on both its available and loaded list boxes.
 */
using System.Windows;
using System.Windows.Controls;
using Launcher.Controls;
using Utils.Presentation;

namespace Launcher.Controls {
    public partial class ExtensionDetail
    {
        public ExtensionDetail()
        {
            LazyControlInitialization.ForceInitialize(this, null, null);
        }

        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            var button = ((Button)sender);
            var menu = button.ContextMenu;
            // A context menu sits outside the visual tree, so it is given this control's
            // DataContext so that its bindings resolve.
            menu.DataContext = DataContext;
            menu.PlacementTarget = button;
            menu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
            menu.IsOpen = true;
        }

        /*
         * Break reordering in all the lists on the page when context menu is closed.
         */
        private void ContextMenu_OnClosed(object sender, RoutedEventArgs e)
        {
            var parent = TreeHelpers.FindParent<AddonManagementListBody>(this);
            // Nothing happens when this control is not hosted inside an AddonManagementListBody.
            if (parent != null)
            {
                if (parent.AvailableListBox != null)
                {
                    parent.AvailableListBox.BreakReorder();
                }

                if (parent.LoadedListBox != null)
                {
                    parent.LoadedListBox.BreakReorder();
                }
            }
        }
    }
}
