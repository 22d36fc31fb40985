/*
 * A one-way binding converter that passes a string through HtmlStripper.StripHtml so HTML shows as
 * plain text. Converting back is not supported.
 */
using System;
using System.Windows.Data;

namespace Launcher.Components {
    class HtmlToTextTagStrippingConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A non-string value makes this cast throw.
            return HtmlStripper.StripHtml((string)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
