using System;

namespace Launcher
{
    /// <summary>
    /// Identifies one add-on (a Workshop item or a local mod folder); identifiers of the same
    /// add-on compare equal, so they serve as keys in the loaded list and the dependency graph.
    /// </summary>
    public interface IAddonIdentifier : IEquatable<IAddonIdentifier>
    {
    }
}
