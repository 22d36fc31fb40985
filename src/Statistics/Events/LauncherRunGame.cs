using Launcher.ViewModels;

namespace Launcher.Statistics.Events
{
    /// <summary>
    /// Definees a launcher (start) game event.
    /// </summary>
    [Event("launcherGameRun")]
    class LauncherRunGame : AnalyticsEventBase
    {

        /// <summary>
        /// Gets or sets the mode that was set in settings when the launcher was opened.
        /// </summary>
        [Parameter("name_launcher_shutdown_mode")]
        public string LauncherShutdownMode { get; set; }

        /// <summary>
        /// Gets or sets the invocation source of the game launcher.
        /// </summary>
        [Parameter("name_run_play_origin")]
        public string PlayInvocationSource { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether battl eye is enabled.
        /// </summary>
        [Parameter("flag_be_enabled")]
        public AnalyticsBool BattlEyeEnabled { get; set; }

        /// <summary>
        /// Gets or sets the run result.
        /// </summary>
        [Parameter("name_run_result")]
        public string RunResult { get; set; }

        /// <summary>
        /// Gets or sets the platform the game was launched on.
        /// </summary>
        [Parameter("name_platform")]
        public string Platform { get; set; }

        /// <summary>
        /// Gets or sets the mission name.
        /// </summary>
        [Parameter("name_mission")]
        public string MissionName { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="LauncherRunGame"/>.
        /// </summary>
        /// <param name="invocationSource">The invocation source of the game launcher..</param>
        /// <param name="platform">The platform the game was launched on.</param>
        /// <param name="useBattlEye">If set to <c>true</c> [use battle eye].</param>
        /// <param name="ret">The run result.</param>
        /// <param name="applicationSettingsLauncherShutdownMode">The launcher shutdown mode the launcher has been configured to.</param>
        /// <param name="missionName">
        /// The name of the mission that's going to be played.
        /// Only set this if a mission needs to be played. Otherwise (default) leave it as <see langword="null" />.
        /// </param>
        public LauncherRunGame(GameLauncherInvocationSource invocationSource, GamePlatform platform, bool useBattlEye, RunError ret, LauncherShutdownMode applicationSettingsLauncherShutdownMode, string missionName)
        {
            // "G" gives the enum member name, such as an enum's member name text, or the number
            // when the value has no named member.
            LauncherShutdownMode = applicationSettingsLauncherShutdownMode.ToString("G");
            PlayInvocationSource = invocationSource.ToString("G");
            // Written out here instead of using ToAnalyticsBool, with the same result.
            BattlEyeEnabled = useBattlEye
                ? AnalyticsBool.True
                : AnalyticsBool.False;
            RunResult = ret.ToString("G");
            Platform = platform.ToString("G");
            // A null mission becomes an empty string, so the parameter is always sent.
            MissionName = missionName ?? "";
        }
    }
}
