namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// The helicopter flight model a server enforces.
    /// </summary>
    public enum HelicopterFlightModel
    {
        Standard = 0,
        Advanced = 1
    }
}
