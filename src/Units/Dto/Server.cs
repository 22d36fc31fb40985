/*
 * JSON shape of a group server. The port is a string and is copied unchanged into UnitServer.
 */
using Newtonsoft.Json;

namespace Launcher.Units.Dto
{
public class Server {
                        public string ip_address { get; set; } 
                        public string port { get; set; } 
                        
}
}
