/*
 * JSON shape of the asset settings. UnitsService uses images.baseUrl and groupProfileUrl as
 * address templates.
 */
using Newtonsoft.Json;

namespace Launcher.Units.Dto
{
public class GroupAssets {
                        public Images images { get; set; } 
                        public string groupProfileUrl { get; set; } 
                        public string baseUrl { get; set; } 
                        
}
}
