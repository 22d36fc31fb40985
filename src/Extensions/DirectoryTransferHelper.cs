/*
 * Records a requested relocation of extension directories in a JSON file in the app-data folder,
 * and later carries it out. RequestTransfer runs CheckSpace, which sorts each extension through
 * ComposeListOfExtensionToTransfer and checks free space and write access, and then stores the
 * target folder. On a later run LoadData restores that state, so IsTransferRequested can lead to
 * TransferStorageFolder. The transfer goes through numbered stages 0 to 5 and saves each stage to
 * the file. Directories on the target's drive root are moved, and the others are copied and then
 * deleted. The single TransferData instance is the state that the public methods read and rewrite.
 */
namespace Launcher.Extensions
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;

    using Launcher.Extensions.Models;
    using Launcher.ViewModels;

    using log4net;

    using Utils;
    using Utils.IO;

    internal class DirectoryTransferHelper
    {
        private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();
        /// <summary>
        /// Holds the pending target folder and the last stage reached. It is replaced whole by
        /// LoadData and written out by SaveData.
        /// </summary>
        private TransferData _data;

        /// <summary>
        /// Fixed path of the state file, "move.json" inside the app-data folder given to the
        /// constructor.
        /// </summary>
        private string _dataPath;

        /// <summary>
        /// True once RequestTransfer has stored a target and before CancelTransfer or a finished
        /// transfer clears it. A blank or whitespace path counts as no request.
        /// </summary>
        public bool IsTransferRequested => !string.IsNullOrWhiteSpace(_data.NewFolderPath);

        public string NewFolder => _data.NewFolderPath;

        public void MarkTransfer()
        {
        }

        public DirectoryTransferHelper(string appDataFolder)
        {
            // State starts empty until LoadData is called, so IsTransferRequested is false on a
            // new instance.
            _data = new TransferData();
            _dataPath = Path.Combine(appDataFolder, "move.json");
        }

        /// <summary>
        /// Restores state from disk. A missing, unreadable or unparsable file gives empty state
        /// instead of an exception.
        /// </summary>
        public void LoadData()
        {
            if (File.Exists(_dataPath))
            {
                try
                {
                    var content = File.ReadAllText(_dataPath);
                    _data = JsonSerializerHelper.DeserializeFromString<TransferData>(content);
                }
                catch (Exception)
                {
                    _data = new TransferData();
                }
            }
            else
            {
                _data = new TransferData();
            }
        }

        /// <summary>
        /// Writes the state by way of a temp file. An existing file is swapped in through
        /// File.Replace with a backup, and the backup is deleted afterwards. Any failure is logged
        /// and returns false instead of throwing.
        /// </summary>
        public bool SaveData()
        {
            try
            {
                var pathTemp = _dataPath + ".temp";
                var pathBackup = _dataPath + ".backup";

                // Clears a backup left from an earlier save before File.Replace creates a new one.
                // File.Delete on a missing file does not throw.
                File.Delete(pathBackup);
                var content = JsonSerializerHelper.SerializeToString(_data);
                File.WriteAllText(pathTemp, content);
                if (File.Exists(_dataPath))
                {
                    File.Replace(pathTemp, _dataPath, pathBackup, true);
                }
                else
                {
                    File.Move(pathTemp, _dataPath);
                }

                // A backup that cannot be removed only gives a warning, because the new state has
                // already been written.
                try
                {
                    if (File.Exists(pathBackup))
                    {
                        File.Delete(pathBackup);
                    }
                }
                catch (Exception e)
                {
                    Logger.Warn(e);
                }

                return true;
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// Used as a first check that the state file can be written, before any directory is
        /// touched.
        /// </summary>
        private bool CanWriteLog()
        {
            try
            {
                return SaveData();
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Per-extension result recorded by ComposeListOfExtensionToTransfer. Only Ok entries are
        /// considered for transfer.
        /// </summary>
        public enum NoTransferReason
        {
            Ok,
            DirectoryNotSet,
            DirectoryNotExists,
            DirectoryIsReparsePoint,
        }

        /// <summary>
        /// Uses the target saved by RequestTransfer, so LoadData or RequestTransfer must have set
        /// it first.
        /// </summary>
        public async Task<TransferResult> TransferStorageFolder(IEnumerable<ExtensionInfo> extensions, string oldFolder)
        {
            return await TransferStorageFolder(extensions, oldFolder, _data.NewFolderPath);
        }

        /// <summary>
        /// Stages are 0 gathering, 1 precheck, 2 moving, 3 copying, 4 postcheck and 5 done. Each is
        /// saved before its work starts, so the file shows how far an interrupted run got.
        /// Per-extension failures go into Results and do not throw. Log, space and general failures
        /// are logged and rethrown.
        /// </summary>
        public async Task<TransferResult> TransferStorageFolder(IEnumerable<ExtensionInfo> extensions, string oldFolder, string newFolder)
        {
            var res = new TransferResult();
            try
            {
                if (!CanWriteLog())
                {
                    throw new InvalidOperationException("Can create transfer log");
                }

                Logger.InfoFormat("Gathering stage");
                _data.Stage = res.Stage = 0;
                SaveData();
                var checkedList = new List<ExtensionInfo>();

                foreach (var ei in extensions)
                {
                    var srcDir = ei.FileSystemObject as DirectoryInfo;
                    if (srcDir == null)
                    {
                        Logger.InfoFormat("Ignoring extension - extension dir is not set: {0}", ei.Identifier);
                        continue;
                    }

                    if (!Directory.Exists(srcDir.FullName))
                    {
                        Logger.InfoFormat("Ignoring extension - extension dir doesn't exist: {0}, {1}", ei.Identifier, ei.FileSystemObject.FullName);
                        continue;
                    }

                    if (srcDir.Attributes.HasFlag(FileAttributes.ReparsePoint))
                    {
                        Logger.InfoFormat("Ignoring extension - directory is reparse point: {0}, {1}", ei.Identifier, ei.FileSystemObject.FullName);
                        continue;
                    }

                    // A directory with no parent, such as a drive root, is skipped.
                    var parent = srcDir.Parent;
                    if (parent == null)
                    {
                        Logger.InfoFormat("Ignoring extension - parent is wrong: {0}, {1}", ei.Identifier, ei.FileSystemObject.FullName);
                        continue;
                    }

                    var folderPath1 = parent.FullName.NormalizePath();
                    var folderPath2 = newFolder.NormalizePath();

                    // Extensions whose parent already is the target folder are left out. For
                    // example, with target D:\Ext, D:\Ext\a is skipped and C:\Old\a is kept.
                    if (folderPath1 != folderPath2)
                    {
                        checkedList.Add(ei);
                        Logger.InfoFormat("Adding extension: {0}, {1}", ei.Identifier, ei.FileSystemObject.FullName);
                    }
                }

                Logger.InfoFormat("Precheck stage");
                _data.Stage = res.Stage = 1;
                SaveData();

                // With nothing to move, the request is still cleared and the old junction folder
                // removed, and the run is reported as done.
                if (!checkedList.Any())
                {
                    Logger.InfoFormat("Nothing to transfer.");
                    _data.Stage = res.Stage = 5;
                    SaveData();
                    res.Success = true;
                    _data.NewFolderPath = null;
                    DeleteOldJunctionPath(oldFolder);
                    return res;
                }

                var isEnoughSpace = false;

                //Preparing mirroring
                var newFolderDrive = Path.GetPathRoot(newFolder);
                // Same-root means the directory's Root.Name equals the target's path root,
                // compared without case. For example "C:\" and "c:\" match. These directories are
                // moved and the rest are copied.
                var extensionsForMoving = checkedList.Where(f => string.Equals(((DirectoryInfo)f.FileSystemObject).Root.Name, newFolderDrive, StringComparison.InvariantCultureIgnoreCase)).ToList();
                var extensionsForCopying = checkedList.Where(f => !string.Equals(((DirectoryInfo)f.FileSystemObject).Root.Name, newFolderDrive, StringComparison.InvariantCultureIgnoreCase)).ToList();

                if (extensionsForCopying.Any())
                {
                    // Only copied data needs new space. Free space must exceed the summed folder
                    // sizes plus 104857600 bytes (100 MiB). For example, copying 2 GiB needs more
                    // than 2 GiB + 100 MiB free.
                    var totalSize = extensionsForCopying.Select(f => f.FileSystemObject.FullName).Aggregate<string, ulong>(0, (current, f) => current + f.GetFolderSize());
                    var availableSpace = FileSystemUtils.GetDriveFreeSpace(Path.GetPathRoot(newFolder));
                    isEnoughSpace = availableSpace > totalSize + 104857600;
                }
                else
                {
                    isEnoughSpace = true;
                }

                if (!isEnoughSpace)
                {
                    throw new InvalidOperationException("Space check fail");
                }

                Logger.InfoFormat("Moving stage");
                _data.Stage = res.Stage = 2;
                SaveData();

                //Moving
                foreach (var ei in extensionsForMoving)
                {
                    var r = TryMove(newFolder, ei);
                    res.Results.Add(ei, r);
                }

                Logger.InfoFormat("Copying stage");
                _data.Stage = res.Stage = 3;
                SaveData();

                //Copying
                foreach (var ei in extensionsForCopying)
                {
                    // Directories inside the workshop cache are skipped and get no entry in
                    // Results.
                    if (ei.FileSystemObject == null || WorkshopCacheHelper.IsPathInWorkshopCache(ei.FileSystemObject.FullName))
                    {
                        continue;
                    }

                    var r = await TryCopy(newFolder, ei);
                    res.Results.Add(ei, r);
                }

                Logger.InfoFormat("Postcheck stage");
                _data.Stage = res.Stage = 4;
                // The request is cleared before the old junction cleanup, so a restart after this
                // point does not try the transfer again.
                _data.NewFolderPath = null;
                SaveData();

                DeleteOldJunctionPath(oldFolder);

                Logger.InfoFormat("Done stage");
                _data.Stage = res.Stage = 5;
                SaveData();
                res.Success = true;
            }
            catch (Exception e)
            {
                Logger.Error(e);
                throw;
            }

            return res;
        }

        /// <summary>
        /// Removes the "!Workshop" folder under the old storage folder. Its reparse-point
        /// subdirectories are removed one by one through Junctions.Delete before the tree is
        /// deleted recursively. Failures are only logged.
        /// </summary>
        private static void DeleteOldJunctionPath(string oldFolder)
        {
            var oldJunction = Path.Combine(oldFolder, "!Workshop");
            if (Directory.Exists(oldJunction))
            {
                try
                {
                    // Setting Attributes to Directory clears flags such as read-only on the folder
                    // before it is deleted.
                    var oldWsDi = new DirectoryInfo(oldJunction) { Attributes = FileAttributes.Directory };
                    var subDirsToDelete = oldWsDi.EnumerateDirectories().Where(t => t.Attributes.HasFlag(FileAttributes.ReparsePoint));
                    foreach (var t in subDirsToDelete)
                    {
                        Junctions.Delete(t.FullName);
                    }

                    oldWsDi.Delete(true);
                }
                catch (Exception pe1)
                {
                    Logger.Warn(pe1);
                }
            }
        }

        /// <summary>
        /// Runs three phases of up to three attempts each. Init checks that both source and
        /// destination can take a test file. Act copies the tree and repoints the extension.
        /// Cleanup deletes the source after a successful copy, or else the partial destination. If
        /// init never succeeds, the method returns with Act and Cleanup false.
        /// </summary>
        private static async Task<TransferResultItem> TryCopy(string newFolder, ExtensionInfo extension)
        {
            Logger.InfoFormat("Copying: {0}", extension.FileSystemObject.FullName);
            const int tryCount = 3;
            var res = new TransferResultItem();

            string newPath = null;
            string oldPath = extension.FileSystemObject.FullName;

            //init
            for (int retryCount = 0; retryCount < tryCount; retryCount++)
            {
                try
                {
                    // The probe writes and removes a test file inside the source directory as well
                    // as the destination.
                    EnsureDirectoryAndThrow(extension.FileSystemObject.FullName);
                    newPath = extension.FileSystemObject.FullName.ReparentPath(newFolder);
                    EnsureDirectoryAndThrow(newPath);
                    res.Init = true;
                    break;
                }
                catch (Exception pe)
                {
                    res.Exceptions.Add(pe);
                }
            }

            if (!res.Init)
            {
                return res;
            }

            //act
            for (int retryCount = 0; retryCount < tryCount; retryCount++)
            {
                try
                {
                    var p = new Progress<FileProgressData>();

                    await FileSystemUtils.DirectoryCopy(extension.FileSystemObject.FullName, newPath, true, true, p);

                    // The extension is repointed only after the whole copy finished, so a failed
                    // copy leaves it at the old path.
                    extension.SetFileSystemObject(newPath);

                    Logger.InfoFormat("Done copying: {0}", extension.FileSystemObject.FullName);

                    res.Act = true;
                    break;
                }
                catch (Exception pe)
                {
                    // Copy failures are logged only and are not added to res.Exceptions.
                    Logger.Error(pe);
                }
            }

            //cleanup
            for (int retryCount = 0; retryCount < tryCount; retryCount++)
            {
                try
                {
                    if (res.Act)
                    {
                        await FileSystemUtils.TryDeleteDirectoryAsync(oldPath, true);
                    }
                    else
                    {
                        await FileSystemUtils.TryDeleteDirectoryAsync(newPath, true);
                    }

                    res.Cleanup = true;
                    break;
                }
                catch (Exception pe)
                {
                    res.Exceptions.Add(pe);
                }
            }

            return res;
        }

        /// <summary>
        /// Moves a directory that is on the target's own drive root. Init calls EnsureDirectory,
        /// which returns false instead of throwing, so Init is set on the first pass whatever that
        /// call finds. The cleanup phase has no work and only sets its flag.
        /// </summary>
        private static TransferResultItem TryMove(string newFolder, ExtensionInfo folder)
        {
            Logger.InfoFormat("Moving: {0}", folder.FileSystemObject.FullName);

            const int tryCount = 3;
            var res = new TransferResultItem();
            var newPath = FileSystemUtils.ReparentPath(folder.FileSystemObject.FullName, newFolder);

            //init
            for (int retryCount = 0; retryCount < tryCount; retryCount++)
            {
                try
                {
                    EnsureDirectory(newPath);
                    res.Init = true;
                    break;
                }
                catch (Exception pe)
                {
                    res.Exceptions.Add(pe);
                }
            }

            //act
            for (int retryCount = 0; retryCount < tryCount; retryCount++)
            {
                try
                {
                    // The directory just created by init is removed again because Directory.Move
                    // throws if the destination already exists.
                    Directory.Delete(newPath, true);
                    Directory.Move(folder.FileSystemObject.FullName, newPath);
                    folder.SetFileSystemObject(newPath);

                    res.Act = true;
                    break;
                }
                catch (Exception pe)
                {
                    res.Exceptions.Add(pe);
                }
            }

            //cleanup
            for (int retryCount = 0; retryCount < tryCount; retryCount++)
            {
                try
                {
                    res.Cleanup = true;
                    break;
                }
                catch (Exception pe)
                {
                    res.Exceptions.Add(pe);
                }
            }

            return res;
        }

        /// <summary>
        /// Wraps EnsureDirectoryAndThrow and turns any exception into false.
        /// </summary>
        private static bool EnsureDirectory(string newPath)
        {
            try
            {
                EnsureDirectoryAndThrow(newPath);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Creates the directory and proves it can be written by writing and deleting a file with a
        /// GUID in its name, which avoids clashing with existing files. Any failure propagates to
        /// the caller.
        /// </summary>
        private static void EnsureDirectoryAndThrow(string newPath)
        {
            var testFilePath = Path.Combine(newPath, "~testfile." + Guid.NewGuid() + ".bi");

            try
            {
                Directory.CreateDirectory(newPath);
                File.WriteAllText(testFilePath, "Test file");
                File.Delete(testFilePath);
            }
            finally
            {
                // Runs even when the write throws, so a half-written probe file is not left
                // behind.
                File.Delete(testFilePath);
            }
        }

        /// <summary>
        /// CheckSpace runs first and also saves Stage 1. The target is then saved, so
        /// IsTransferRequested reads true after a later LoadData. A null target throws before any
        /// state changes.
        /// </summary>
        public void RequestTransfer(IEnumerable<ExtensionInfo> extensions, string newFolder)
        {
            if (newFolder == null)
            {
                throw new ArgumentNullException(nameof(newFolder));
            }

            CheckSpace(extensions, newFolder);
            _data.NewFolderPath = newFolder;
            SaveData();
        }

        /// <summary>
        /// Stage holds the last stage reached, 0 to 5. Results holds one item for each extension
        /// that was moved or copied.
        /// </summary>
        public class TransferResult
        {
            private IDictionary<ExtensionInfo, TransferResultItem> _results = new Dictionary<ExtensionInfo, TransferResultItem>();
            public int Stage { get; set; }
            public IDictionary<ExtensionInfo, TransferResultItem> Results => _results;
            public bool Success { get; set; }
        }

        /// <summary>
        /// Each flag shows whether that phase succeeded in one of its attempts. Exceptions collects
        /// failures from the attempts.
        /// </summary>
        public class TransferResultItem
        {
            public ICollection<Exception> Exceptions { get; set; }
            public bool Init { get; set; }
            public bool Act { get; set; }
            public bool Cleanup { get; set; }

            public TransferResultItem()
            {
                Exceptions = new List<Exception>();
            }
        }

        /// <summary>
        /// Base of the CheckSpace outcomes. CopyTransfer carries the byte total computed there, and
        /// TransferReasons carries the full per-extension classification.
        /// </summary>
        public abstract class CheckResult
        {
            public ulong CopyTransfer { get; set; }
            public IDictionary<ExtensionInfo, NoTransferReason> TransferReasons { get; set; }

            protected CheckResult(ulong copyTransfer, IDictionary<ExtensionInfo, NoTransferReason> transferReasons)
            {
                CopyTransfer = copyTransfer;
                TransferReasons = transferReasons;
            }
        }

        /// <summary>
        /// Returned when a same-root source equals the target folder or lies within it.
        /// BlockingPaths lists those source paths.
        /// </summary>
        internal class CannotMoveToSubfolder : CheckResult
        {
            private readonly IEnumerable<string> _blockingPaths;

            public CannotMoveToSubfolder(string newFolder, IEnumerable<string> blockingPaths, IDictionary<ExtensionInfo, NoTransferReason> folderTransferMap) : base(0, folderTransferMap)
            {
                _blockingPaths = blockingPaths;
            }

            public IEnumerable<string> BlockingPaths => _blockingPaths;
        }

        public class OkCheckResult : CheckResult
        {
            public OkCheckResult(ulong copyTransfer, IDictionary<ExtensionInfo, NoTransferReason> transferReasons) : base(copyTransfer, transferReasons)
            {
            }
        }

        public class NothingToTransferCheckResult : CheckResult
        {
            public NothingToTransferCheckResult(IDictionary<ExtensionInfo, NoTransferReason> transferReasons) : base(0, transferReasons)
            {
            }
        }

        public class UnaccessibleCheckResult : CheckResult
        {
            public Exception Exception { get; set; }

            public UnaccessibleCheckResult(Exception exception, ulong copyTransfer, IDictionary<ExtensionInfo, NoTransferReason> transferReasons) : base(copyTransfer, transferReasons)
            {
                Exception = exception;
            }
        }

        public class NotEnoughSpaceCheckResult : CheckResult
        {
            public DriveInfo Drive { get; set; }

            public ulong SpaceRequired { get; set; }

            public NotEnoughSpaceCheckResult(ulong copyTransfer, IDictionary<ExtensionInfo, NoTransferReason> transferReasons, DriveInfo drive) : base(copyTransfer, transferReasons)
            {
                Drive = drive;
            }
        }

        /// <summary>
        /// Checks run in this order: nothing classified, sources inside the target, free space,
        /// then write access. The first failing check decides the result. This also saves Stage 1
        /// to the state file. No directory is moved here, but the target folder is created by the
        /// write probe.
        /// </summary>
        public CheckResult CheckSpace(IEnumerable<ExtensionInfo> extensions, string newFolder)
        {
            var transferReasons = ComposeListOfExtensionToTransfer(extensions, newFolder);

            Logger.InfoFormat("Precheck stage");
            _data.Stage = 1;
            SaveData();

            // Empty only when no extension got any entry, for example because the input was empty
            // or each directory already sits in the target or has no parent. Entries with non-Ok
            // reasons keep this from being true.
            if (!transferReasons.Any())
            {
                return new NothingToTransferCheckResult(transferReasons);
            }

            var mirrors = transferReasons.Where(t => t.Value == NoTransferReason.Ok).Select(t => t.Key).ToList();

            //Preparing mirroring
            var newFolderDrive = Path.GetPathRoot(newFolder);
            // Here the size is summed for directories on a different root from the target, and the
            // containment test is applied to those on the same root.
            var extensionsForMoving = mirrors.Where(f => !string.Equals(((DirectoryInfo)f.FileSystemObject).Root.Name, newFolderDrive, StringComparison.InvariantCultureIgnoreCase)).ToList();
            var extensionsForCopying = mirrors.Where(f => string.Equals(((DirectoryInfo)f.FileSystemObject).Root.Name, newFolderDrive, StringComparison.InvariantCultureIgnoreCase)).ToList();

            // Lazily evaluated, and the query runs again for Select if Any finds a match.
            var copiesInsideNewFolder = extensionsForCopying.Where(t =>
            {
                string p1 = t.FileSystemObject.FullName.NormalizeDirectoryPath();
                var p2 = newFolder.NormalizeDirectoryPath();
                return p1 == p2 || p1.IsSubfolderOrSelf(p2);
            });
            if (copiesInsideNewFolder.Any())
            {
                return new CannotMoveToSubfolder(newFolder, copiesInsideNewFolder.Select(t => t.FileSystemObject.FullName), transferReasons);
            }

            ulong spaceRequired = 0;
            ulong spaceAvailable = 0;

            var isEnoughSpace = false;
            if (extensionsForMoving.Any())
            {
                spaceRequired = extensionsForMoving.Select(f => f.FileSystemObject.FullName).Aggregate<string, ulong>(0, (current, f) => current + f.GetFolderSize());
                spaceAvailable = FileSystemUtils.GetDriveFreeSpace(Path.GetPathRoot(newFolder));
                // Uses the same margin of 104857600 bytes as TransferStorageFolder.
                isEnoughSpace = spaceAvailable > spaceRequired + 104857600;
            }
            else
            {
                isEnoughSpace = true;
            }

            if (!isEnoughSpace)
            {
                return new NotEnoughSpaceCheckResult(spaceRequired, transferReasons, new DriveInfo(Path.GetPathRoot(newFolder)));
            }

            try
            {
                if (!EnsureDirectory(newFolder))
                {
                    // EnsureDirectory returns false on any probe failure, so the exception is null
                    // in this case.
                    return new UnaccessibleCheckResult(null, spaceRequired, transferReasons);
                }
            }
            catch (Exception e)
            {
                return new UnaccessibleCheckResult(e, spaceRequired, transferReasons);
            }

            return new OkCheckResult(spaceRequired, transferReasons);
        }

        /// <summary>
        /// Records a reason for each extension with a missing, nonexistent or reparse-point
        /// directory. Directories with no parent, or whose parent already is the target, get no
        /// entry. Every other extension gets Ok. An extension that appears twice makes
        /// Dictionary.Add throw.
        /// </summary>
        private static IDictionary<ExtensionInfo, NoTransferReason> ComposeListOfExtensionToTransfer(IEnumerable<ExtensionInfo> extensions, string newFolder)
        {
            IDictionary<ExtensionInfo, NoTransferReason> transferReasons = new Dictionary<ExtensionInfo, NoTransferReason>();
            foreach (var ei in extensions)
            {
                var srcDir = ei.FileSystemObject as DirectoryInfo;
                if (srcDir == null)
                {
                    Logger.InfoFormat("Ignoring extension - extension dir is not set: {0}", ei.Identifier);
                    transferReasons.Add(ei, NoTransferReason.DirectoryNotSet);
                    continue;
                }

                if (!Directory.Exists(srcDir.FullName))
                {
                    Logger.InfoFormat("Ignoring extension - extension dir doesn't exist: {0}, {1}", ei.Identifier, ei.FileSystemObject.FullName);
                    transferReasons.Add(ei, NoTransferReason.DirectoryNotExists);
                    continue;
                }

                if (srcDir.Attributes.HasFlag(FileAttributes.ReparsePoint))
                {
                    Logger.InfoFormat("Ignoring extension - directory is reparse point: {0}, {1}", ei.Identifier, ei.FileSystemObject.FullName);
                    transferReasons.Add(ei, NoTransferReason.DirectoryIsReparsePoint);
                    continue;
                }

                var parent = srcDir.Parent;
                if (parent == null)
                {
                    Logger.InfoFormat("Ignoring extension - parent is wrong: {0}, {1}", ei.Identifier, ei.FileSystemObject.FullName);
                    continue;
                }

                var folderPath1 = parent.FullName.NormalizePath();
                var folderPath2 = newFolder.NormalizePath();

                if (folderPath1 != folderPath2)
                {
                    transferReasons.Add(ei, NoTransferReason.Ok);
                    Logger.InfoFormat("Adding extension: {0}, {1}", ei.Identifier, ei.FileSystemObject.FullName);
                }
            }
            return transferReasons;
        }

        /// <summary>
        /// Clears only the saved target, so IsTransferRequested becomes false. The saved stage is
        /// left unchanged.
        /// </summary>
        public void CancelTransfer()
        {
            _data.NewFolderPath = null;
            SaveData();
        }
    }
}
