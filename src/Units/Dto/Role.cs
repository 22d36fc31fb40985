using Newtonsoft.Json;

namespace Launcher.Units.Dto
{
/// <summary>
/// A member's role in a group, as the units API sends it.
/// </summary>
public class Role {
                        public int id { get; set; } 
                        public string name { get; set; } 
                        
}
}
