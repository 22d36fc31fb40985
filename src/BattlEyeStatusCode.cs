namespace Launcher
{
    /// <summary>
    /// Status the BattlEye launcher reports on its standard output, one byte per status; the
    /// byte is the value below.
    /// </summary>
    public enum BattlEyeStatusCode : byte
    {
        InstallingService = 0,
        Installed = 1,
        InstallFailed = 2,
        Starting = 3,
        StartFailed = 4,
        CommunicationFailed = 5,
        Updating = 6,
        UpdateFailed = 7,
        LaunchingGame = 8,
        LaunchFailed = 9,
        InitializationFailed = 10,
        FileLoadingBlocked = 11,
        StartFailedWillRetry = 12
    }
}
