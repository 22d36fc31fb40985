namespace Launcher.ViewModels
{
    /// <summary>
    /// How serious a BattlEye status message is.
    /// </summary>
    public enum BattlEyeSeverity
    {
        Info,
        Warning,
        Error
    }
}
