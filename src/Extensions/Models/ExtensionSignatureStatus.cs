/*
 * Signature check states for an extension. Each member carries a Description attribute string, and
 * None is the default.
 */
using System.ComponentModel;

namespace Launcher.Extensions.Models
{
    public enum ExtensionSignatureStatus
    {
        [Description("_iUnchecked")]
        None,

        [Description("_iMissingSignatures")]
        Partial ,

        [Description("_iOk")]
        Full,
    }
}
