/*
 * Wraps Steam callback event arguments in a message object; the non-generic base lets messages
 * with different argument types be handled through one type.
 */
using System;
using System.Collections.Concurrent;
using log4net;
using SteamLayerWrap;

namespace Launcher.Steam.Messages
{
    public class SteamReplyMessage
    {
    }

    public class SteamReplyMessage<TEventArgs> : SteamReplyMessage where TEventArgs : EventArgs
    {
        public TEventArgs Args { get; private set; }

        public SteamReplyMessage(TEventArgs args)
        {
            Args = args;
        }
    }
}
