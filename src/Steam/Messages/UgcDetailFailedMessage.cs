/*
 * Message carrying query-failure arguments for a failed UGC detail request.
 */
using SteamLayerWrap;

namespace Launcher.Steam.Messages
{
	public class UgcDetailFailedMessage : SteamReplyMessage<QueryFailedEventArgs>
	{
		public UgcDetailFailedMessage(QueryFailedEventArgs args) : base(args)
		{
		}
	}
}
