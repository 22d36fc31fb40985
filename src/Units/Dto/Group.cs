/*
 * JSON shape of one group returned for a Steam user. UnitsService turns it into a Unit: the id
 * becomes UnitId, the slug fills the profile address, the image names become full image addresses,
 * and the servers become UnitServer values.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Launcher.Units.Dto
{
public class Group {
                        public int id { get; set; } 
                        public string slug { get; set; } 
                        public string tag { get; set; } 
                        public string name { get; set; }                         
                        public string website_url { get; set; } 
                        public List<Server> servers { get; set; } 
                                                public string header_img_name { get; set; } 
                        public string logo_img_name { get; set; } 
                        
}
}
