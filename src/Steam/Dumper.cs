/*
 * Builds a one-line text dump of an object. DumpObject puts the type name around the output of
 * DumpProperties, which reads each property through TypeDescriptor and joins "name = value" pairs
 * with commas. The name comes from typeof(T), the compile-time type argument, so a derived object
 * passed as its base type prints the base name.
 */
namespace Launcher.Steam
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

    public static class Dumper
    {
        public static string DumpObject<T>(T obj)
        {
            // simple dump info about object: type name & object's props
            return string.Format("{0}({1})", typeof(T).Name, DumpProperties(obj));
        }

        public static string DumpProperties<T>(T obj)
        {
            // dump props: name = value, name = value,, ...
            var props =
                from descriptor in TypeDescriptor.GetProperties(obj).Cast<PropertyDescriptor>()
                let propName = descriptor.Name
                let propValue = descriptor.GetValue(obj)
                select new KeyValuePair<string, string>(propName, propValue == null ? "(null)" : propValue.ToString());

            return string.Join(", ", props.Select(t => t.Key + " = " + t.Value));    // using Linq
        }
    }
}
