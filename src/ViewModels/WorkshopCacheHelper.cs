/*
 * Reports whether a path contains a fixed workshop content folder segment, ignoring case; a null,
 * empty or blank path gives false.
 */
using System;

namespace Launcher.ViewModels
{
    internal static class WorkshopCacheHelper
    {
        public static bool IsPathInWorkshopCache(string path)
        {
            return !string.IsNullOrWhiteSpace(path) && path.IndexOf("workshop\\content\\107410",
                StringComparison.InvariantCultureIgnoreCase) > -1;
        }
    }
}
