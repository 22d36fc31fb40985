namespace Launcher.Views
{
    /// <summary>
    /// Choice made in ModsNotLoadableMessageBox.
    /// </summary>
    public enum NotReadyForLoadActionResult
    {
        None,
        LoadAvailable,
        UnloadAll,
        Cancel
    }
}
