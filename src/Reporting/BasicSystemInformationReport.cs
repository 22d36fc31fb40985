/*
 * Builds a plain-text crash or exit report on demand in ToString. The log text and exit data are
 * captured once in the constructor. Each ToString call re-reads the machine details and memory and
 * re-cuts the log tail. The output is an optional process block (only when exit data was given),
 * then machine details, then up to the last thirty non-blank log lines.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Utils;

namespace Launcher.Reporting
{
    /// <summary>
    /// Plain-text report of a game exit: the exit code and its name, the run time, the command
    /// line, this computer and the last lines of the game log.
    /// </summary>
    public class BasicSystemInformationReport
    {
        private const int GameLogLines = 30;

        private readonly string _gameLog;
        private readonly ProcessExitData _processExitData;

        /// <param name="gameLog">The game's log; may be empty.</param>
        /// <param name="processExitData">Null when the report is not about a finished run.</param>
        public BasicSystemInformationReport(string gameLog, ProcessExitData processExitData)
        {
            _gameLog = gameLog ?? "";
            _processExitData = processExitData;
        }

        public override string ToString()
        {
            var sb = new StringBuilder();

            if (_processExitData != null)
            {
                // Reinterprets the signed exit code as 32 bits, so a negative code such as
                // int.MinValue becomes 0x80000000 for the name lookup and the X8 hex field.
                var code = (uint)_processExitData.ExitCode;
                sb.AppendFormat(CultureInfo.InvariantCulture, "Exit code: {0} (0x{1:X8}) {2}", _processExitData.ExitCode, code,
                    ExitCodesToNameConverter.GetErrorCodeName(code) ?? "").AppendLine();
                sb.AppendFormat(CultureInfo.InvariantCulture, "Started: {0:u}", _processExitData.ProcessStartDate).AppendLine();
                sb.AppendFormat(CultureInfo.InvariantCulture, "Ended: {0:u}", _processExitData.ProcessEndDate).AppendLine();
                sb.AppendFormat(CultureInfo.InvariantCulture, "Running time: {0}", _processExitData.RunningTime).AppendLine();
                sb.AppendFormat("Executable: {0}", _processExitData.ExePath).AppendLine();
                sb.AppendFormat("Arguments: {0}", _processExitData.Arguments).AppendLine();
                sb.AppendLine();
            }

            sb.AppendFormat("OS: {0} ({1})", Environment.OSVersion, Environment.Is64BitOperatingSystem ? "64-bit" : "32-bit").AppendLine();
            sb.AppendFormat(CultureInfo.InvariantCulture, "Processors: {0}", Environment.ProcessorCount).AppendLine();
            var memory = MemoryUtils.GetTotalMemory();
            // Null from the memory query prints "unknown" rather than a number.
            sb.AppendFormat(CultureInfo.InvariantCulture, "Memory: {0}", memory.HasValue ? memory.Value + " MB" : "unknown").AppendLine();
            sb.AppendFormat("CLR: {0}", Environment.Version).AppendLine();

            var lines = _gameLog.Replace("\r\n", "\n").Split('\n');
            // Math.Max keeps the skip at zero for logs shorter than thirty lines. Blank lines are
            // dropped only after the last thirty are taken, so a log ending in a newline shows at
            // most 29 lines.
            var tail = lines.Skip(Math.Max(0, lines.Length - GameLogLines)).Where(t => t.Length > 0).ToList();
            if (tail.Count > 0)
            {
                sb.AppendLine();
                sb.AppendLine("Game log (last lines):");
                foreach (var line in tail)
                {
                    sb.AppendLine(line);
                }
            }

            return sb.ToString();
        }
    }
}
