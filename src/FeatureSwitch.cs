using JetBrains.Annotations;

namespace Launcher
{

    /// <summary>
    /// Holds the feature switches defined in the current application
    /// </summary>
    public static class FeatureSwitch
    {
        /// <summary>
        /// Gets a value indicating whether the units feature is enabled
        /// </summary>
        [UsedImplicitly]
        public static bool IsUnitsEnabled
        {
            // Always true, so any code guarded by this switch is always active.
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating whether the analytics feature is enabled
        /// </summary>
        public static bool IsAnalyticsEnabled
        {
            // Constant true, so analytics is never turned off through this switch.
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating whether analytics events are sent by the analytic client
        /// </summary>
        public static bool IsSendingAnalyticsEventsEnabled
        {
            // Also constant; turning sending off here would need a code change.
            get { return true; }
        }
    }
}
