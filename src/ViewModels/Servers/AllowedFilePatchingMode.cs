namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// Whom a server lets join with file patching on; the number of its "filepatching" game tag.
    /// </summary>
    public enum AllowedFilePatchingMode
    {
        NotAllowed = 0,
        AllowForHeadClient = 1,
        AllowForEveryone = 2
    }
}
