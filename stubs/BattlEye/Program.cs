// Stand-in for the BattlEye launcher. The BattlEye launcher is a host program that is not rebuilt
// here; this stand-in records the command line it was given, starts the game stand-in the way the
// real launcher starts the game, and exits.
//
// The launcher runs it as "<this exe> 2 1 <log mode> -exe <game exe name> <user parameters...>"
// with standard output redirected. Behaviour:
// - writes its own arguments, one per line (UTF-8, no BOM), to "<own exe file name>.args.txt"
//   next to its own exe, replacing the file of an earlier run;
// - writes status bytes (the values of Launcher.BattlEyeStatusCode) as raw bytes to standard
//   output, flushing after each: Starting (3); then LaunchingGame (8) once the game is started;
//   when nobody reads them any more (the launcher in no-launcher mode returns once it has started
//   this stand-in), a failing write or close of the output is ignored and the game still starts;
// - starts "<game exe name>" from its own folder with exactly the arguments after
//   "-exe <game exe name>" (arguments with spaces, tabs or quotes are quoted again), waits for it
//   to exit, then exits with 0;
// - if "-exe <name>" is missing, the named file does not exist next to this exe, or it cannot be
//   started, writes LaunchFailed (9) instead and exits with 1.
// It never writes a status that carries a message (InitializationFailed, FileLoadingBlocked).
namespace BattlEyeStandIn
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Text;

    internal static class Program
    {
        // Byte values of Launcher.BattlEyeStatusCode.
        private const byte Starting = 3;

        private const byte LaunchingGame = 8;

        private const byte LaunchFailed = 9;

        private static int Main(string[] args)
        {
            string exePath = Assembly.GetEntryAssembly().Location;
            string folder = Path.GetDirectoryName(exePath);
            File.WriteAllLines(Path.Combine(folder, Path.GetFileName(exePath) + ".args.txt"), args, new UTF8Encoding(false));

            Stream output = Console.OpenStandardOutput();
            try
            {
                WriteStatus(output, Starting);

                int exeIndex = Array.IndexOf(args, "-exe");
                if (exeIndex < 0 || exeIndex + 1 >= args.Length)
                {
                    Console.Error.WriteLine("No \"-exe <game exe name>\" among the arguments.");
                    WriteStatus(output, LaunchFailed);
                    return 1;
                }

                string gamePath = Path.Combine(folder, args[exeIndex + 1]);
                if (!File.Exists(gamePath))
                {
                    Console.Error.WriteLine("Game executable not found: " + gamePath);
                    WriteStatus(output, LaunchFailed);
                    return 1;
                }

                var startInfo = new ProcessStartInfo(gamePath, string.Join(" ", args.Skip(exeIndex + 2).Select(Quote)))
                    {
                        UseShellExecute = false,
                        WorkingDirectory = folder
                    };

                Process game;
                try
                {
                    game = Process.Start(startInfo);
                }
                catch (Exception exc)
                {
                    Console.Error.WriteLine("Unable to start the game: " + exc.Message);
                    WriteStatus(output, LaunchFailed);
                    return 1;
                }

                WriteStatus(output, LaunchingGame);

                using (game)
                {
                    game.WaitForExit();
                }
            }
            finally
            {
                Ignoring(output.Dispose);
            }

            return 0;
        }

        private static void WriteStatus(Stream output, byte status)
        {
            Ignoring(() =>
            {
                output.WriteByte(status);
                output.Flush();
            });
        }

        /// <summary>Runs an action on the status output; a write fault (no reader) is ignored.</summary>
        private static void Ignoring(Action action)
        {
            try
            {
                action();
            }
            catch (IOException)
            {
            }
        }

        /// <summary>
        /// Quotes one argument for a command line string the way the Windows C runtime splits it:
        /// backslashes are doubled only where they come before a quote.
        /// </summary>
        private static string Quote(string argument)
        {
            if (argument.Length > 0 && argument.IndexOfAny(new[] { ' ', '\t', '"' }) < 0)
            {
                return argument;
            }

            var quoted = new StringBuilder("\"");
            int backslashes = 0;
            foreach (char c in argument)
            {
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }

                if (c == '"')
                {
                    quoted.Append('\\', backslashes * 2 + 1);
                }
                else
                {
                    quoted.Append('\\', backslashes);
                }

                backslashes = 0;
                quoted.Append(c);
            }

            quoted.Append('\\', backslashes * 2);
            quoted.Append('"');
            return quoted.ToString();
        }
    }
}
