/*
 * Marks a property with a filter field name, and one property may carry several of these
 * attributes.
 */
using System;

namespace Launcher.Steam.Servers
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public class FilterFieldAttribute : Attribute
    {
        public string Name { get; set; }

        public FilterFieldAttribute()
        {
        }

        public FilterFieldAttribute(string name)
        {
            Name = name;
        }
    }
}
