/*
 * Message carrying the arguments for a failed UGC download.
 */
namespace Launcher.Steam.Messages
{
	public class UgcDownloadFailedMessage : SteamReplyMessage<UgcDownloadFailedArgs>
	{
		public UgcDownloadFailedMessage(UgcDownloadFailedArgs args) : base(args)
		{
		}
	}
}
