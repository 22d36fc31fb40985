/*
 * Message carrying UGC detail arguments once the details have been received.
 */
namespace Launcher.Steam.Messages
{
	public class UgcDetailRecievedMessage : SteamReplyMessage<UgcDetailsEventArgs>
	{
		public UgcDetailRecievedMessage(UgcDetailsEventArgs args) : base(args)
		{
		}
	}
}
