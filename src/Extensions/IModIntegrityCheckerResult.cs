namespace Launcher.Extensions
{
    /// <summary>
    /// Outcome of a mod integrity check: ModOkResult or ModCorruptedResult.
    /// </summary>
    public interface IModIntegrityCheckerResult
    {
    }
}
