/*
 * Three-state flag for analytics, where Unknown is the default zero value.
 */
namespace Launcher.Statistics.Events
{
    public enum TristateAnalyticsBool
    {
        Unknown,

        False,

        True
    }
}
