/*
 * Turns a boolean binding value into one of two configurable strings, for one-way binding.
 */
namespace Launcher.Components
{
    using System;
    using System.Globalization;
    using System.Windows.Data;

    public class BooleanToStringConverter : IValueConverter
    {
        public string TrueString { get; set; }

        public string FalseString { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // Only an unset value counts as false here; null fails the cast below.
                if (value == System.Windows.DependencyProperty.UnsetValue)
                {
                    value = false;
                }

                return (bool)value ? TrueString : FalseString;
            }
            catch (Exception)
            {
                // Null or non-boolean input returns UnsetValue, so the binding falls back to its
                // own fallback value.
                return System.Windows.DependencyProperty.UnsetValue;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
