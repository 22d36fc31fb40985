/*
 * Kind of special move: none, move before or move after.
 */
namespace Launcher.Controls
{
    public enum SpecialMoveType
    {
        None,
        MoveBefore,
        MoveAfter,
    }
}
