/*
 * Serializable base for launcher messages, distinguished only by Code.
 */
namespace Launcher
{
    using System;

    [Serializable]
    public class Msg
    {
        public MsgCode Code { get; set; }
    }
}
