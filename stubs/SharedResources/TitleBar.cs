// Stand-in for the maker's SharedResources library (not available).
// Holds TitleBar: the caption area of a window template that moves and maximizes its window.

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SharedResources
{
    /// <summary>
    /// Content shown as a window's caption (PART_TitleBar of the main window template).
    /// Dragging it moves the window, double-clicking toggles maximized. IsMaximized is set by
    /// the window so the template can show the matching restore/maximize look.
    /// </summary>
    public class TitleBar : ContentControl
    {
        public static readonly DependencyProperty IsMaximizedProperty = DependencyProperty.Register(
            nameof(IsMaximized), typeof(bool), typeof(TitleBar), new PropertyMetadata(false));

        public bool IsMaximized
        {
            get { return (bool)GetValue(IsMaximizedProperty); }
            set { SetValue(IsMaximizedProperty, value); }
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);

            var window = Window.GetWindow(this);
            if (window == null || e.Handled)
            {
                return;
            }

            if (e.ClickCount == 2)
            {
                if (window.ResizeMode == ResizeMode.CanResize || window.ResizeMode == ResizeMode.CanResizeWithGrip)
                {
                    window.WindowState = window.WindowState == WindowState.Maximized
                        ? WindowState.Normal
                        : WindowState.Maximized;
                }
            }
            else if (e.ButtonState == MouseButtonState.Pressed)
            {
                window.DragMove();
            }

            e.Handled = true;
        }
    }
}
