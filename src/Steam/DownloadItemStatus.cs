/*
 * States of a download item, with None as the default zero value.
 */
namespace Launcher.Steam
{
    public enum DownloadItemStatus
    {
        None,
        Queued,
        Invalid,
        DownloadInProgress,
        Downloaded,
        Failed,
        Cancelled,
        Paused,
    }
}
