/*
 * Describes one finished process run: its id, exit code, start and end times, executable path and
 * arguments. It also derives the running time from the two dates.
 */
using System;

namespace Launcher.Reporting
{
    public class ProcessExitData
    {
        public int ExitCode { get; set; }

        public DateTime ProcessStartDate { get; set; }

        public DateTime ProcessEndDate { get; set; }

        public int ProcessId { get; set; }

        public string ExePath { get; set; }

        public string Arguments { get; set; }

        /// <summary>
        /// Recomputed on every read from the current dates; e.g. start 10:00:00 and end 10:02:30
        /// give 00:02:30, and an end earlier than the start gives a negative span.
        /// </summary>
        public TimeSpan RunningTime
        {
            get { return ProcessEndDate - ProcessStartDate; }
        }

        public ProcessExitData(int processId, int exitCode, DateTime processStartDate, DateTime processEndDate, string exePath, string arguments)
        {
            ExitCode = exitCode;
            ProcessStartDate = processStartDate;
            ProcessEndDate = processEndDate;
            ProcessId = processId;
            ExePath = exePath;
            Arguments = arguments;
        }

    }
}
