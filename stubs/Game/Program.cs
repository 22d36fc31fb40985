// Stand-in for the game executable (32-bit and 64-bit builds share this file). The game is a host
// program that is not rebuilt here; this stand-in only records the command line it was given and
// exits, so a run started by the launcher (directly or through the BattlEye launcher) can be checked.
//
// Behaviour:
// - writes its arguments, one per line (UTF-8, no BOM), to "<own exe file name>.args.txt" next to
//   its own exe, replacing the file of an earlier run;
// - if GAME_STANDIN_WAIT_MS holds a number of milliseconds, sleeps that long (so a monitor can
//   find the running process);
// - exits with the code in GAME_STANDIN_EXIT_CODE (0 when unset or not a number).
namespace GameStandIn
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Text;
    using System.Threading;

    internal static class Program
    {
        private const string ExitCodeVariable = "GAME_STANDIN_EXIT_CODE";

        private const string WaitVariable = "GAME_STANDIN_WAIT_MS";

        private static int Main(string[] args)
        {
            string exePath = Assembly.GetEntryAssembly().Location;
            string argsFile = Path.Combine(Path.GetDirectoryName(exePath), Path.GetFileName(exePath) + ".args.txt");
            File.WriteAllLines(argsFile, args, new UTF8Encoding(false));

            int waitMs = ReadNumber(WaitVariable, 0);
            if (waitMs > 0)
            {
                Thread.Sleep(waitMs);
            }

            return ReadNumber(ExitCodeVariable, 0);
        }

        private static int ReadNumber(string variable, int fallback)
        {
            string text = Environment.GetEnvironmentVariable(variable);
            int value;
            return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : fallback;
        }
    }
}
