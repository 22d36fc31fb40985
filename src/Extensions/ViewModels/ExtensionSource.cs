/*
 * Where an extension comes from, with Unknown as the default zero value.
 */
namespace Launcher.Extensions.ViewModels
{
    public enum ExtensionSource
    {
        Unknown,
        Steam,
        Local,
        SteamUGC
    }
}
