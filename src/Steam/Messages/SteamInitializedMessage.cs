/*
 * Message carrying the arguments raised once Steam has been initialized.
 */
namespace Launcher.Steam.Messages
{
	public class SteamInitializedMessage : SteamReplyMessage<SteamInitializedEventArgs>
	{
		public SteamInitializedMessage(SteamInitializedEventArgs args) : base(args)
		{
		}
	}
}
