/*
 * A trace listener that discards Write output and breaks into the debugger on every WriteLine.
 */
using System.Diagnostics;

namespace Launcher
{
    public class DebugTraceListener : TraceListener
    {
        public override void Write(string message)
        {
        }

        public override void WriteLine(string message)
        {
            Debugger.Break();
        }
    }
}
