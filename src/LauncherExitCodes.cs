/*
 * Exit code values are set explicitly. InvalidConfigForcedRestart is the only positive one, and
 * the rest are negative.
 */
namespace Launcher
{
    enum LauncherExitCodes
    {
        InvalidConfigForcedRestart = 101,
        FileNotFound = -102,
        GeneralError = -103,
        FileLoadError = -104,
        FileLoadErrorUnableLoadAssembly = -105,
        InvalidAppConfig = -106,
    }
}
