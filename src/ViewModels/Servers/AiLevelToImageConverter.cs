/*
 * A WPF value converter that maps an AI level to one of four icons assigned as properties. It
 * returns null for anything it cannot map. It only works one way.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using log4net;

namespace Launcher.ViewModels.Servers
{
    public class AiLevelToImageConverter : IValueConverter
    {
        public ImageSource NoviceIcon { get; set; }
        public ImageSource NormalIcon { get; set; }
        public ImageSource ExpertIcon { get; set; }
        public ImageSource CustomIcon { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // A null or non-AiLevel value makes this cast throw. The exception is swallowed
                // and null is returned, as it is for an enum value outside the four cases.
                var ai = (AiLevel)value;
                switch (ai)
                {
                    case AiLevel.Novice:
                        return NoviceIcon;
                    case AiLevel.Normal:
                        return NormalIcon;
                    case AiLevel.Expert:
                        return ExpertIcon;
                    case AiLevel.Custom:
                        return CustomIcon;
                }
            }
            catch (Exception exception)
            {
                // ignore
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Bindings using this converter must be one-way, because converting back throws.
            throw new NotImplementedException();
        }
    }
}
