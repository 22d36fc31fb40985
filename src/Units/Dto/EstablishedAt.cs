/*
 * JSON shape for a founding date, with year and month kept as strings.
 */
using Newtonsoft.Json;

namespace Launcher.Units.Dto
{
public class EstablishedAt {
                        public string year { get; set; } 
                        public string month { get; set; } 
                        
}
}
