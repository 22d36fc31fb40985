/*
 * Choices for the launcher to do nothing, minimize, or close before or after.
 */
namespace Launcher
{
    public enum LauncherShutdownMode
    {
        DoNothing,
        Minimize,
        CloseBefore,
        CloseAfter,
    }
}
