// Stand-in for the maker's Utils library (not available): EmergencyHandler, which removes a
// corrupt application configuration file before the application reads its settings.
namespace Utils
{
    using System;
    using System.Configuration;
    using System.IO;

    public static class EmergencyHandler
    {
        /// <summary>
        /// Opens the application's own configuration (not the per-user one, which the application
        /// repairs itself); if it is corrupt, the broken file is deleted so the application starts
        /// with default settings instead of failing on every start.
        /// </summary>
        public static void CheckAppConfig()
        {
            try
            {
                ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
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
