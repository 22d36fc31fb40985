/*
 * Abstract base for addon identifiers that leaves equality against any IAddonIdentifier for each
 * subclass to define.
 */
using System;
using System.Runtime.Serialization;

namespace Launcher.Extensions.Models
{
    [DataContract]
    public abstract class AddonIdentifier : IAddonIdentifier, IEquatable<IAddonIdentifier>
    {
        #region IEquatable<IAddonIdentifier> Members

        public abstract bool Equals(IAddonIdentifier other);

        #endregion
    }
}
