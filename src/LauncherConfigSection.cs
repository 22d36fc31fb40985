/*
 * Exposes one configuration section setting, the image cache directory name, which reads as
 * "images" when the attribute is absent.
 */
using System.Configuration;

namespace Launcher {
  internal class LauncherConfigSection : ConfigurationSection {
    [ConfigurationProperty( "ImageCacheDirName", DefaultValue = "images" )]
    public string ImageCacheDirName {
      get { return (string)this["ImageCacheDirName"]; }
      set { this["ImageCacheDirName"] = value; }
    }
  }
}
