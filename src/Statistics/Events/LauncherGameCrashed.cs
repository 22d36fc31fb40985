using JetBrains.Annotations;

namespace Launcher.Statistics.Events
{

    /// <summary>
    /// Defines a game crash event.
    /// </summary>
    [Event("launcherGameCrashed")]
    class LauncherGameCrashed : AnalyticsEventBase
    {

        /// <summary>
        /// Gets or sets the process executable of the game process.
        /// </summary>
        [Parameter("text_process_executable")]
        [CanBeNull]
        public string ProcessExecutable { get; set; }

        /// <summary>
        /// Gets or sets the exit code of the game process.
        /// </summary>
        [Parameter("num_process_exit_code")]
        public int ExitCode { get; set; }

        /// <summary>
        /// Gets or sets the process time in seconds the game process started.
        /// </summary>
        [Parameter("amt_time_up")]
        public int ProcessTimeInSeconds { get; set; }
    }
}
