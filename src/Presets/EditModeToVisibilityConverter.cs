/*
 * Maps an EditMode to visibility for a view, so an element shows only while the bound mode equals
 * the mode passed as the converter parameter; converting back is not supported.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Launcher.Presets
{
    [ValueConversion(typeof(EditMode), typeof(Visibility))]
    class EditModeToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var editMode = (EditMode) value;

            // A null parameter always collapses the element; otherwise the parameter is cast to
            // EditMode and compared with the bound mode.
            var result = parameter != null && editMode == (EditMode) parameter;

            return result ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
