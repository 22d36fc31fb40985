/*
 * Exposes WPF's process-wide render mode, reports whether it is software-only, and can switch the
 * whole process to software rendering.
 */
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;

namespace Launcher
{
    public class RenderFacade : IWpfRenderFacade
    {
        public RenderMode CurrentRenderMode
        {
            get { return RenderOptions.ProcessRenderMode; }
            private set { RenderOptions.ProcessRenderMode = value; }
        }

        public bool IsSoftwareRenderMode
        {
            get { return CurrentRenderMode == RenderMode.SoftwareOnly; }
        }

        /// <summary>
        /// This sets RenderOptions.ProcessRenderMode, which applies to every window in the process,
        /// and no member here switches back to another mode.
        /// </summary>
        public void SetSotwareRenderMode()
        {
            CurrentRenderMode = RenderMode.SoftwareOnly;
        }
    }
}
