/*
 * JSON shape holding the image address template that contains :groupID.
 */
using Newtonsoft.Json;

namespace Launcher.Units.Dto
{
public class Images {
                        public string baseUrl { get; set; } 
                        
}
}
