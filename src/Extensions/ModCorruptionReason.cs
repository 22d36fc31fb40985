/*
 * Reasons a mod can be judged corrupted, with explicit values from zero to four.
 */
namespace Launcher.Extensions
{
    internal enum ModCorruptionReason
    {
        FileSystemObjectNotSet = 0,
        FileSystemObjectNotExists = 1,
        AddonFolderNotFound = 2,
        NoPboOrEboFoundInAddonsFolder = 3,
        ExceptionOnCheck = 4,
    }
}
