namespace Launcher.Extensions.ViewModels
{
    /// <summary>
    /// Choice made in DeleteLocalAddonMessageBox.
    /// </summary>
    public enum DeleteLocalAddonResult
    {
        Cancel,
        Remove,
        RemoveAndDeleteFile
    }
}
