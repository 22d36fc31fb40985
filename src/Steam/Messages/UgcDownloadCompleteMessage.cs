/*
 * Message carrying the arguments for a completed UGC download.
 */
using SteamLayerWrap;

namespace Launcher.Steam.Messages
{
	public class UgcDownloadCompleteMessage : SteamReplyMessage<UgcDownloadCompleteEventArgs>
	{
		public UgcDownloadCompleteMessage(UgcDownloadCompleteEventArgs args) : base(args)
		{
		}
	}
}
