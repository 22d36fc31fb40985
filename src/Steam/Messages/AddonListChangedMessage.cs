/*
 * Message wrapping content-list-changed arguments from the Steam layer for the addon list.
 */
using SteamLayerWrap;

namespace Launcher.Steam.Messages
{
	public class AddonListChangedMessage : SteamReplyMessage<ContentListChangedArgs>
	{
		public AddonListChangedMessage(ContentListChangedArgs args) : base(args)
		{
		}
	}
}
