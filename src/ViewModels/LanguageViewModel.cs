/*
 * Wraps a culture for language selection and derives two display labels from its neutral parent
 * culture. GetParent walks up the culture's Parent chain to that neutral culture, with two fixed
 * mappings for Chinese. Equality and hashing use only the wrapped culture, not the labels.
 */
using System;
using System.Globalization;
using SharedResources.Mvvm;
using Utils;

namespace Launcher.ViewModels
{
    public class LanguageViewModel : ViewModel
    {
        private CultureInfo CultureInfo { get; set; }
        public string LegacyName { get; set; }
        public string DoubleDisplayString { get; set; }

        public LanguageViewModel(CultureInfo culture)
        {
            CultureInfo = culture;

            CultureInfo parent = GetParent(culture);
            // The two Chinese scripts get fixed labels; for any other culture the label is the
            // first word of the parent's display name, so "Norwegian Bokmål" gives "Norwegian".
            if (String.Equals(parent.Name, "zh-Hans", StringComparison.InvariantCultureIgnoreCase))
                LegacyName = "Chinese (Simplified)";

            else if (String.Equals(parent.Name, "zh-Hant", StringComparison.InvariantCultureIgnoreCase))
                LegacyName = "Chinese (Tranditional)";
            else
                LegacyName = parent.DisplayName.UppercaseFirst().Split(' ')[0];

            DoubleDisplayString = String.Format("{0} ({1})", parent.NativeName.UppercaseFirst(), parent.DisplayName.UppercaseFirst());
        }

        public LanguageViewModel(CultureInfo culture, string legacyName)
        {
            CultureInfo = culture;
            LegacyName = legacyName;

            // The caller's legacy name is kept as given; only the native and display label is
            // derived here.
            DoubleDisplayString = String.Format("{0} ({1})", GetParent(culture).NativeName.UppercaseFirst(), GetParent(culture).DisplayName.UppercaseFirst());
        }

        /// <summary>
        /// Two view models for the same culture are equal even when their LegacyName values differ.
        /// </summary>
        protected bool Equals(LanguageViewModel other)
        {
            return Equals(CultureInfo, other.CultureInfo);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != this.GetType()) return false;
            return Equals((LanguageViewModel) obj);
        }

        public override int GetHashCode()
        {
            if (CultureInfo == null)
                return 0;

            return CultureInfo.GetHashCode();
        }

        /// <summary>
        /// The two LCIDs are mapped straight to zh-Hant and zh-Hans; any other specific culture
        /// recurses through Parent until a neutral culture is reached, for example en-US to en.
        /// </summary>
        private CultureInfo GetParent(CultureInfo culture)
        {
            if (culture.LCID == 31748) return new CultureInfo("zh-Hant");
            if (culture.LCID == 4) return new CultureInfo("zh-Hans");

            if (culture.IsNeutralCulture) return culture;

            return GetParent(culture.Parent);
        }
    }
}
