// Stand-in for the maker's Utils library (not available): mod name normalisation used to match a
// server's mod names to local mods (IModNameNormalizer, ModNameNormalizer, NormalizedModName).
namespace Utils
{
    using System;
    using System.Linq;
    using System.Text.RegularExpressions;

    public interface IModNameNormalizer
    {
        NormalizedModName Normalize(string name);
    }

    public class ModNameNormalizer : IModNameNormalizer
    {
        private static readonly Regex Whitespace = new Regex(@"\s+", RegexOptions.Compiled);

        /// <summary>
        /// Level 1: trimmed, lower-case, leading '@' removed, whitespace collapsed to one space.
        /// Level 2: level 1 reduced to its letters and digits.
        /// </summary>
        public NormalizedModName Normalize(string name)
        {
            var level1 = Whitespace.Replace((name ?? string.Empty).Trim().TrimStart('@').Trim(), " ").ToLowerInvariant();
            var level2 = new string(level1.Where(char.IsLetterOrDigit).ToArray());
            return new NormalizedModName(name, level1, level2);
        }
    }

    public sealed class NormalizedModName : IEquatable<NormalizedModName>
    {
        public NormalizedModName(string originalName, string normalizedNameLevel1, string normalizedNameLevel2)
        {
            OriginalName = originalName;
            NormalizedNameLevel1 = normalizedNameLevel1;
            NormalizedNameLevel2 = normalizedNameLevel2;
        }

        public string OriginalName { get; private set; }
        public string NormalizedNameLevel1 { get; private set; }
        public string NormalizedNameLevel2 { get; private set; }

        /// <summary>Two names match when their level 2 forms are equal and not empty.</summary>
        public bool Matches(NormalizedModName other)
        {
            return other != null && NormalizedNameLevel2.Length > 0
                && string.Equals(NormalizedNameLevel2, other.NormalizedNameLevel2, StringComparison.Ordinal);
        }

        public bool Equals(NormalizedModName other)
        {
            return other != null
                && string.Equals(NormalizedNameLevel1, other.NormalizedNameLevel1, StringComparison.Ordinal);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as NormalizedModName);
        }

        public override int GetHashCode()
        {
            return NormalizedNameLevel1.GetHashCode();
        }

        public override string ToString()
        {
            return NormalizedNameLevel1;
        }
    }
}
