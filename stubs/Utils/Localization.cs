// Stand-in for the maker's Utils library (not available): Localization, which turns a language
// name such as "english" or "chinese (simplified)" into a specific culture.
namespace Utils
{
    using System;
    using System.Globalization;
    using System.Linq;

    public static class Localization
    {
        /// <summary>
        /// Finds the neutral culture whose English name (first word) matches the language name,
        /// and returns its default specific culture; null when nothing matches.
        /// </summary>
        public static CultureInfo GetSpecificCulture(string language)
        {
            if (string.IsNullOrWhiteSpace(language))
                return null;

            var name = language.Trim();
            if (name.StartsWith("chinese", StringComparison.OrdinalIgnoreCase))
            {
                var traditional = name.IndexOf("tra", StringComparison.OrdinalIgnoreCase) >= 0;
                return CultureInfo.GetCultureInfo(traditional ? "zh-TW" : "zh-CN");
            }

            var neutral = CultureInfo.GetCultures(CultureTypes.NeutralCultures)
                .Where(c => c.Name.Length > 0)
                .FirstOrDefault(c => string.Equals(c.EnglishName.Split(' ')[0], name, StringComparison.OrdinalIgnoreCase)
                                  || string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
            if (neutral == null)
            {
                try
                {
                    // A culture name such as "en-US" is accepted as well.
                    var culture = CultureInfo.GetCultureInfo(name);
                    return culture.IsNeutralCulture ? CultureInfo.CreateSpecificCulture(culture.Name) : culture;
                }
                catch (CultureNotFoundException)
                {
                    return null;
                }
            }
            return CultureInfo.CreateSpecificCulture(neutral.Name);
        }
    }
}
