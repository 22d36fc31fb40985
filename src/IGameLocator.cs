/*
 * Declares a lookup of the game executable path with its settings.
 */
namespace Launcher
{
    public interface IGameLocator
    {
        GameLocatorSettings Settings { get; }

        GameLocatorResult GetGameExecutablePath();
    }
}
