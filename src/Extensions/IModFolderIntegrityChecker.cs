/*
 * Tests whether a path is a mod folder and checks its integrity.
 */
namespace Launcher.Extensions
{
    internal interface IModFolderIntegrityChecker
    {
        bool IsModFolder(string path);
        IModIntegrityCheckerResult Check(string path);
    }
}
