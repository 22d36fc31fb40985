/*
 * Decides whether a directory looks like a mod folder by checking, in order, that the path is
 * given, that it exists, that it contains an Addons subfolder, and that Addons holds at least one
 * .pbo or .ebo file. The first failing check picks the corruption reason. Any exception thrown
 * while checking comes back as an ExceptionOnCheck result rather than escaping. IsModFolder is
 * Check reduced to a yes/no answer.
 */
using System;
using System.IO;
using System.Linq;

namespace Launcher.Extensions {
    internal class ModFolderIntegrityChecker: IModFolderIntegrityChecker {
        public bool IsModFolder(string path) {
            return Check(path) is ModOkResult;
        }

        public IModIntegrityCheckerResult Check(string path) {
            try {
                if(path == null) {
                    return new ModCorruptedResult(ModCorruptionReason.FileSystemObjectNotSet);
                }

                if(!Directory.Exists(path)) {
                    return new ModCorruptedResult(ModCorruptionReason.FileSystemObjectNotExists, path);
                }

                string addons = Path.Combine(path, "Addons");

                if(!Directory.Exists(addons)) {
                    return new ModCorruptedResult(ModCorruptionReason.AddonFolderNotFound);
                }

                if(!Directory.EnumerateFiles(addons, "*.pbo").Any() 
                    && !Directory.EnumerateFiles(addons, "*.ebo").Any()) {

                    return new ModCorruptedResult(ModCorruptionReason.NoPboOrEboFoundInAddonsFolder);
                }


                return new ModOkResult();
            } catch(Exception e) {
                return new ModCorruptedResult(ModCorruptionReason.ExceptionOnCheck, e);
            }
        }
    }
}
