namespace Launcher.Steam
{
    using System.ComponentModel;

    /// <summary>
    /// Summary of the workshop download in progress, for binding.
    /// </summary>
    public interface ISteamUgcDownloadStatus : INotifyPropertyChanged
    {
        ulong DownloadedBytes { get; }

        ulong TotalBytes { get; }

        string DisplayName { get; }

        bool IsDownloading { get; }
    }
}
