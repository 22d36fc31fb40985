// Stand-in for the maker's SharedResources library (not available).
// Holds ResizeableWindowBase: a Window that restores and saves its placement through
// overridable hooks, keeps its minimum size inside the screen, and can be disabled natively
// while a modeless dialog stands in for a modal one.

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;

namespace SharedResources
{
    public class ResizeableWindowBase : Window
    {
        /// <summary>Safe mode of the window; the derived window sets and reads it.</summary>
        public bool UserDebugMode { get; set; }

        /// <summary>The window's DPI scale on each axis (1 at 96 dpi).</summary>
        public Size DpiScale
        {
            get
            {
                var dpi = VisualTreeHelper.GetDpi(this);
                return new Size(dpi.DpiScaleX, dpi.DpiScaleY);
            }
        }

        /// <summary>The screen area not taken by the taskbar.</summary>
        public Rect WorkArea
        {
            get { return SystemParameters.WorkArea; }
        }

        /// <summary>Brings a minimized window back and activates it.</summary>
        public void Unminimize()
        {
            WindowState = WindowState.Normal;
            Activate();
        }

        /// <summary>Placement to restore when the window is created; null keeps the XAML/default placement.</summary>
        protected virtual WindowPlacementData LoadPlacementSettings()
        {
            return null;
        }

        /// <summary>Called with the window's placement when it closes; derived windows store it.</summary>
        protected virtual void SavePlacementSettings(WindowPlacementData placementData)
        {
        }

        /// <summary>
        /// Called when the window is created and when its DPI changes. Keeps MinWidth/MinHeight
        /// no larger than the work area so the window always fits the screen.
        /// </summary>
        protected virtual void UpdateWindowConstrains(double dpiScaleX, double dpiScaleY)
        {
            var workArea = SystemParameters.WorkArea;
            if (workArea.Width > 0 && MinWidth > workArea.Width)
            {
                MinWidth = workArea.Width;
            }

            if (workArea.Height > 0 && MinHeight > workArea.Height)
            {
                MinHeight = workArea.Height;
            }
        }

        /// <summary>Disables the native window too, so it cannot be activated, moved or resized.</summary>
        public void ForceDisableWindow()
        {
            IsEnabled = false;
            var handle = new WindowInteropHelper(this).Handle;
            if (handle != IntPtr.Zero)
            {
                EnableWindow(handle, false);
            }
        }

        /// <summary>Undoes <see cref="ForceDisableWindow"/> and activates the window again.</summary>
        public void ForceEnableWindow()
        {
            var handle = new WindowInteropHelper(this).Handle;
            if (handle != IntPtr.Zero)
            {
                EnableWindow(handle, true);
            }

            IsEnabled = true;
            Activate();
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            var dpi = VisualTreeHelper.GetDpi(this);
            UpdateWindowConstrains(dpi.DpiScaleX, dpi.DpiScaleY);

            ApplyPlacement(LoadPlacementSettings());
        }

        protected override void OnDpiChanged(System.Windows.DpiScale oldDpi, System.Windows.DpiScale newDpi)
        {
            base.OnDpiChanged(oldDpi, newDpi);
            UpdateWindowConstrains(newDpi.DpiScaleX, newDpi.DpiScaleY);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (!e.Cancel)
            {
                SavePlacementSettings(GetPlacement());
            }
        }

        private WindowPlacementData GetPlacement()
        {
            var bounds = WindowState == WindowState.Normal || RestoreBounds.IsEmpty
                ? new Rect(Left, Top, ActualWidth, ActualHeight)
                : RestoreBounds;

            return new WindowPlacementData
            {
                Left = bounds.Left,
                Top = bounds.Top,
                Width = bounds.Width,
                Height = bounds.Height,
                // A minimized window comes back as a normal one.
                WindowState = WindowState == WindowState.Maximized ? WindowState.Maximized : WindowState.Normal
            };
        }

        private void ApplyPlacement(WindowPlacementData placement)
        {
            if (placement == null || !IsUsable(placement.Width) || !IsUsable(placement.Height))
            {
                return;
            }

            Width = Math.Max(placement.Width, MinWidth);
            Height = Math.Max(placement.Height, MinHeight);

            // The position is used only if the window would be visible on the current screens.
            var virtualScreen = new Rect(SystemParameters.VirtualScreenLeft, SystemParameters.VirtualScreenTop,
                SystemParameters.VirtualScreenWidth, SystemParameters.VirtualScreenHeight);
            var bounds = new Rect(placement.Left, placement.Top, Width, Height);
            if (!double.IsNaN(placement.Left) && !double.IsNaN(placement.Top) && virtualScreen.IntersectsWith(bounds))
            {
                WindowStartupLocation = WindowStartupLocation.Manual;
                Left = placement.Left;
                Top = placement.Top;
            }

            if (placement.WindowState == WindowState.Maximized)
            {
                WindowState = WindowState.Maximized;
            }
        }

        private static bool IsUsable(double size)
        {
            return !double.IsNaN(size) && !double.IsInfinity(size) && size > 0;
        }

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool EnableWindow(IntPtr hWnd, [MarshalAs(UnmanagedType.Bool)] bool bEnable);
    }
}
