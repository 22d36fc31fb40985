/*
 * Turns a ServerBrowserFilter into query text by reflection. The static constructor records every
 * public instance property of the filter, once per process, together with its type's default
 * value. ToString then writes a space-led "Name:value" pair for each property whose current value
 * differs from that default.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using Launcher.ViewModels.Servers;

namespace Launcher.Steam.Servers
{
    /// <summary>
    /// Converts between the query (unstructured text) and ServerBrowserFilter objects.
    /// </summary>
    public class ServerBrowserFilterConverter
    {
        private class FieldData
        {
            public string FieldName { get; set; }
            public PropertyInfo PropertyInfo { get; set; }
            public object DefaultValue { get; set; }
        }

        private static readonly HashSet<FieldData> Ddd = new HashSet<FieldData>();
    
        static ServerBrowserFilterConverter()
        {   
            Type type = typeof(ServerBrowserFilter);
            foreach (PropertyInfo propertyInfo in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {

                var data = new FieldData();
                data.FieldName = propertyInfo.Name;
                data.PropertyInfo = propertyInfo;
                // For a Nullable<T> type the boxed default is null, so nullable criteria appear
                // only once set, while plain bools default to false and appear only when true.
                data.DefaultValue = data.PropertyInfo.PropertyType.IsValueType ? Activator.CreateInstance(data.PropertyInfo.PropertyType) : null;

                Ddd.Add(data);
            }
            
        }

        public string ToString(ServerBrowserFilter filter)
        {
            var sb = new StringBuilder();
            foreach (var fieldData in Ddd)
            {
                object value = fieldData.PropertyInfo.GetValue(filter);
                // object.Equals compares boxed values by content, so a bool that is false matches
                // its stored false default and is skipped.
                if (!object.Equals(value, fieldData.DefaultValue))
                {
                    sb.Append(" ");
                    sb.Append(fieldData.FieldName);
                    sb.Append(":");
                    var items = value as IEnumerable;
                    // A string is an IEnumerable of char, so strings are excluded here and written
                    // whole. Lists and arrays are comma-joined: Mods holding a and b gives "
                    // Mods:a,b".
                    if (items != null && !(value is string))
                    {
                        var parts = new List<string>();
                        foreach (object item in items)
                        {
                            parts.Add(Convert.ToString(item));
                        }
                        sb.Append(string.Join(",", parts));
                    }
                    else
                    {
                        sb.Append(value);
                    }
                }
            }

            return sb.ToString();
        }
    }
}
