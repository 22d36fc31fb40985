/*
 * Holds a command line as an editable list of prefix/name/value entries. The constructor splits
 * the trimmed text with a parser and parses each non-blank token. The Reduce and ReduceAndReplace
 * methods edit the list in place, and ToString joins the entries back into a single string. Names
 * match ignoring case; the overloads that take a prefix also compare the prefix ignoring case.
 * Parsed entries carry an empty prefix rather than null.
 */
namespace Launcher
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Windows.Controls.Primitives;

    using Utils;

    public class CommandLineContainer
    {
        #region Constructors

        public CommandLineContainer(string rawParameters)
            : this(rawParameters, new ArmaStyleCommandLineToArgsParser())
        {
        }

        public CommandLineContainer(string rawParameters, ICommandLineToArgsParser parser)
        {
            CommandLineToArgsParser = parser;
            // Trim throws if rawParameters is null, so callers must pass a string.
            RawParameters = rawParameters.Trim();
            Parameters = new List<CommandLineValue>();

            foreach (var item in parser.ParseCommandLine(RawParameters))
            {
                // Blank tokens are skipped, so stray whitespace never becomes an entry with an
                // empty name.
                if (!string.IsNullOrWhiteSpace(item))
                {
                    Parameters.Add(CommandLineValue.Parse(item));
                }
            }
        }

        #endregion

        #region Public Properties

        public IList<CommandLineValue> Parameters { get; private set; }
        #endregion
        #region Properties

        private ICommandLineToArgsParser CommandLineToArgsParser { get; set; }

        private string RawParameters { get; set; }

        #endregion

        #region Public Methods and Operators

        public void Reduce(string parameterName)
        {
            // Keeps the first entry with this name and removes every later one. The matches are
            // copied into a list first, so Parameters is not modified while it is still being
            // enumerated. Example: -nosplash -x -nosplash becomes -nosplash -x.
            List<CommandLineValue> redundant = Parameters.Where(t => t.MatchName(parameterName)).Skip(1).ToList();
            redundant.Apply(
                t =>
                    {
                        Parameters.Remove(t);
                    });
        }

        public void Reduce(string prefix, string parameterName)
        {
            List<CommandLineValue> redundant = Parameters.Where(t => t.MatchName(parameterName, prefix)).Skip(1).ToList();
            redundant.Apply(
                t =>
                    {
                        Parameters.Remove(t);
                    });
        }

        /// <summary>
        /// Removes every entry with this name, whatever its prefix, and appends one unprefixed
        /// entry at the end, so the parameter moves to the last position.
        /// </summary>
        public void ReduceAndReplace(string parameterName, string value)
        {
            List<CommandLineValue> redundant = Parameters.Where(t => t.MatchName(parameterName)).ToList();
            redundant.Apply(
                t =>
                    {
                        Parameters.Remove(t);
                    });
            Parameters.Add(new CommandLineValue(parameterName, value));
        }

        /// <summary>
        /// Matching here ignores the prefix. Example: -profiles=a profiles=b with ("-", "profiles",
        /// "c") gives -profiles=c, placed at the end.
        /// </summary>
        public void ReduceAndReplace(string prefix, string parameterName, string value)
        {
            List<CommandLineValue> redundant = Parameters.Where(t => t.MatchName(parameterName)).ToList();
            redundant.Apply(
                t =>
                    {
                        Parameters.Remove(t);
                    });
            Parameters.Add(new CommandLineValue(prefix, parameterName, value));
        }

        public bool HasParameter(string parameterName)
        {
            return Parameters.Any(t => t.MatchName(parameterName));
        }

        public bool HasParameter(string prefix, string parameterName)
        {
            return Parameters.Any(t => t.MatchName(parameterName, prefix));
        }

        /// <summary>
        /// Returns one element per matching entry in list order, with null for an entry written
        /// without '='. Returns an empty array when nothing matches.
        /// </summary>
        public string[] GetValue(string parameterName)
        {
            return Parameters.Where(t => t.MatchName(parameterName)).Select(t => t.Value).ToArray();
        }

        public string[] GetValue(string prefix, string parameterName)
        {
            return Parameters.Where(t => t.MatchName(parameterName, prefix)).Select(t => t.Value).ToArray();
        }

        public override string ToString()
        {
            var sb = new StringBuilder();
            foreach (CommandLineValue p in Parameters)
            {
                // A token is quoted as a whole when its name or value contains a space. Example:
                // prefix -, name profiles and value C:\My Files give "-profiles=C:\My Files".
                bool hasSpaces = p.Name.IndexOf(' ') > -1 || (p.Value != null && p.Value.IndexOf(' ') > -1);

                if (hasSpaces)
                {
                    sb.Append("\"");
                }
                if (p.Prefix != null)
                {
                    sb.Append(p.Prefix);
                }
                sb.Append(p.Name);
                if (p.Value != null)
                {
                    sb.Append("=");
                    sb.Append( p.Value);
                }
                if (hasSpaces)
                {
                    sb.Append("\"");
                }
                sb.Append(" ");
            }

            // Removes the single trailing separator; an empty list yields an empty string.
            if (sb.Length > 0)
            {
                sb.Remove(sb.Length - 1, 1);
            }

            return sb.ToString();
        }

        #endregion
    }
}
