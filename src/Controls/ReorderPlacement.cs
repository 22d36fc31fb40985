/*
 * Whether a reordered item goes before or after its target.
 */
namespace Launcher.Controls
{
    public enum ReorderPlacement
    {
        Before,
        After
    }
}
