/*
 * The four quadrants of an element, used when reordering.
 */
namespace Launcher.Controls
{
    public enum ReorderQuadrant
    {
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
    }
}
