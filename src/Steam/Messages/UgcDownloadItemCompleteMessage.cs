namespace Launcher.Steam.Messages
{
	/// <summary>
	/// Message carrying the arguments for one UGC item finishing its download.
	/// </summary>
	public class UgcDownloadItemCompleteMessage : SteamReplyMessage<UgcItemDownloadCompleteEventArgs>
	{
		public UgcDownloadItemCompleteMessage(UgcItemDownloadCompleteEventArgs args) : base(args)
		{
		}
	}
}
