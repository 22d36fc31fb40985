/*
 * Splits one command-line token into prefix, name and optional value, and compares entries by
 * name. Parse strips quotes around the whole token and then around the value. The regex takes
 * leading non-word characters as the prefix, text up to the first '=' as the name, and the rest as
 * the value.
 */
namespace Launcher
{
    using System;
    using System.Text.RegularExpressions;

    public class CommandLineValue
    {
        private static readonly Regex Parser = new Regex(@"(?<prefix>(\W)*)?(?<name>([^=]+))(=(?<value>(.*)))?", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        public string Prefix { get; set; }

        public string Name { get; set; }

        public string Value { get; set; }

        public static CommandLineValue Parse(string input)
        {
            string value = input.Trim();

            if (value.StartsWith("\"") && value.EndsWith("\""))
            {
                value = value.Trim('"');
            }

            Match match = Parser.Match(value);
            return new CommandLineValue(
                match.Groups["prefix"].Value, 
                match.Groups["name"].Value, 
                match.Groups["value"].Success ? CleanupValue(match.Groups["value"].Value) : null);
        }

        private static string CleanupValue(string value)
        {
            if (value != null && value.StartsWith("\"") && value.EndsWith("\""))
            {
                return value.Substring(1, value.Length - 2);
            }

            return value;
        }

        public CommandLineValue(string name, string value)
        {
            Prefix = null;
            Name = name;
            Value = value;
        }


        public CommandLineValue(string prefix, string name, string value)
        {
            Prefix = prefix;
            Name = name;
            Value = value;
        }

        public bool MatchName(string parameterName, string prefix)
        {
            // A null prefix and an empty prefix are different here, so an entry built by Parse,
            // whose prefix is "", does not match a null prefix.
            return string.Equals(Name, parameterName, StringComparison.InvariantCultureIgnoreCase) && string.Equals(Prefix, prefix, StringComparison.InvariantCultureIgnoreCase);
        }

        public bool MatchName(string parameterName)
        {
            return string.Equals(Name, parameterName, StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
