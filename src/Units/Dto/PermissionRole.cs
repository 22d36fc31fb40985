/*
 * JSON shape linking a role id to a permission id, with creation and update times kept as strings.
 */
using Newtonsoft.Json;

namespace Launcher.Units.Dto
{
public class PermissionRole {
                        public string created_at { get; set; } 
                        public string updated_at { get; set; } 
                        public int role_id { get; set; } 
                        public int permission_id { get; set; } 
                        
}
}
