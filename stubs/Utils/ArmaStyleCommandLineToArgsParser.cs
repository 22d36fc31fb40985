// Stand-in for the maker's Utils library (not available): splitting a command line into arguments
// the way the game reads it (ICommandLineToArgsParser, ArmaStyleCommandLineToArgsParser).
namespace Utils
{
    using System.Collections.Generic;
    using System.Text;

    public interface ICommandLineToArgsParser
    {
        string[] ParseCommandLine(string commandLine);
    }

    /// <summary>
    /// Arguments are separated by whitespace outside double quotes; the quotes stay in the
    /// argument ("-mod=a b" gives "-mod=a b", -mod="a b" gives -mod="a b"), so the launcher can
    /// join the arguments again unchanged. "-name=value" stays one argument.
    /// </summary>
    public class ArmaStyleCommandLineToArgsParser : ICommandLineToArgsParser
    {
        public string[] ParseCommandLine(string commandLine)
        {
            var result = new List<string>();
            if (string.IsNullOrEmpty(commandLine))
                return result.ToArray();

            var current = new StringBuilder();
            bool inQuotes = false;
            bool hasToken = false;
            foreach (var c in commandLine)
            {
                if (c == '"')
                {
                    inQuotes = !inQuotes;
                    current.Append(c);
                    hasToken = true;
                }
                else if (char.IsWhiteSpace(c) && !inQuotes)
                {
                    if (hasToken)
                        result.Add(current.ToString());
                    current.Clear();
                    hasToken = false;
                }
                else
                {
                    current.Append(c);
                    hasToken = true;
                }
            }
            if (hasToken)
                result.Add(current.ToString());
            return result.ToArray();
        }
    }
}
