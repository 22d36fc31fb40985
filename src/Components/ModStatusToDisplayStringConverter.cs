using System;
using System.Globalization;
using System.Windows.Data;

namespace Launcher.Components
{
    /// <summary>
    /// Gives the text set for a mod status, like ModStatusToImageConverter gives its image.
    /// </summary>
    public class ModStatusToDisplayStringConverter : IValueConverter
    {
        public string OkText { get; set; }
        public string CorruptedText { get; set; }
        public string UpdateAvailableText { get; set; }
        public string InstallationQueuedText { get; set; }
        public string InstallationQueuedListedText { get; set; }
        public string BusyText { get; set; }
        public string ListedText { get; set; }
        public string NotReadyText { get; set; }
        public string DependenciesMissingText { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is ModStatus))
            {
                return null;
            }

            switch ((ModStatus)value)
            {
                case ModStatus.Ok:
                    return OkText;
                case ModStatus.Corrupted:
                    return CorruptedText;
                case ModStatus.UpdateAvailable:
                    return UpdateAvailableText;
#pragma warning disable 612
                case ModStatus.InstallationQueued:
                    return InstallationQueuedText;
                case ModStatus.InstallationQueuedListed:
                    return InstallationQueuedListedText;
#pragma warning restore 612
                case ModStatus.Busy:
                    return BusyText;
                case ModStatus.Listed:
                    return ListedText;
                case ModStatus.NotReady:
                    return NotReadyText;
                case ModStatus.DependenciesMissing:
                    return DependenciesMissingText;
                default:
                    return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
