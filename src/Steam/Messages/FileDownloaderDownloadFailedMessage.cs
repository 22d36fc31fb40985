/*
 * Message carrying file download arguments for a file download that failed.
 */
using SteamLayerWrap;

namespace Launcher.Steam.Messages
{
	public class FileDownloaderDownloadFailedMessage : SteamReplyMessage<FileDownloadArg>
	{
		public FileDownloaderDownloadFailedMessage(FileDownloadArg args) : base(args)
		{
		}
	}
}
