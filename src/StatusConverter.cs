/*
 * Builds one status line from five bound values, in this order: offline flag, total size,
 * downloaded size, formatted name and updating flag. Offline mode wins before the other values are
 * read. Any failed cast or format gives "(?)".
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace Launcher
{
    class StatusConverter : IMultiValueConverter
    {
        public string OfflineModeText { get; set; }
        public string UpdatedText { get; set; }
        public string UpdatingText { get; set; }
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                var inOfflineMode = (bool)values[0];

                if (inOfflineMode) return OfflineModeText;

                var totalSize = (ulong)values[1];
                var fileSize = (ulong)values[2];
                var formattedName = (string)values[3];
                var isUpdating = (bool)values[4];

                if (isUpdating) {
                    // UpdatingText gets {0} the name, {1} and {2} the sizes in MiB, and {3} the
                    // percentage. For example, 5242880 of 10485760 bytes gives 5, 10 and 50.
                    return String.Format(UpdatingText, formattedName, fileSize/1024f/1024f, totalSize/1024f/1024f, (float) fileSize /totalSize *100.0f);
                }

                return UpdatedText;
            }
            catch (Exception e)
            {
                return "(?)";
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
