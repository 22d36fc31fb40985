// Stand-in for the maker's Utils library (not available): small string and object extension
// methods (UppercaseFirst, ToTitleCase, ReplaceString, ReplaceAll, IsNull, As, DumpToString).
namespace Utils
{
    using System;
    using System.Globalization;
    using System.Text;

    public static class StringExtensions
    {
        /// <summary>"english" gives "English"; null or empty is returned unchanged.</summary>
        public static string UppercaseFirst(this string s)
        {
            if (string.IsNullOrEmpty(s))
                return s;
            return char.ToUpper(s[0], CultureInfo.CurrentCulture) + s.Substring(1);
        }

        /// <summary>
        /// Capitalises each word; a PascalCase identifier is split into words first
        /// ("ModLoadedEvent" gives "Mod Loaded Event").
        /// </summary>
        public static string ToTitleCase(this string s)
        {
            if (string.IsNullOrEmpty(s))
                return s;
            var sb = new StringBuilder(s.Length + 8);
            for (int i = 0; i < s.Length; i++)
            {
                var c = s[i];
                if (i > 0 && char.IsUpper(c) && char.IsLower(s[i - 1]))
                    sb.Append(' ');
                sb.Append(c);
            }
            return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(sb.ToString());
        }

        /// <summary>string.Replace with a comparison type.</summary>
        public static string ReplaceString(this string s, string oldValue, string newValue, StringComparison comparison)
        {
            if (s == null)
                throw new ArgumentNullException(nameof(s));
            if (string.IsNullOrEmpty(oldValue))
                throw new ArgumentException("The value to replace cannot be empty.", nameof(oldValue));

            var sb = new StringBuilder();
            int start = 0;
            int index;
            while ((index = s.IndexOf(oldValue, start, comparison)) >= 0)
            {
                sb.Append(s, start, index - start).Append(newValue);
                start = index + oldValue.Length;
            }
            sb.Append(s, start, s.Length - start);
            return sb.ToString();
        }

        /// <summary>Replaces every occurrence of any of the given characters.</summary>
        public static string ReplaceAll(this string s, char[] chars, char replacement)
        {
            if (s == null || chars == null || chars.Length == 0)
                return s;
            var buffer = s.ToCharArray();
            for (int i = 0; i < buffer.Length; i++)
            {
                if (Array.IndexOf(chars, buffer[i]) >= 0)
                    buffer[i] = replacement;
            }
            return new string(buffer);
        }
    }

    public static class ObjectExtensions
    {
        public static bool IsNull(this object o)
        {
            return o == null;
        }

        /// <summary>Cast with "as": null when the object is not a T.</summary>
        public static T As<T>(this object o) where T : class
        {
            return o as T;
        }
    }

    public static class ExceptionExtensions
    {
        /// <summary>The exception and, for an aggregate, each inner exception with its stack trace.</summary>
        public static string DumpToString(this Exception exception)
        {
            if (exception == null)
                return string.Empty;
            var sb = new StringBuilder();
            sb.AppendLine(exception.ToString());
            if (exception is AggregateException aggregate)
            {
                int i = 0;
                foreach (var inner in aggregate.Flatten().InnerExceptions)
                    sb.AppendFormat("---> ({0}) ", i++).AppendLine(inner.ToString());
            }
            return sb.ToString();
        }
    }
}
