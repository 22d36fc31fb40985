using System;

namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// Marks a bool filter property that its filter word alone switches on.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class FlagAttribute : Attribute
    {
    }
}
