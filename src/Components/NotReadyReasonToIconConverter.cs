/*
 * Picks one of five settable images for a NotReadyReason value, so a view can show readiness as an
 * icon. The images are assigned through the properties, and any left unassigned come back as null.
 */
using Launcher.Views;

namespace Launcher.Components
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Media;

    internal class NotReadyReasonToIconConverter : IValueConverter
    {
        #region Public Properties

        public ImageSource CorruptedImage { get; set; }

        public ImageSource NotReadyImage { get; set; }

        public ImageSource BusyImage { get; set; }

        public ImageSource ListedImage { get; set; }

        public ImageSource ReadyImage { get; set; }

        #endregion Public Properties

        #region Public Methods

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed NotReadyReason, because unboxing null or another type
            // throws here rather than reaching the default branch.
            NotReadyReason itemReadyStatus = (NotReadyReason)value;
            switch (itemReadyStatus)
            {
                case NotReadyReason.NotReady:
                    return NotReadyImage;

                case NotReadyReason.Corrupted:
                        return CorruptedImage;

                case NotReadyReason.BeingProcessed:
                    return BusyImage;

                case NotReadyReason.NotInstalled:
                    return ListedImage;

                case NotReadyReason.None:
                    return ReadyImage;

                default:
                    // A value with no case returns an empty string rather than an image source.
                    return "";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion Public Methods
    }
}
