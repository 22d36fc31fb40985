/*
 * Signals that an operation needed Steam while it was offline, as an InvalidOperationException
 * with a fixed message. The protected constructor supports serialization.
 */
using System;
using System.Runtime.Serialization;

namespace Launcher.Extensions
{
    [Serializable]
    public class SteamIsOfflineException : InvalidOperationException
    {
        public SteamIsOfflineException() : base("Steam is offline")
        {
           
        }
        public SteamIsOfflineException(Exception inner) : base( "Steam is offline", inner) { }
        protected SteamIsOfflineException(
            SerializationInfo info,
            StreamingContext context) : base(info, context) { }
    }
}
