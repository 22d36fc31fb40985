/*
 * Reads the LauncherConfig section from the application configuration and copies its image cache
 * directory name into a new LauncherHardConfig.
 */
using System.Configuration;
using Utils;
using log4net;

namespace Launcher
{
    internal class LauncherHardConfig
    {
        public string ImageCachePath { get; set; }
    }

    internal class LauncherHardConfigProvider : ILauncherHardConfigProvider
    {
        private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();

        public LauncherHardConfig GetHardConfig()
        {
            LauncherConfigSection section;

            try
            {
                // An absent section, or one of another type, becomes null through the as cast;
                // that and a ConfigurationException both fall back to a default section.
                section = ConfigurationManager.GetSection("LauncherConfig") as LauncherConfigSection ?? new LauncherConfigSection();
            }
            catch (ConfigurationException e)
            {
                Logger.Error(e);
                section = new LauncherConfigSection();
            }

            return new LauncherHardConfig
            {
                ImageCachePath = section.ImageCacheDirName
            };
        }
    }
}
