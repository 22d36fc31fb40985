/*
 * Turns a boolean binding value into one of two configurable numbers, for one-way binding.
 */
namespace Launcher.Components
{
    using System;
    using System.Globalization;
    using System.Windows.Data;

    public class BooleanToDoubleConverter : IValueConverter
    {
        public double TrueValue { get; set; }

        public double FalseValue { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // A null or unset source counts as false, so FalseValue is used until a real value
                // arrives.
                if (value == null || value == System.Windows.DependencyProperty.UnsetValue)
                {
                    value = false;
                }

                return (bool)value ? TrueValue : FalseValue;
            }
            catch (Exception)
            {
                // A non-boolean value fails the cast and also yields FalseValue, so this converter
                // never returns an unset value.
                return FalseValue;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
