/*
 * Decides whether an installed extension's folder looks usable and returns either a ModOkResult or
 * a ModCorruptedResult naming the first failed condition. Check wraps CheckCore only to log the
 * outcome at debug level. The conditions run in a fixed order, each assuming the previous one
 * passed: object set, folder exists, 'Addons' subfolder exists, and at least one .pbo or .ebo file
 * directly inside it.
 */
using System;
using System.IO;
using System.Linq;
using Launcher.Extensions.Models;
using log4net;
using Utils;

namespace Launcher.Extensions
{
    internal class ModIntegrityChecker : IModIntegrityChecker
    {
        private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();

        public IModIntegrityCheckerResult Check(ExtensionInfo extension)
        {
            IModIntegrityCheckerResult result = this.CheckCore(extension);

            Logger.DebugFormat("Extension id = {0} was checked. Result: {1}", extension.Identifier, result);

            return result;
        }

        private IModIntegrityCheckerResult CheckCore(ExtensionInfo extension)
        {
            // A null extension is thrown outside the try, so it reaches the caller instead of
            // becoming an ExceptionOnCheck result.
            if (extension == null) throw new ArgumentNullException("extension");
            try
            {
                if (extension.FileSystemObject == null)
                {
                    Logger.DebugFormat("Extension id = {0} is corrupted; File system object is not set.", extension.Identifier);
                    return new ModCorruptedResult(ModCorruptionReason.FileSystemObjectNotSet);
                }

                // An object that points at a file rather than a directory also fails here.
                if (!Directory.Exists(extension.FileSystemObject.FullName))
                {
                    Logger.DebugFormat("Extension id = {0} is corrupted; Directory '{1}' doesn't exist.", extension.Identifier, extension.FileSystemObject.FullName);
                    return new ModCorruptedResult(ModCorruptionReason.FileSystemObjectNotExists, extension.FileSystemObject.FullName);
                }
                

                var addonsDir = Path.Combine(extension.FileSystemObject.FullName, "Addons");

                if (!Directory.Exists(addonsDir))
                {
                    Logger.DebugFormat("Extension id = {0} is corrupted; 'Addons' directory not found in mod dir.", extension.Identifier);
                    return new ModCorruptedResult(ModCorruptionReason.AddonFolderNotFound);
                }

                // Only the top level of 'Addons' is searched, and the .ebo search runs only when
                // no .pbo is found.
                if (!Directory.EnumerateFiles(addonsDir, "*.pbo").Any() &&
                    !Directory.EnumerateFiles(addonsDir, "*.ebo").Any())
                {
                        Logger.DebugFormat("Extension id = {0} is corrupted; no *.pbo or *.ebo file found in mod dir.", extension.Identifier);
                        return new ModCorruptedResult(ModCorruptionReason.NoPboOrEboFoundInAddonsFolder);
                }
                
                return new ModOkResult();
            }
            catch (Exception ex)
            {
                // Any error during the checks, such as denied access, is logged and turned into a
                // corruption result rather than thrown.
                Logger.Error(ex);
                Logger.DebugFormat("Extension id = {0} is corrupted; exception occurred while checking integrity.", extension.Identifier);
                return new ModCorruptedResult(ModCorruptionReason.ExceptionOnCheck, ex);
            }
        }
    }
}
