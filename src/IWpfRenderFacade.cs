/*
 * Reads the current WPF render mode and switches to software rendering.
 */
using System.Windows.Interop;

namespace Launcher
{
    public interface IWpfRenderFacade
    {
        RenderMode CurrentRenderMode { get; }

        bool IsSoftwareRenderMode { get; }

        void SetSotwareRenderMode();
    }
}
