/*
 * Adds one to an integer binding value; for example, 0 becomes 1.
 */
namespace Launcher.Components.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;

    public class AddOneValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is int)
            {
                return ((int)value) + 1;
            }
            // Any value not boxed as an int, including null and long, returns UnsetValue.
            return System.Windows.DependencyProperty.UnsetValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
