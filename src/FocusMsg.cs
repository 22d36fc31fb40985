/*
 * Serializable message that adds no members to Msg and leaves Code at its default.
 */
namespace Launcher
{
    using System;

    [Serializable]
    public class FocusMsg : Msg
    {
    }
}
