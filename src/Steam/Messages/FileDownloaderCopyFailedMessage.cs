/*
 * Message carrying file download-and-copy arguments for a copy that failed.
 */
using SteamLayerWrap;

namespace Launcher.Steam.Messages
{
	public class FileDownloaderCopyFailedMessage : SteamReplyMessage<FileDownloadAndCopyArg>
	{
		public FileDownloaderCopyFailedMessage(FileDownloadAndCopyArg args) : base(args)
		{
		}
	}
}
