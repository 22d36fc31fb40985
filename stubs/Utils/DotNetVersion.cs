// Stand-in for the maker's Utils library (not available): DotNetVersion, which reads the installed
// .NET Framework 4.5+ release number from the registry.
namespace Utils
{
    using System;
    using Microsoft.Win32;

    public static class DotNetVersion
    {
        /// <summary>The "Release" DWORD of the .NET 4 Full setup key, or null when absent.</summary>
        public static int? GetDotNet45ReleaseVersionFromRegistry()
        {
            try
            {
                using (var baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
                using (var key = baseKey.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full\"))
                {
                    var value = key != null ? key.GetValue("Release") : null;
                    return value != null ? (int?)Convert.ToInt32(value) : null;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
