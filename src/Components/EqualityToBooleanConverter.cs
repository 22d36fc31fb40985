/*
 * A binding converter that gives true when the bound value's text equals the converter parameter,
 * ignoring case. It converts true back into the enum member that the parameter names.
 */
using System;
using System.Windows.Data;

namespace Launcher.Components {
    public class EqualityToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // A null value or parameter gives false rather than an error.
                if (value == null || parameter == null)
                {
                    return false;
                }

                string stringValue = value.ToString();
                string stringParam = parameter.ToString();

                // Both sides are compared through ToString, so an enum value Fast matches the
                // parameter "fast".
                return stringValue.Equals(stringParam, StringComparison.InvariantCultureIgnoreCase);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                if (value == null || parameter == null)
                {
                    return null;
                }

                // The cast throws if the target hands back anything other than a bool.
                bool boolValue = (bool)value;
                string stringParam = parameter.ToString();
                if (boolValue)
                {
                    // Parse throws if the parameter names no member of targetType. A false value
                    // gives null instead of a member.
                    return Enum.Parse(targetType, stringParam);
                }
                return null;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
