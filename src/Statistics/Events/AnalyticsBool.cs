/*
 * Boolean as an enum for analytics events, with False as zero.
 */
namespace Launcher.Statistics.Events
{
    public enum AnalyticsBool
    {
        False,
        True
    }
}
