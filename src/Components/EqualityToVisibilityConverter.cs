/*
 * Shows an element only when the bound value's text equals the converter parameter, ignoring case,
 * and converts true back into the enum member the parameter names.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Launcher.Components {
	public class EqualityToVisibilityConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (value == null || parameter == null)
			{
				// Missing input gives Hidden, which keeps the element's layout space. A mismatch
				// gives Collapsed, which does not.
				return Visibility.Hidden;
			}

			string stringValue = value.ToString();
			string stringParam = parameter.ToString();

			return stringValue.Equals(stringParam, StringComparison.InvariantCultureIgnoreCase)
				? Visibility.Visible
				: Visibility.Collapsed;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (value == null || parameter == null)
			{
				return null;
			}

			bool boolValue = (bool)value;
			string stringParam = parameter.ToString();
			if (boolValue)
			{
				return Enum.Parse(targetType, stringParam);
			}
			return null;
		}
	}
}
