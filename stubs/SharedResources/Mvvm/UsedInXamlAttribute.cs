// Stand-in for the maker's SharedResources library (not available).
// Holds UsedInXamlAttribute, a marker for members that only XAML bindings use.

using System;

namespace SharedResources.Mvvm
{
    /// <summary>Marks a member read only by XAML bindings, so it is not removed as unused.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.Field, AllowMultiple = false)]
    public sealed class UsedInXamlAttribute : Attribute
    {
    }
}
