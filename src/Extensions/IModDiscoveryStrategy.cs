/*
 * Pluggable search that returns descriptors for the custom mods it finds.
 */
namespace Launcher.Extensions
{
    using System.Collections.Generic;

    public interface IModDiscoveryStrategy
    {
        IEnumerable<CustomModDescriptor> FindMods();
    }
}
