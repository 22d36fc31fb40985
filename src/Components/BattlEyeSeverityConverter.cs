/*
 * Maps a BattlEye severity to one of three images set on the converter, for one-way binding.
 */
namespace Launcher.Components
{
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using System.Windows.Media;

    using Launcher.ViewModels;

    internal class BattlEyeSeverityConverter : IValueConverter
    {
        public ImageSource InfoImage { get; set; }

        public ImageSource WarningImage { get; set; }

        public ImageSource ErrorImage { get; set; }
        
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var severity = (BattlEyeSeverity)value;

            switch (severity)
            {
                case BattlEyeSeverity.Info:
                    return InfoImage;
                case BattlEyeSeverity.Warning:
                    return WarningImage;
                case BattlEyeSeverity.Error:
                    return ErrorImage;
            }

            // Any severity other than Info, Warning and Error gets no image.
            return null;
        }

        /// <summary>
        /// Only one-way bindings are supported; converting back always throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
