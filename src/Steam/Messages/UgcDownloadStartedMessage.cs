/*
 * Message carrying the arguments for a UGC download that has started.
 */
namespace Launcher.Steam.Messages
{
	public class UgcDownloadStartedMessage : SteamReplyMessage<UgcDownloadStartedArgs>
	{
		public UgcDownloadStartedMessage(UgcDownloadStartedArgs args) : base(args)
		{
		}
	}
}
