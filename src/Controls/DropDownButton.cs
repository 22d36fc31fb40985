/*
 * A button that, when clicked, opens the context menu held in DropDown. The menu is placed by
 * DropDownPlacementMode against PlacementTarget, or against the button itself when PlacementTarget
 * is unset. All three settings are dependency properties, so they can be bound or styled in XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Launcher.Controls {
    public class DropDownButton : Button
    {
        public static readonly DependencyProperty DropDownProperty =
            DependencyProperty.Register("DropDown", typeof(ContextMenu), typeof(DropDownButton), new UIPropertyMetadata(null));

        public ContextMenu DropDown
        {
            get { return (ContextMenu)GetValue(DropDownProperty); }
            set { SetValue(DropDownProperty, value); }
        }

        /// <summary>
        /// Defaults to Bottom, so the menu opens below its target unless this is set.
        /// </summary>
        public static readonly DependencyProperty DropDownPlacementModeProperty =
            DependencyProperty.Register("DropDownPlacementMode", typeof(PlacementMode), typeof(DropDownButton),
                                        new PropertyMetadata(PlacementMode.Bottom));

        public PlacementMode DropDownPlacementMode
        {
            get { return (PlacementMode)GetValue(DropDownPlacementModeProperty); }
            set { SetValue(DropDownPlacementModeProperty, value); }
        }

        public static readonly DependencyProperty PlacementTargetProperty =
            DependencyProperty.Register("PlacementTarget", typeof(UIElement), typeof(DropDownButton), new PropertyMetadata(null));

        public UIElement PlacementTarget
        {
            get { return (UIElement)GetValue(PlacementTargetProperty); }
            set { SetValue(PlacementTargetProperty, value); }
        }

        /// <summary>
        /// The base OnClick is not called, so this button raises no Click event and runs no
        /// Command. A null DropDown makes a click do nothing.
        /// </summary>
        protected override void OnClick()
        {
            if (DropDown != null)
            {
                DropDown.PlacementTarget = this.PlacementTarget ?? this;
                DropDown.Placement = DropDownPlacementMode;
                DropDown.IsOpen = true;
            }
        }
    }
}
