/*
 * Download priority levels with explicit values: Normal is zero and High is one.
 */
namespace Launcher.Steam
{
    public enum DownloadPriority
    {
        Normal = 0,
        High = 1,
    }
}
