/*
 * Looks a branch name up in a list of known branches, declared as XAML content, and returns that
 * branch's display name. Names are compared ignoring case. If nothing matches, it returns
 * UnknownBranchDisplayName.
 */
namespace Launcher.Components
{
    using System;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Data;
    using System.Windows.Markup;

    using Launcher.Controls;

    [ContentProperty("KnownBranches")]
    public class BranchNameToDisplayNameConverter : IValueConverter
    {
        public ObservableCollection<KnownBranchData> KnownBranches { get; set; }

        public string UnknownBranchDisplayName { get; set; }

        public BranchNameToDisplayNameConverter()
        {
            KnownBranches = new ObservableCollection<KnownBranchData>();
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                // Non-string and unset values return an empty string. A null value skips this
                // check and reaches the lookup, where it matches only an entry whose branch name
                // is null.
                if (value == System.Windows.DependencyProperty.UnsetValue || !(value is string) || KnownBranches == null)
                {
                    return "";
                }
            }

            var branchName = (string)value;
            KnownBranchData match = KnownBranches.FirstOrDefault(
                t => string.Equals(t.SteamBranchName, branchName, StringComparison.InvariantCultureIgnoreCase));

            if (match == null)
            {
                return UnknownBranchDisplayName;
            }

            return match.DisplayName;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
