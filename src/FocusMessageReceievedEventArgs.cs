/*
 * Signals that a focus message arrived; it carries no data.
 */
namespace Launcher
{
    using System;

    using log4net;

    using Utils;

    internal class FocusMessageReceievedEventArgs : EventArgs
    {
    }
}
