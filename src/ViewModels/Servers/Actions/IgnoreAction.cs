namespace Launcher.ViewModels.Servers.Actions
{
    /// <summary>
    /// Leaves the mod as it is: not loaded for the server.
    /// </summary>
    public class IgnoreAction : ServerModAction
    {
    }
}
