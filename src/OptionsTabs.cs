/*
 * Tabs of the options view: general, mods and compatibility.
 */
namespace Launcher
{
    public enum OptionsTabs
    {
        General,
        Mods,
        Compatibility,
    }
}
