/*
 * Picks the image for a mod status from nine ImageSource properties set on the converter instance;
 * a status without a case, or a property left unset, gives null, so no image is shown.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace Launcher.Components
{
    public class ModStatusToImageConverter : IValueConverter
    {
        /// <summary>
        /// These are plain CLR properties, not dependency properties, so each can be assigned when
        /// the converter is created but can't be the target of a binding.
        /// </summary>
        public ImageSource OkImage { get; set; }
        public ImageSource CorruptedImage { get; set; }
        public ImageSource UpdateAvailableImage { get; set; }
        public ImageSource InstallationQueuedImage { get; set; }
        public ImageSource InstallationQueuedListedImage { get; set; }
        public ImageSource BusyImage { get; set; }
        public ImageSource ListedImage { get; set; }
        public ImageSource NotReadyImage { get; set; }
        public ImageSource DependenciesMissingImage { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unboxing to the non-nullable enum means a null value throws NullReferenceException
            // rather than reaching the default case.
            var modStatus = (ModStatus) value;
            switch (modStatus)
            {
                case ModStatus.Ok:
                    return OkImage;
                case ModStatus.Corrupted:
                    return CorruptedImage;
                case ModStatus.UpdateAvailable:
                    return UpdateAvailableImage;
                case ModStatus.InstallationQueued:
                    return InstallationQueuedImage;
                case ModStatus.Busy:
                    return BusyImage;
                case ModStatus.InstallationQueuedListed:
                    return InstallationQueuedListedImage;
                case ModStatus.Listed:
                    return ListedImage;
                case ModStatus.NotReady:
                    return NotReadyImage;
                case ModStatus.DependenciesMissing:
                    return DependenciesMissingImage;
                default:
                    return null;
            }
        }

        /// <summary>
        /// One-way only: writing an image back to a status throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
