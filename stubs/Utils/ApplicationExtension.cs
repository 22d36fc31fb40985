// Stand-in for the maker's Utils library (not available): WPF Application helpers (version of the
// application assembly, restart with the original command line).
namespace Utils
{
    using System;
    using System.Diagnostics;
    using System.Linq;
    using System.Windows;

    public static class ApplicationExtension
    {
        /// <summary>The version of the assembly that defines the application class.</summary>
        public static Version GetVersionAsVersion(this Application application)
        {
            return application.GetType().Assembly.GetName().Version;
        }

        public static string GetVersion(this Application application)
        {
            return application.GetVersionAsVersion().ToString();
        }

        /// <summary>Starts a new instance with this process's arguments and shuts this one down.</summary>
        public static void RestartWithOriginalCommandLine(this Application application)
        {
            var args = Environment.GetCommandLineArgs().Skip(1)
                .Select(a => a.IndexOf(' ') >= 0 && !a.StartsWith("\"") ? "\"" + a + "\"" : a);
            var exe = Process.GetCurrentProcess().MainModule.FileName;
            Process.Start(new ProcessStartInfo(exe, string.Join(" ", args)) { UseShellExecute = false });
            application.Shutdown();
        }
    }
}
