// Stand-in for the maker's SharedResources library (not available).
// Holds ApplicationExtension: restarting the running application's executable.

using System;
using System.Diagnostics;
using System.Windows;

namespace SharedResources
{
    public static class ApplicationExtension
    {
        /// <summary>Starts the executable again without arguments and shuts this application down.</summary>
        public static void Restart(this Application application)
        {
            if (application == null) throw new ArgumentNullException(nameof(application));
            StartNewInstance(application, string.Empty);
            Shutdown(application);
        }

        /// <summary>Starts the executable again with this process's arguments and shuts this application down.</summary>
        public static void RestartWithOriginalCommandLine(this Application application)
        {
            if (application == null) throw new ArgumentNullException(nameof(application));
            StartNewInstance(application, GetOriginalArguments());
            Shutdown(application);
        }

        /// <summary>Starts the executable again with <paramref name="arguments"/> and ends this process with <paramref name="exitCode"/>.</summary>
        public static void RestartAndExit(this Application application, string arguments, int exitCode)
        {
            if (application == null) throw new ArgumentNullException(nameof(application));
            StartNewInstance(application, arguments ?? string.Empty);
            Environment.Exit(exitCode);
        }

        private static void StartNewInstance(Application application, string arguments)
        {
            // The new process must not find this one's single-instance mark.
            (application as ApplicationBase)?.DisableSingleInstance();

            string executable;
            using (var process = Process.GetCurrentProcess())
            {
                executable = process.MainModule.FileName;
            }

            Process.Start(new ProcessStartInfo(executable, arguments)
            {
                UseShellExecute = false,
                WorkingDirectory = Environment.CurrentDirectory
            });
        }

        private static void Shutdown(Application application)
        {
            if (application.Dispatcher.CheckAccess())
            {
                application.Shutdown();
            }
            else
            {
                application.Dispatcher.Invoke(() => application.Shutdown());
            }
        }

        /// <summary>The raw command line without the executable, as this process got it.</summary>
        private static string GetOriginalArguments()
        {
            var commandLine = Environment.CommandLine.TrimStart();
            int end;
            if (commandLine.StartsWith("\"", StringComparison.Ordinal))
            {
                end = commandLine.IndexOf('"', 1);
                end = end < 0 ? commandLine.Length : end + 1;
            }
            else
            {
                end = commandLine.IndexOf(' ');
                end = end < 0 ? commandLine.Length : end;
            }

            return commandLine.Substring(end).Trim();
        }
    }
}
