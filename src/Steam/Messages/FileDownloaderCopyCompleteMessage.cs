/*
 * Message carrying file download-and-copy arguments for a copy that completed.
 */
using SteamLayerWrap;

namespace Launcher.Steam.Messages
{
	public class FileDownloaderCopyCompleteMessage : SteamReplyMessage<FileDownloadAndCopyArg>
	{
		public FileDownloaderCopyCompleteMessage(FileDownloadAndCopyArg args) : base(args)
		{
		}
	}
}
