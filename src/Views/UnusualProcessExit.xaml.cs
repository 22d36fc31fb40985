/*
 * Window bound to an UnusualProcessExitViewModel that closes when the view model raises
 * RequestClose. Once its native handle exists, it switches its own rendering to software only.
 */
namespace Launcher.Views
{
    using System;
    using System.Windows;
    using System.Windows.Interop;
    using System.Windows.Media;
    using Launcher.ViewModels;
    using Utils;

    public partial class UnusualProcessExit
    {
        public UnusualProcessExit([NotNull] UnusualProcessExitViewModel vm)
        {
            // A null view model throws before any XAML is loaded.
            if (vm == null) throw new ArgumentNullException("vm");
            this.InitializeComponent();
            this.DataContext = vm;
            // The lambda handler is never removed, so the view model keeps a reference to this
            // window.
            vm.RequestClose += (sender, args) => { this.Close(); };
        }

        /// <summary>
        /// OnSourceInitialized is the first point where the window's HwndSource exists, so the
        /// render mode can only be set from here on.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            try
            {
                var source = PresentationSource.FromVisual(this) as HwndSource;
                if (source != null)
                {
                    HwndTarget hwndTarget = source.CompositionTarget;
                    if (hwndTarget != null)
                    {
                        // SoftwareOnly turns off hardware acceleration for this window alone. Any
                        // failure is ignored, so the window opens with default rendering.
                        hwndTarget.RenderMode = RenderMode.SoftwareOnly;
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
