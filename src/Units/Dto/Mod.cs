/*
 * JSON shape of a mod: a name and a url string.
 */
using Newtonsoft.Json;

namespace Launcher.Units.Dto
{
public class Mod {
                        public string name { get; set; } 
                        public string url { get; set; } 
                        
}
}
