using JetBrains.Annotations;

namespace Launcher.Statistics.Events
{

    /// <summary>
    /// Holds extension methods for analytic parameter types.
    /// </summary>
    [PublicAPI]
    public static class AnalyticsTypesExtensions
    {

        /// <summary>
        /// Converts a boolean value to its analytics representation.
        /// </summary>
        [Pure]
        [NotNull]
        public static AnalyticsBool ToAnalyticsBool(this bool value)
        {
            // Returns the shared True or False instances instead of creating new ones.
            return value ? AnalyticsBool.True : AnalyticsBool.False;
        }

        /// <summary>
        /// Converts a nullable boolean value to its analytics representation.
        /// </summary>
        [Pure]
        [NotNull]
        public static TristateAnalyticsBool ToTristateAnalyticsBool(this bool? value)
        {
            // Null maps to Unknown, so a missing value is kept apart from false.
            return value.HasValue
                ? value.Value.ToTristateAnalyticsBool()
                : TristateAnalyticsBool.Unknown;
        }

        /// <summary>
        /// Converts a boolean value to its analytics representation.
        /// </summary>
        [Pure]
        [NotNull]
        public static TristateAnalyticsBool ToTristateAnalyticsBool(this bool value)
        {
            return value ? TristateAnalyticsBool.True : TristateAnalyticsBool.False;
        }
    }
}
