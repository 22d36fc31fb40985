/*
 * Tabs of the parameters view: basic and advanced.
 */
namespace Launcher
{
    public enum ParametersTabs
    {
        Basic,
        Advanced,
    }
}
