// Stand-in for the maker's Utils library (not available): KeyValueTagContainer, which reads the
// key-value tags of a workshop item (its signatures, version and which library bitness it ships).
namespace Utils.GameData.Steam
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Keys (ignoring case): "signature" (one key per signature; a value may also list several
    /// separated by ';'), "version", "contains32BitLibs" and "contains64BitLibs" (true/false or 1/0).
    /// Other keys are ignored.
    /// </summary>
    public class KeyValueTagContainer
    {
        public KeyValueTagContainer()
        {
            Signatures = new List<string>();
        }

        public List<string> Signatures { get; private set; }

        public string Version { get; private set; }

        public bool Contains32BitLibs { get; private set; }

        public bool Contains64BitLibs { get; private set; }

        public void Load(IEnumerable<KeyValuePair<string, string>> tags)
        {
            if (tags == null)
            {
                return;
            }
            foreach (KeyValuePair<string, string> tag in tags)
            {
                string key = (tag.Key ?? string.Empty).Trim();
                string value = (tag.Value ?? string.Empty).Trim();
                if (string.Equals(key, "signature", StringComparison.OrdinalIgnoreCase))
                {
                    Signatures.AddRange(value.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                        .Select(t => t.Trim())
                        .Where(t => t.Length > 0));
                }
                else if (string.Equals(key, "version", StringComparison.OrdinalIgnoreCase))
                {
                    Version = value;
                }
                else if (string.Equals(key, "contains32BitLibs", StringComparison.OrdinalIgnoreCase))
                {
                    Contains32BitLibs = IsTrue(value);
                }
                else if (string.Equals(key, "contains64BitLibs", StringComparison.OrdinalIgnoreCase))
                {
                    Contains64BitLibs = IsTrue(value);
                }
            }
        }

        private static bool IsTrue(string value)
        {
            return value == "1" || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
        }
    }
}
