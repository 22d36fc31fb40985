/*
 * Checks for a tag using invariant, case-insensitive comparison. Null or empty tag sets return
 * false.
 */
namespace Launcher.Steam
{
    using System.Linq;

    public static class SteamFileInfoExtensions
    {
        public static bool HasTag(this SteamFileInfo sfi, string tag)
            => sfi.Tags != null && sfi.Tags.Count > 0 && sfi.Tags.Any(t => string.Equals(t, tag, System.StringComparison.InvariantCultureIgnoreCase));
    }
}
