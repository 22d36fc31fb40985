/*
 * Where launcher news was opened from: the news page or the dashboard.
 */
namespace Launcher.Statistics.Events
{
    internal enum LauncherNewsOpenedFrom
    {
        NewsPage,
        Dashboard
    }
}
