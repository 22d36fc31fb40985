/*
 * Declares one method that builds a GameLocatorSettings instance.
 */
namespace Launcher
{
    public interface IGameLocatorSettingsFactory
    {
        GameLocatorSettings Create();
    }
}
