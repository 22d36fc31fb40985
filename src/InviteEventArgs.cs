/*
 * Copies the connect address and password from an invite message into event arguments. A null
 * message is rejected, but the password may be null.
 */
namespace Launcher
{
    using System;

    using Utils;

    internal class InviteEventArgs : EventArgs
    {
        public InviteEventArgs([NotNull] InviteMsg invite)
        {
            if (invite == null)
            {
                throw new ArgumentNullException("invite");
            }

            ConnectAddress = invite.ConnectAddress;
            Password = invite.Password;
        }

        public string ConnectAddress { get; set; }

        public string Password { get; set; }
    }
}
