using System;
using System.Collections.Generic;
using System.Linq;

using Launcher.Extensions.Models;
using Utils;

namespace Launcher.Extensions
{
    /// <summary>
    /// Deletes each given extension from the storage. Copying to a list first lets DeleteAddon
    /// remove items from the passed collection without breaking the loop.
    /// </summary>
    public static class SteamExtensionStorageExtensions
    {
        internal static void DeleteExtensions(this SteamExtensionStorage ses, [NotNull] IEnumerable<ExtensionInfo> extensions)
        {
            if (extensions == null) throw new ArgumentNullException("extensions");
            foreach (var extension in extensions.ToList())
            {
                ses.DeleteAddon(extension);
            }
        }
    }
}
