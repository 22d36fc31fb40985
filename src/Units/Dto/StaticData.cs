/*
 * Root JSON shape of the static group data fetched during initialization.
 */
using Newtonsoft.Json;

namespace Launcher.Units.Dto
{
public class StaticData {
                        public GroupAssets assets { get; set; } 
                        
}
}
