/*
 * Maps a difficulty to one of four configurable display strings for one-way binding. Unmappable
 * input yields UnsetValue, so the binding uses its fallback.
 */
namespace Launcher.Components.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;

    using Launcher.Steam.Servers;

    public class DifficultyToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // Null, or a value of another type, makes this unboxing throw; the catch below
                // returns UnsetValue.
                var difficulty = (Difficulty)value;

                switch (difficulty)
                {
                    case Difficulty.Recruit:
                        return RecruitDisplayText;
                    case Difficulty.Regular:
                        return RegularDisplayText;
                    case Difficulty.Veteran:
                        return VeteranDisplayText;
                    case Difficulty.Custom:
                        return CustomDisplayText;
                    default:
                        // Numeric values outside the four named difficulties land here.
                        return System.Windows.DependencyProperty.UnsetValue;
                }
            }
            catch (Exception)
            {
                return System.Windows.DependencyProperty.UnsetValue;
            }
        }

        public string CustomDisplayText { get; set; }

        public string VeteranDisplayText { get; set; }

        public string RegularDisplayText { get; set; }

        public string RecruitDisplayText { get; set; }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
