/*
 * Maps a ModCorruptedResult's reason to a pair of localized texts from the Strings resources: a
 * main text and its _Sub companion. Each of the five reasons that ModFolderIntegrityChecker can
 * produce has its own pair. Any other reason value throws ArgumentOutOfRangeException.
 */
using System;

namespace Launcher.Extensions.ViewModels {
    static class ModCorruptionViewHelper {
        public static Tuple<string, string> ConvertModCorruptionToDisplayString(
            ModCorruptedResult mcr) {
            string s1;
            string s2;
            switch(mcr.Reason) {
                case ModCorruptionReason.FileSystemObjectNotSet:
                    s1 = Strings.ModCorruptionReason_UnknownPath;
                    s2 = Strings.ModCorruptionReason_UnknownPath_Sub;
                    break;
                case ModCorruptionReason.FileSystemObjectNotExists:
                    s1 = Strings.ModCorruptionReason_NoModFolder;
                    s2 = Strings.ModCorruptionReason_NoModFolder_Sub;
                    break;
                case ModCorruptionReason.AddonFolderNotFound:
                    s1 = Strings.ModCorruptionReason_NoAddonFolder;
                    s2 = Strings.ModCorruptionReason_NoAddonFolder_Sub;
                    break;
                case ModCorruptionReason.NoPboOrEboFoundInAddonsFolder:
                    s1 = Strings.ModCorruptionReason_NoPboInAddonFolder;
                    s2 = Strings.ModCorruptionReason_NoPboInAddonFolder_Sub;
                    break;
                case ModCorruptionReason.ExceptionOnCheck:
                    s1 = Strings.ModCorruptionReason_ExceptionOnCheck;
                    s2 = Strings.ModCorruptionReason_ExceptionOnCheck_Sub;
                    break;
                // Reached for any reason value that has no case above.
                default:
                    throw new ArgumentOutOfRangeException();
            }
            // Item1 is the main text and Item2 the matching _Sub text; for example,
            // AddonFolderNotFound gives the NoAddonFolder pair.
            return Tuple.Create(s1, s2);
        }
    }
}
