namespace Launcher.Views
{
    /// <summary>
    /// How the mods-not-ready message box ended: with one of its commands, by resolving itself
    /// when no mod was left unready, or not at all (None).
    /// </summary>
    public enum NotReadyItemActionResult
    {
        None,

        PlayWithoutMods,

        Cancel,

        Autoresolved,
    }
}
