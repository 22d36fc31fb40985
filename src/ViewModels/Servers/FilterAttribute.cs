using System;

namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// Names the word of the filter text ("name" or "name:value") that sets the property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class FilterAttribute : Attribute
    {
        public FilterAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
