/*
 * Corruption state shown in view models. Values are explicit, each member has a Description
 * string, and Unknown is zero.
 */
using System.ComponentModel;

namespace Launcher.Extensions.ViewModels
{
    public enum ModCorruptionViewModelStatus
    {
        [Description("_iUnknown")]
        Unknown = 0,

        [Description("_iOk")]
        OK = 1,

        [Description("_iCorrupted")]
        Corrupted = 2,
    }
}
