// Stand-in for the maker's Utils library (not available): WPF Application helpers (version of the
// application assembly). Restarting is SharedResources.ApplicationExtension's.
namespace Utils
{
    using System;
    using System.Windows;

    public static class ApplicationVersionExtension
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
    }
}
