using System;
using System.ComponentModel;
using System.Globalization;

namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// Reads a filter value as a bool: true, 1, yes, on and a missing value are true; false, 0, no
    /// and off are false (any case). Writes "true" or "false".
    /// </summary>
    public class SpecialBooleanConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            return Parse(value as string) ?? false;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                return value is bool && (bool) value ? "true" : "false";
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Null for a value that is neither true nor false.
        /// </summary>
        internal static bool? Parse(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return true;
            }
            switch (value.Trim().ToLowerInvariant())
            {
                case "true":
                case "1":
                case "yes":
                case "on":
                    return true;
                case "false":
                case "0":
                case "no":
                case "off":
                    return false;
                default:
                    return null;
            }
        }
    }

    /// <summary>
    /// As <see cref="SpecialBooleanConverter"/>, for a bool? that is null (not checked) when the
    /// value is neither true nor false. Writes "true", "false" or nothing.
    /// </summary>
    public class SpecialNullableBooleanConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            return SpecialBooleanConverter.Parse(value as string);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                return value is bool ? ((bool) value ? "true" : "false") : null;
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
