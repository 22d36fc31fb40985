// Stand-in for the maker's Utils library (not available): EmergencyHandler, which repairs a
// corrupt user settings file before the application reads its settings.
namespace Utils
{
    using System;
    using System.Configuration;
    using System.IO;

    public static class EmergencyHandler
    {
        /// <summary>
        /// Opens the per-user configuration; if it is corrupt, the broken file is deleted so the
        /// application starts with default settings instead of crashing.
        /// </summary>
        public static void CheckAppConfig()
        {
            try
            {
                ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal);
            }
            catch (ConfigurationErrorsException ex)
            {
                var file = ex.Filename;
                if (string.IsNullOrEmpty(file) && ex.InnerException is ConfigurationErrorsException inner)
                    file = inner.Filename;
                if (!string.IsNullOrEmpty(file) && File.Exists(file))
                    File.Delete(file);
            }
        }
    }
}
