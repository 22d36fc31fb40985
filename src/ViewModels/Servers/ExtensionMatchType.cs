namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// How a server's mod matched a local extension: not compared yet (None), not found, found with
    /// the same short hash, or found with another hash.
    /// </summary>
    public enum ExtensionMatchType
    {
        None,
        NotFound,
        SameHash,
        ApproxHash
    }
}
