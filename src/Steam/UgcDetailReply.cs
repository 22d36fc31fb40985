/*
 * Carries a set of item details. The default constructor makes an empty set, and the other
 * constructor keeps the given set reference.
 */
namespace Launcher.Steam
{
    using System.Collections.Generic;

    public class UgcDetailReply
    {
        public ISet<SteamFileInfo> List { get; private set; }

        public UgcDetailReply()
        {
            this.List = new HashSet<SteamFileInfo>();
        }


        public UgcDetailReply(ISet<SteamFileInfo> steamItemDetails)
        {
            this.List = steamItemDetails;
        }
    }
}
