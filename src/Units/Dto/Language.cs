/*
 * JSON shape of a language entry with an id, a name, a priority, code_2 and code_3 fields, and
 * created and updated times kept as strings rather than parsed.
 */
using Newtonsoft.Json;

namespace Launcher.Units.Dto
{
public class Language {
                        public int id { get; set; } 
                        public string name { get; set; }                         
                        public int priority { get; set; } 
                        public string code_2 { get; set; } 
                        public string code_3 { get; set; }                         
                        public string created_at { get; set; } 
                        public string updated_at { get; set; } 
                        
}
}
