/*
 * Whether a mod list shows all items, is filtered out or is empty.
 */
namespace Launcher.Extensions.ViewModels
{
    internal enum ModListStatus
    {
        Full,
        FilteredOut,
        Empty
    }
}
