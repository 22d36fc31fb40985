/*
 * Three fixed command tokens whose Guids differ, so each compares unequal to the others under
 * CommandToken's Guid-based equality.
 */
using System;

namespace Launcher.Extensions.Models
{
    public static class CommandTokens
    {
        public static readonly CommandToken Downloading = new CommandToken(Guid.Parse("D95730F8-7734-4CCE-AF9A-F0D5C9641910"));
        
        public static readonly CommandToken Deleting = new CommandToken(Guid.Parse("D95730F8-7734-4CCE-AF9A-F0D5C9641912"));

        public static readonly CommandToken Synchronizing = new CommandToken(Guid.Parse("D95730F8-7734-4CCE-AF9A-F0D5C9641913"));
    }
}
