namespace Launcher.Views
{
    /// <summary>
    /// Why a mod can't be loaded or played right now.
    /// </summary>
    public enum NotReadyReason
    {
        None,
        NotReady,
        BeingProcessed,
        NotInstalled,
        Corrupted
    }
}
