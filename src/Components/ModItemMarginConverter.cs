/*
 * Chooses an item's margin from two bound booleans and adds a 40-unit top gap only when the first
 * is false and the second is true.
 */
namespace Launcher.Components
{
    using System;
    using System.Windows;
    using System.Windows.Data;

    public class ModItemMarginConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // Null or non-bool entries count as false, and with fewer than two values the
                // indexing throws, so the catch returns the plain margin.
                bool a = values[0] as bool? ?? false;
                bool b = values[1] as bool? ?? false;
                
                return ((a != b) && !a) ? new Thickness(0, 40, 0, 1) : new Thickness(0, 0, 0, 1);
            }
            catch (Exception)
            {
                return new Thickness(0, 0, 0, 1);
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
