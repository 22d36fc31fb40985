/*
 * JSON shape for a channel: a type and an address, both strings.
 */
using Newtonsoft.Json;

namespace Launcher.Units.Dto
{
public class CommChannel {
                        public string type { get; set; } 
                        public string address { get; set; } 
                        
}
}
