namespace Launcher.Steam.Messages
{
	/// <summary>
	/// Message carrying progress arguments while a UGC download is running.
	/// </summary>
	public class UgcDownloadProgressChangedMessage : SteamReplyMessage<UgcDownloadProgressArgs>
	{
		public UgcDownloadProgressChangedMessage(UgcDownloadProgressArgs args) : base(args)
		{
		}
	}
}
