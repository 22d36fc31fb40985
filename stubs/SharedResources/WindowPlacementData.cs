// Stand-in for the maker's SharedResources library (not available).
// Holds WindowPlacementData (a window's restore bounds and state, kept in user settings) and
// WindowPlacementRef (the older settings entry the launcher still declares).

using System;
using System.Windows;

namespace SharedResources
{
    /// <summary>
    /// Restore bounds (device-independent pixels) and state of a window. Public read/write
    /// properties and a parameterless constructor so application settings can serialize it.
    /// </summary>
    [Serializable]
    public class WindowPlacementData
    {
        public double Left { get; set; }

        public double Top { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }

        // Held as a number, so the class (which the launcher's settings class refers to) loads
        // where WPF is absent.
        private int _windowState;

        public WindowState WindowState
        {
            get { return (WindowState)_windowState; }
            set { _windowState = (int)value; }
        }
    }

    /// <summary>
    /// Older placement settings entry. The launcher only declares a setting of this type
    /// (IApplicationSettings.MainWindowPlacement) and reads MainWindowPlacement2 instead.
    /// </summary>
    [Serializable]
    public class WindowPlacementRef
    {
    }
}
