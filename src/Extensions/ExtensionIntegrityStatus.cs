/*
 * Result of an extension integrity check: ok or corrupted.
 */
namespace Launcher.Extensions
{
    public enum ExtensionIntegrityStatus
    {
        Ok,
        Corrupted,
    }
}
