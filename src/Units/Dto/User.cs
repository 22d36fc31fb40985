/*
 * JSON shape of a user with a string id, a username and a role. rank is typed object, so any JSON
 * value deserializes into it.
 */
using Newtonsoft.Json;

namespace Launcher.Units.Dto
{
public class User {
                        public string id { get; set; }                         
                        public string username { get; set; } 
                        public Role role { get; set; } 
                        public object rank { get; set; } 
                        
}
}
