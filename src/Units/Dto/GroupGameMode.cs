/*
 * JSON shape linking a group id to a game mode id, with its own id.
 */
using Newtonsoft.Json;

namespace Launcher.Units.Dto
{
public class GroupGameMode {
                        public int id { get; set; } 
                        public int group_id { get; set; } 
                        public int game_mode_id { get; set; } 
                        
}
}
