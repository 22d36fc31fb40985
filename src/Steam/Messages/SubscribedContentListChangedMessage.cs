/*
 * Message wrapping content-list-changed arguments for the list of subscribed content.
 */
using SteamLayerWrap;

namespace Launcher.Steam.Messages
{
	public class SubscribedContentListChangedMessage : SteamReplyMessage<ContentListChangedArgs>
	{
		public SubscribedContentListChangedMessage(ContentListChangedArgs args) : base(args)
		{
		}
	}
}
