/*
 * Holds an empty server-state class and a WPF multi-value converter that supplies a sort arrow
 * image for one sort mode. The converter takes the current sort mode and direction from a binding.
 * It returns an image only when that mode equals the mode this instance was configured with.
 */
using System;
using System.Linq;

namespace Launcher.ViewModels.Servers
{
	public class NoModsState : IServerState
	{
		public NoModsState()
		{
			
		}
	}

	public class PingSortModeMarkConverter : System.Windows.Data.IMultiValueConverter
	{
		public PingSorterMode ExpectedSortMode { get; set; }

		public System.Windows.Media.ImageSource UpSymbol { get; set; }

		public System.Windows.Media.ImageSource DownSymbol { get; set; }

		public object Convert(object[] values, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// At least two values are required, and any still-unset input yields UnsetValue, so
			// the binding falls back instead of showing a wrong arrow.
			if (values.Length < 2 || values.Any(v=>v == System.Windows.DependencyProperty.UnsetValue))
			{
				return System.Windows.DependencyProperty.UnsetValue;
			}
			// A failed cast, from a value of the wrong type, is swallowed and also yields
			// UnsetValue.
			try
			{
				var sortMode = (PingSorterMode)values[0];
				var sortDirection = (bool)values[1];
				if (this.ExpectedSortMode == sortMode)
				{
					// A true direction selects DownSymbol and false selects UpSymbol.
					return sortDirection ? this.DownSymbol : this.UpSymbol;
				}
			}
			catch (Exception)
			{
			}
			return System.Windows.DependencyProperty.UnsetValue;
		}

		public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
