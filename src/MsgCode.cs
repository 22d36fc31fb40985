/*
 * Message codes, with Invite as the only member.
 */
namespace Launcher
{
    public enum MsgCode
    {
        Invite
    }
}
