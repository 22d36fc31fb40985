/*
 * Tells whether a raw command line contains the -server switch by splitting it with the same
 * parser that CommandLineContainer uses by default.
 */
namespace Launcher
{
    using System;
    using System.Linq;
    using System.Windows;

    using Utils;

    public class CmdLineParametersHelper
    {
        public static bool ParametersContainsServerParameter(string parameters)
        {
            var parser = new ArmaStyleCommandLineToArgsParser();
            var commandLineArgs = parser.ParseCommandLine(parameters).ToList();
            // Whole tokens are compared ignoring case, so -SERVER matches but -server=1 does not.
            return commandLineArgs.Contains("-server", StringComparer.InvariantCultureIgnoreCase);
        }
    }
}
