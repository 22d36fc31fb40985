/*
 * Turns three bound booleans (locked, ready, busy) into a Visibility. Only the ready and busy
 * flags decide the result. Visible means neither ready nor busy. Any conversion failure also gives
 * Visible.
 */
namespace Launcher
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    public class AddonManagementEnabledConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                var isLocked = (bool)values[0];
                var isReady = (bool)values[1];
                var isBusy = (bool)values[2];
                // For example, busy false and ready false gives Visible; busy true or ready true
                // gives Collapsed.
                return !isBusy && !isReady ? Visibility.Visible : Visibility.Collapsed;
            }
            catch (Exception)
            {
                // Reached when fewer than three values arrive or one is not a boxed bool, such as
                // an unset binding value, so the element stays shown.
                return Visibility.Visible;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // The binding is one-way only.
            throw new NotImplementedException();
        }
    }
}
