/*
 * Turns user-supplied paths into local mod registrations. Each path is resolved to zero or more
 * mod folders. It counts as a mod folder itself, as the Addons subfolder of one (then its parent
 * is used), or as a container whose subfolders hold mods. Each resolved folder is
 * integrity-checked, folders that pass are added to local extension storage, and one
 * folder-and-result pair is yielded per folder. When nothing resolves, the path's own check result
 * is returned so the caller can still see why it failed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Launcher.Configuration;
using Launcher.Extensions;
using log4net;
using Utils;

namespace Launcher.ViewModels
{
    internal class SmartLocalModImporter
    {
        private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();

        private readonly IAppSettings _appSettings;

        private readonly ILocalExtensionStorage _localExtensionStorage;

        /// <summary>
        /// Pairs a directory with its check outcome; callers can pick out the folders that were
        /// added by a ModOkResult.
        /// </summary>
        public struct TupleT
        {
            public DirectoryInfo DirectoryInfo { get; set; }

            public IModIntegrityCheckerResult CheckResult { get; set; }

            /// <summary>
            /// Chaining to this() zero-initialises the struct, so the auto-properties can be
            /// assigned inside the constructor under older C# rules.
            /// </summary>
            public TupleT(DirectoryInfo directoryInfo, IModIntegrityCheckerResult checkResult)
                : this()
            {
                DirectoryInfo = directoryInfo;
                CheckResult = checkResult;
            }
        }

        public SmartLocalModImporter([NotNull] IAppSettings appSettings, [NotNull] ILocalExtensionStorage localExtensionStorage)
        {
            if (appSettings == null) throw new ArgumentNullException("appSettings");
            if (localExtensionStorage == null) throw new ArgumentNullException("localExtensionStorage");
            _appSettings = appSettings;
            _localExtensionStorage = localExtensionStorage;
        }

        public IEnumerable<TupleT> AddLocalModsFromPaths(string[] files)
        {
            // SelectMany is lazy. No path is checked or added to storage until the result is
            // enumerated, and enumerating it twice repeats the checks and the AddDirectory calls.
            return files.SelectMany(AddLocalModFromPath);
        }

        private IEnumerable<TupleT> AddLocalModFromPath(string directory)
        {
            var dirInfo = new DirectoryInfo(directory);
            // A missing path yields a single FileSystemObjectNotExists result and leaves storage
            // untouched.
            if (!dirInfo.Exists)
            {
                return new[]
                {
                    new TupleT(dirInfo, new ModCorruptedResult(ModCorruptionReason.FileSystemObjectNotExists)), 
                };
            }

            var checker = new ModFolderIntegrityChecker();
            var pathsToAdd = new List<DirectoryInfo>();

            if (checker.IsModFolder(dirInfo.FullName))
            {
                pathsToAdd.Add(dirInfo);
            }
            else if (dirInfo.Parent != null && dirInfo.Name.Equals("Addons", StringComparison.InvariantCultureIgnoreCase) && checker.IsModFolder(dirInfo.Parent.FullName))
            {
                pathsToAdd.Add(dirInfo.Parent);
            }
            else if (dirInfo.EnumerateDirectories().Any(t => checker.IsModFolder(t.FullName)))
            {
                pathsToAdd.AddRange(dirInfo.EnumerateDirectories().Where(t => checker.Check(t.FullName) is ModOkResult));
            }
            var result = new List<TupleT>();
            if (pathsToAdd.Any())
            {
                foreach (var path in pathsToAdd)
                {
                    // Each folder is checked again here, so container subfolders go through Check
                    // twice.
                    var checkResult = checker.Check(path.FullName);
                    if (checkResult is ModOkResult)
                    {
                       _localExtensionStorage.AddDirectory(path.FullName);
                    }
                    result.Add(new TupleT(path, checkResult));
                }
            }

            // Reached when no folder qualified; e.g. a plain folder without mods gives one pair
            // holding its own check result.
            if (!result.Any())
            {
                result.Add(new TupleT(dirInfo, checker.Check(dirInfo.FullName)));
            }
            return result;
        }
    }
}
