/*
 * Serializable invite message holding a connect address and an optional password.
 */
namespace Launcher
{
    using System;

    using Utils;

    [Serializable]
    public class InviteMsg : Msg
    {
        /// <summary>
        /// Leaves Code at its default and both properties null; only the other constructor sets
        /// Code to Invite.
        /// </summary>
        public InviteMsg()
        {
        }

        public InviteMsg([NotNull] string connectAddress, string password)
        {
            Code = MsgCode.Invite;

            if (connectAddress == null)
            {
                throw new ArgumentNullException("serverAddress");
            }
            ConnectAddress = connectAddress;
            Password = password;
        }

        [UsedImplicitly]
        public string ConnectAddress { get; set; }

        [UsedImplicitly]
        public string Password { get; set; }
    }
}
