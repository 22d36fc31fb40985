/*
 * Runs an integrity check and stores the result on the extension, where IsCorrupted later reads
 * it; the same result is returned to the caller.
 */
namespace Launcher.Extensions
{
    using Launcher.Extensions.Models;

    /// <summary>
    /// The mod integrity checker extensions.
    /// </summary>
    internal static class ModIntegrityCheckerExtensions
    {
        public static IModIntegrityCheckerResult CheckAndMark(this IModIntegrityChecker checker, ExtensionInfo extension)
        {
            IModIntegrityCheckerResult result = checker.Check(extension);
            extension.ModCheckResult = result;
            return result;
        }
    }
}
