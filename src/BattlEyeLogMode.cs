namespace Launcher
{
    /// <summary>
    /// How the BattlEye launcher reports: in its own console window, or as status codes on its
    /// standard output that GameExecutor reads.
    /// </summary>
    public enum BattlEyeLogMode
    {
        DisplayConsoleWindow,
        ReportStatusToOutput
    }
}
