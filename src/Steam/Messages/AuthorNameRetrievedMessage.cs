/*
 * Message carrying an author-name service result; its arguments are marked as never null.
 */
using Utils;

namespace Launcher.Steam.Messages
{
	public class AuthorNameRetrievedMessage : SteamReplyMessage<SteamLayerWrap.AuthorNameServiceEventArgs>
	{
		public AuthorNameRetrievedMessage([NotNull] SteamLayerWrap.AuthorNameServiceEventArgs args) : base(args)
		{
		}
	}
}
