/*
 * Enumerable set of extensions that also returns its contents as an array.
 */
namespace Launcher.Extensions
{
    using System.Collections.Generic;
    using Models;

    public interface IExtensionsCollection : IEnumerable<ExtensionInfo>
    {
        ExtensionInfo[] ToSyncArray();
    }
}
