/*
 * Shows one bit of an integer as a bool and writes bool changes back into that bit; the bit index
 * is the parameter string, or 0 when there is none.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Launcher.Components
{
    internal class BooleanToBitArrayConverter : IValueConverter
    {
        /// <summary>
        /// Holds the last integer seen by Convert. ConvertBack sets or clears a bit in it, so
        /// Convert must run first, and every binding that shares this instance shares this value.
        /// </summary>
        private int _value;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var bitNumber = parameter == null || parameter == DependencyProperty.UnsetValue
                ? 0
                : int.Parse((string) parameter);
            var intValue = System.Convert.ToInt32(value, CultureInfo.InvariantCulture);
            _value = intValue;
            // Example: value 5 (binary 101) with parameter "1" gives (5 >> 1) & 1 = 0, so false;
            // ConvertBack of true then returns 5 | 2 = 7.
            return ((intValue >> bitNumber) & 1) == 1;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var bVal = (bool) value;

            var bit = parameter == null || parameter == DependencyProperty.UnsetValue
                ? 0
                : int.Parse((string) parameter);
            if (bVal)
            {
                _value |= (1 << bit);
            }
            else
            {
                _value = _value & ~(1 << bit);
            }

            return _value;
        }
    }
}
