using JetBrains.Annotations;

namespace Launcher.Statistics.Events
{

    /// <summary>
    /// Defines a launcher app closed event.
    /// </summary>
    [Event("launcherAppClosed")]
    class LauncherAppClosed : AnalyticsEventBase
    {

        /// <summary>Initializes a new instance of the <see cref="LauncherAppClosed"/> class.</summary>
        /// <param name="processTimeInSeconds">The process time in seconds.</param>
        public LauncherAppClosed(int processTimeInSeconds)
        {
            // Whole seconds the launcher process was up, sent under the same key as the crash
            // event's uptime.
            ProcessTimeInSeconds = processTimeInSeconds;
        }

        /// <summary>
        /// Gets or sets the process time in seconds.
        /// </summary>
        [Parameter("amt_time_up")]
        public int ProcessTimeInSeconds { get; set; }
    }
}
