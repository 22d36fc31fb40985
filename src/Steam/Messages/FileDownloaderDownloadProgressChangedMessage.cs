/*
 * Message carrying download progress arguments when a file download's progress changes.
 */
using SteamLayerWrap;

namespace Launcher.Steam.Messages
{
	public class FileDownloaderDownloadProgressChangedMessage : SteamReplyMessage<DownloadProgressArg>
	{
		public FileDownloaderDownloadProgressChangedMessage(DownloadProgressArg args) : base(args)
		{
		}
	}
}
