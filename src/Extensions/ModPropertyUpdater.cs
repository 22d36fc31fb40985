/*
 * Derives an extension's signature status from its folder. For each .pbo or .ebo file directly in
 * Addons, it looks for a matching name.*.bisign file. It reports Full when every archive has one,
 * Partial when only some do, and None in every other case. UpdateProperties is the instance entry
 * point and only delegates to the static method.
 */
using System;
using System.IO;
using System.Linq;
using Launcher.Extensions.Models;
using log4net;
using Utils;
using Utils.IO;

namespace Launcher.Extensions {
    internal class ModPropertyUpdater: IModPropertyUpdater {
        public void UpdateProperties([NotNull] ExtensionInfo extensionInfo) {
            if(extensionInfo == null) {
                throw new ArgumentNullException("extensionInfo");
            }

            ExtensionSetBisignFlag(extensionInfo);
        }

        public static void ExtensionSetBisignFlag([NotNull] ExtensionInfo extension) {
            if(extension == null) {
                throw new ArgumentNullException("extension");
            }

            var d = extension.FileSystemObject as DirectoryInfo;
            if(d != null) {
                if(d.Exists) {
                    try {
                        // full starts true and partial false, so AND and OR over the per-archive
                        // results give "all" and "any". For example, a.pbo with a.x.bisign and
                        // b.pbo without a signature give full=false and partial=true, hence
                        // Partial.
                        bool full = true, partial = false;
                        var addonFolder = Path.Combine(d.FullName, "Addons");

                        if(!Directory.Exists(addonFolder)) {
                            extension.ExtensionSignatureStatus = ExtensionSignatureStatus.None;
                            return;
                        }

                        // Only the top level of Addons is scanned, so archives in subfolders do
                        // not count.
                        var pboNames =
                            FileSystemUtils.EnumerateFiles(addonFolder, new string[] {"*.pbo", "*.ebo"},
                                                           SearchOption.TopDirectoryOnly).
                                            ToList();
                        if(!pboNames.Any()) {
                            extension.ExtensionSignatureStatus = ExtensionSignatureStatus.None;
                            return;
                        }

                        foreach(var pboName in pboNames) {
                            string name = Path.GetFileNameWithoutExtension(pboName);
                            // The pattern is the archive name without its extension plus
                            // .*.bisign, so a.pbo and a.ebo are both satisfied by the same
                            // a.*.bisign file.
                            var o = Directory.GetFiles(addonFolder, name + ".*.bisign").Any();
                            full &= o;
                            partial |= o;
                        }

                        if(full) {
                            extension.ExtensionSignatureStatus = ExtensionSignatureStatus.Full;
                        } else if(partial) {
                            extension.ExtensionSignatureStatus = ExtensionSignatureStatus.Partial;
                        } else {
                            extension.ExtensionSignatureStatus = ExtensionSignatureStatus.None;
                        }
                    } catch(Exception e) {
                        extension.ExtensionSignatureStatus = ExtensionSignatureStatus.None;
                        Logger.Warn(e);
                    }
                } else {
                    extension.ExtensionSignatureStatus = ExtensionSignatureStatus.None;
                }
            } else {
                extension.ExtensionSignatureStatus = ExtensionSignatureStatus.None;
            }
        }

        private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();
    }
}
