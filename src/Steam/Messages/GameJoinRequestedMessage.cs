/*
 * Message carrying a game join request; its arguments are marked as never null.
 */
using SteamLayerWrap;
using Utils;

namespace Launcher.Steam.Messages
{
	public class GameJoinRequestedMessage : SteamReplyMessage<GameJoinRequestedArgs>
	{
		public GameJoinRequestedMessage([NotNull] GameJoinRequestedArgs args) : base(args)
		{
		}
	}
}
