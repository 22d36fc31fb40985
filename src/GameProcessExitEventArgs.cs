/*
 * Reports that a game process exited, together with its exit code.
 */
namespace Launcher
{
    using System;
    using System.Diagnostics;

    using Utils;

    public class GameProcessExitEventArgs : EventArgs
    {
        public int ExitCode { get; private set; }

        public Process Process { get; private set; }

        public GameProcessExitEventArgs([NotNull] Process process)
        {
            if (process == null)
            {
                throw new ArgumentNullException("process");
            }

            // ExitCode is read once here. Process.ExitCode throws if the process has not exited,
            // so this must be built after exit.
            ExitCode = process.ExitCode;
            Process = process;
        }
    }
}
