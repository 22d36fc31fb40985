/*
 * Message carrying a change in whether the Steam client is running and online.
 */
namespace Launcher.Steam.Messages
{
	public class SteamClientStatusChangedMessage : SteamReplyMessage<ClientStatusChangedEventArgs>
	{
		public SteamClientStatusChangedMessage(ClientStatusChangedEventArgs args) : base(args)
		{
		}
	}
}
