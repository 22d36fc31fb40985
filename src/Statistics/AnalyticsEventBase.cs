namespace Launcher.Statistics
{

    /// <summary>
    /// Holds the parameters sent with each analytic event. 
    /// </summary>
    public class AnalyticsEventBase
    {

        /// <summary>
        /// Gets or sets the launcher version.
        /// </summary>
        /// <value>The launcher version.</value>
        [Parameter("num_version_launcher")]
        public int LauncherVersion { get; set; }

        /// <summary>
        /// Gets or sets the launcher build.
        /// </summary>
        /// <value>The launcher build.</value>
        [Parameter("num_build_launcher")]
        public int LauncherBuild { get; set; }
    }
}
