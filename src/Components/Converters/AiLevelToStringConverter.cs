/*
 * Maps an AI level to one of four configurable display strings for one-way binding. Anything it
 * cannot map yields UnsetValue.
 */
namespace Launcher.Components.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;

    using Launcher.Steam.Servers;

    public class AiLevelToStringConverter : IValueConverter
    {
        public string CustomDisplayString { get; set; }

        public string ExpertDisplayString { get; set; }

        public string NormalDisplayString { get; set; }

        public string NoviceDisplayString { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // Null, or a value of another type, makes this unboxing throw; the empty catch
                // then leads to the UnsetValue return below.
                var aiLevel = (AiLevel)value;

                switch (aiLevel)
                {
                    case AiLevel.Novice:
                        return NoviceDisplayString;
                    case AiLevel.Normal:
                        return NormalDisplayString;
                    case AiLevel.Expert:
                        return ExpertDisplayString;
                    case AiLevel.Custom:
                        return CustomDisplayString;
                }
            }
            catch (Exception)
            {
            }

            // Also reached for an AiLevel outside the four named cases, because the switch has no
            // default.
            return System.Windows.DependencyProperty.UnsetValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
