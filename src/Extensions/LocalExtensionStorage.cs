/*
 * Keeps the launcher's list of locally installed mods, built from two sources: directories added
 * explicitly to Directories, and mod folders found under watched autodetection roots. File events
 * queue their watched root for rescanning and start a one-shot one-second timer. When the timer
 * fires, UpdateRawData rescans the queued roots and merges their descriptors, and RefreshList then
 * rebuilds the ExtensionInfo list. RefreshList updates mod properties and replaces the published
 * list only when it differs, raising ModInstalled and ExtensionListChanged. Update requests do
 * nothing until PreloadData sets IsPreloaded, and Shutdown stops a running refresh at its next
 * check.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Launcher.Extensions.Models;
using Utils;
using Utils.Collections;
using Utils.GameData;
using Utils.IO;
using Timer = System.Timers.Timer;

namespace Launcher.Extensions
{
    public sealed class LocalExtensionStorage : ILocalExtensionStorage, IExtensionStorage, IAsyncPreloadable, ILocalExtensionStorageAutodetection
    {
        private static readonly log4net.ILog Logger = LoggerUtils.CreateForCurrentClass();
        /// <summary>
        /// File extensions whose events trigger a rescan; events for other existing files under a
        /// watched root are ignored.
        /// </summary>
        private static readonly string[] WatchedFilesExtensions = new[] {".pbo", ".ebo"};
        /// <summary>
        /// Exact file names, compared case-insensitively, whose events also trigger a rescan.
        /// </summary>
        private static readonly string[] WatchedFiles = new[] {"meta.cpp", "mod.cpp"};
        /// <summary>
        /// Each name is joined to the Arma 3 folder to form a folder that is always excluded; the
        /// empty entry yields the Arma 3 folder itself, because Path.Combine(x, "") returns x.
        /// </summary>
        private static readonly string[] IgnoredArma3Subfolders = new[] {"", "Kart", "Curator", "Heli", "Mark", "Expansion", "Orange", "Argo", "Jets", "Tank", "TacOps"};
        /// <summary>
        /// Any auto-detected mod path that contains this text, ignoring case, is rejected by
        /// IsValidModFolder.
        /// </summary>
        private static readonly string WorkshopJunctionCache = "!Workshop";
        private readonly string _arma3FolderPath;
        private readonly IModPropertyUpdater _modPropertyUpdater;
        private readonly IModDiscoveryStrategy _modDiscoveryStrategy;
        /// <summary>
        /// Watched roots waiting to be rescanned, guarded by locking on the list itself;
        /// UpdateRawData drains it.
        /// </summary>
        private readonly List<string> _directoryRescanRequests = new List<string>();
        /// <summary>
        /// One-shot timer: after Start it fires once and stays stopped until started again, so
        /// events that arrive while it is pending only add to the rescan queue.
        /// </summary>
        private readonly Timer _watcherUpdateTimer;
        /// <summary>
        /// Published list, replaced whole by SetRange at the end of a refresh pass that found
        /// changes.
        /// </summary>
        private readonly IList<ExtensionInfo> _extensions = new List<ExtensionInfo>();
        /// <summary>
        /// Allows only one RefreshList pass loop at a time.
        /// </summary>
        private readonly object _refreshLock = new object();
        /// <summary>
        /// Guards replacement and pruning of _rawModDescriptors and the per-root lists in
        /// _tempDescriptors.
        /// </summary>
        private readonly object _rawUpdateLock = new object();
        private readonly PboRegistry _pboRegistry;
        private readonly BisignRegistry _bisignRegistry;
        private readonly ModSignatureCalculator _modSignatureCalculator;
        /// <summary>
        /// Discovered descriptors keyed by watched root path, ignoring case; a rescan replaces a
        /// root's whole entry, and RemoveWatcher drops it.
        /// </summary>
        private readonly IDictionary<string, ICollection<CustomModDescriptor>> _tempDescriptors = new ConcurrentDictionary<string, ICollection<CustomModDescriptor>>(StringComparer.InvariantCultureIgnoreCase);
        private readonly ObservableCollection<FileSystemWatcher> _watchers = new ObservableCollection<FileSystemWatcher>();
        private readonly NotifyingReadOnlyObservableCollection<FileSystemWatcher> _watchersReadonly;
        /// <summary>
        /// Normalised paths that IsValidModFolder rejects by exact match; UpdateExcludedFiles
        /// replaces the array.
        /// </summary>
        private string[] _excludedFolderPaths = new string[0];
        private bool _isNotificationEnabled = true;
        /// <summary>
        /// False until the first refresh pass completes; while false, a pass publishes its list
        /// even if it equals the current one.
        /// </summary>
        private bool _isFresh;
        private bool _isRefreshRunning;
        /// <summary>
        /// Set by every RefreshList call; the running loop keeps making passes while it is set, so
        /// calls made during a pass are folded into one more pass.
        /// </summary>
        private bool _refreshRequested;
        /// <summary>
        /// Merged, de-duplicated descriptors from all watched roots; RefreshList draws
        /// auto-included mods from it.
        /// </summary>
        private ICollection<CustomModDescriptor> _rawModDescriptors = new List<CustomModDescriptor>();
        /// <summary>
        /// Volatile so that the refresh loop, which may run on a timer thread, sees the flag set by
        /// Shutdown.
        /// </summary>
        private volatile bool _isShuttingDown;

        public LocalExtensionStorage([NotNull] string customAddonsRootPath, [NotNull] string arma3FolderPath, [NotNull] IModPropertyUpdater modPropertyUpdater, [NotNull] PboRegistry pboRegistry, [NotNull] BisignRegistry bisignRegistry)
        {
            // customAddonsRootPath must be non-null like the others, although only the remaining
            // arguments are stored.
            if (customAddonsRootPath == null) throw new ArgumentNullException("customAddonsRootPath");
            if (arma3FolderPath == null) throw new ArgumentNullException("arma3FolderPath");
            if (modPropertyUpdater == null) throw new ArgumentNullException("modPropertyUpdater");
            if (pboRegistry == null) throw new ArgumentNullException("pboRegistry");
            if (bisignRegistry == null) throw new ArgumentNullException("bisignRegistry");
            // AutoReset is false, so each Start produces at most one Elapsed event.
            _watcherUpdateTimer = new Timer(1000) {
                AutoReset = false
            };
            _watcherUpdateTimer.Elapsed += WatcherUpdateTimerOnElapsed;
            _arma3FolderPath = arma3FolderPath;
            _modPropertyUpdater = modPropertyUpdater;
            // DirectoryInfo keeps reference equality, so the set does not merge two instances of
            // one path; AddDirectory checks IsSame for that.
            Directories = new HashSet<DirectoryInfo>();
            _pboRegistry = pboRegistry;
            _bisignRegistry = bisignRegistry;
            _modSignatureCalculator = new ModSignatureCalculator(pboRegistry, bisignRegistry);
            _watchersReadonly = new NotifyingReadOnlyObservableCollection<FileSystemWatcher>(_watchers);
            // This instance searches the Arma 3 folder; UpdateRawData builds a separate strategy
            // for each watched root.
            _modDiscoveryStrategy = new DefaultModDiscoveryStrategy(new DirectoryInfo(arma3FolderPath), new DirectoryInfo(arma3FolderPath));
            // Installs the built-in Arma 3 exclusions. Its RefreshList call finds no mods yet,
            // publishes the empty list and sets _isFresh.
            UpdateExcludedFiles(new string[0]);
        }

        private void WatcherUpdateTimerOnElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Runs on the timer's thread-pool thread, so the rescan and refresh happen off the
            // caller's thread.
            RequestExtensionListUpdate();
        }

        public void AddWatcher([NotNull] string path)
        {
            if (path == null) throw new ArgumentNullException("path");
            // Paths are compared after normalisation, so adding an already-watched root does
            // nothing.
            bool alreadyExists = ListWatcherPaths().Any(t => path.NormalizePath() == t.FullName.NormalizePath());
            if (alreadyExists)
            {
                return;
            }
            FileSystemWatcher watcher = new FileSystemWatcher(path) {
                EnableRaisingEvents = true,
                IncludeSubdirectories = true,
                Filter = "*"
            };
            // Last-access changes are dropped from the notifications, so merely reading mod files
            // raises no Changed events.
            watcher.NotifyFilter &= ~NotifyFilters.LastAccess;
            watcher.Created += HandleWatchedFilesChanged;
            watcher.Deleted += HandleWatchedFilesChanged;
            watcher.Changed += HandleWatchedFilesChanged;
            watcher.Renamed += HandleWatchedFilesChanged;
            _watchers.Add(watcher);
            // Queues the new root so the next update scans it even before any file event occurs.
            lock (_directoryRescanRequests) _directoryRescanRequests.Add(path);
            // Does nothing before preload; PreloadData forces the first update itself.
            RequestExtensionListUpdate();
        }

        public void RemoveWatcher([NotNull] string path)
        {
            if (path == null) throw new ArgumentNullException("path");
            // Matches watchers by normalised path, while the descriptor entry is removed by the
            // path as given, through the dictionary's case-insensitive key comparer.
            List<FileSystemWatcher> toRemove = _watchers.Where(t => path.NormalizePath() == t.Path.NormalizePath()).ToList();
            foreach (FileSystemWatcher watcher in toRemove)
            {
                watcher.EnableRaisingEvents = false;
                _tempDescriptors.Remove(path);
                _watchers.Remove(watcher);
            }
            // UpdateRawData rebuilds the merged list from the remaining per-root entries, so the
            // removed root's mods drop out of the refresh.
            RequestExtensionListUpdate();
        }

        public IEnumerable<DirectoryInfo> ListWatcherPaths()
        {
            return _watchers.Select(t => new DirectoryInfo(t.Path));
        }

        /// <summary>
        /// The rescan queue is copied and cleared under its lock, so events that arrive during the
        /// scan are queued for the next run. Roots that are not queued keep their previous results.
        /// An exception is logged and swallowed; roots already taken from the queue are then not
        /// retried until they are queued again.
        /// </summary>
        private void UpdateRawData()
        {
            try
            {
                List<string> toRescan;
                lock (_directoryRescanRequests)
                {
                    toRescan = _directoryRescanRequests.ToList();
                    _directoryRescanRequests.Clear();
                }
                foreach (string directory in toRescan)
                {
                    DefaultModDiscoveryStrategy modDiscoveryStrategy = new DefaultModDiscoveryStrategy(new DirectoryInfo(directory), new DirectoryInfo(_arma3FolderPath));
                    _tempDescriptors[directory] = modDiscoveryStrategy.FindMods().ToList();
                }
                lock (_rawUpdateLock)
                {
                    // Merging under _rawUpdateLock keeps UpdateExcludedFiles from pruning the list
                    // while it is replaced.
                    _rawModDescriptors = _tempDescriptors.Values.SelectMany(t => t).Distinct().ToList();
                    Logger.DebugFormat("Raw Mod Descriptors updated, listing ---------");
                    foreach (CustomModDescriptor t in _rawModDescriptors)
                    {
                        Logger.DebugFormat("Mod: {0}", t.ModFolderPath);
                    }
                }
                Logger.DebugFormat("End of listing -------------------------------");
            }
            catch (Exception e)
            {
                Logger.Error(e);
                // ignore, if something is wrong, we do not care about it
            }
        }

        public void RequestExtensionListUpdate()
        {
            RequestExtensionListUpdate(false);
        }

        /// <summary>
        /// force lets PreloadData run the first update before IsPreloaded is set.
        /// </summary>
        private void RequestExtensionListUpdate(bool force)
        {
            if (IsPreloaded || force)
            {
                UpdateRawData();
                RefreshList();
            }
        }

        private void RefreshList()
        {
            _refreshRequested = true;
            // Checked without the lock: a caller that sees a pass running returns at once and
            // relies on the running loop to see _refreshRequested and make another pass.
            if (_isRefreshRunning)
            {
                return;
            }
            lock (_refreshLock)
            {
                try
                {
                    // Checked again under the lock. A caller that waited on the lock while a pass
                    // consumed its request finds _refreshRequested false and returns.
                    if (_isRefreshRunning || !_refreshRequested)
                    {
                        return;
                    }

                    _isRefreshRunning = true;
                    while (_refreshRequested)
                    {
                        if (_isShuttingDown) return;
                        // The flag is cleared before the pass is built, so a request made during
                        // the pass causes a further pass.
                        _refreshRequested = false;
                        _isRefreshRunning = true;
                        List<ExtensionInfo> temp = new List<ExtensionInfo>();
                        // Lazy query: CreateFromDirectory runs during the foreach below.
                        // Directories without addon files still yield a descriptor, and only a
                        // directory whose listing throws is dropped.
                        IEnumerable<CustomModDescriptor> mods =
                            Directories.Where(directoryInfo => directoryInfo.Exists)
                                       .Select(directoryInfo => new {
                                           directoryInfo,
                                           modDescriptor = CreateFromDirectory(directoryInfo)
                                       })
                                       .Where(a => a.modDescriptor != null)
                                       .Select(a => a.modDescriptor);
                        // A mod that fails in the factory is logged and left out; the rest of the
                        // pass continues.
                        foreach (var mod in mods)
                        {
                            if (_isShuttingDown) return;
                            try
                            {
                                ExtensionInfo addonInfo = ExtensionFactory.CreateFromLocalModFolder(mod);
                                temp.Add(addonInfo);
                            }
                            catch (Exception e)
                            {
                                Logger.Warn(e);
                            }
                        }
                        HashSet<Tuple<ExtensionInfo, string>> autoIncludedMods = new HashSet<Tuple<ExtensionInfo, string>>();
                        // Lazy as well, and temp grows while the query runs. A second raw
                        // descriptor with the same path as one just added is therefore rejected
                        // too, because temp.All already sees the first.
                        IEnumerable<CustomModDescriptor> autoIncludedPaths = _rawModDescriptors.Where(customModDescriptor => IsValidModFolder(customModDescriptor, customModDescriptor.ModFolderPath.NormalizePath(), temp));
                        foreach (var autoIncludedPath in autoIncludedPaths)
                        {
                            if (_isShuttingDown) return;
                            try
                            {
                                var addonInfo = ExtensionFactory.CreateFromLocalModFolder(autoIncludedPath);
                                // Auto-included mods follow their watched root and cannot be
                                // removed by the user.
                                addonInfo.CanBeRemoved = false;
                                temp.Add(addonInfo);
                                // Records the watched root that found the mod, which later becomes
                                // the label text.
                                autoIncludedMods.Add(Tuple.Create(addonInfo, autoIncludedPath.SearchedPath));
                            }
                            catch (Exception e)
                            {
                                Logger.Warn(e);
                            }
                        }
                        foreach (ExtensionInfo mod in temp)
                        {
                            if (_isShuttingDown) return;
                            // Properties are updated before the comparison, so property changes
                            // count in AreEquivalent.
                            _modPropertyUpdater.UpdateProperties(mod);
                        }
                        if (!_isFresh || !AreEquivalent(_extensions, temp))
                        {
                            if (_isShuttingDown) return;
                            // Only auto-included mods not in the previous list get the integrity
                            // check, the label and a signature. For example, with A in the old
                            // list and A and B auto-included now, only B is processed.
                            IEnumerable<ExtensionInfo> newModAddons = autoIncludedMods.Select(t => t.Item1).ToHashSet().Except(_extensions);
                            foreach (ExtensionInfo mod in newModAddons)
                            {
                                var path = autoIncludedMods.FirstOrDefault(t => t.Item1 == mod);
                                CheckExtensionIntegrity(mod);
                                mod.AddLabel(new AutoIncludedLabel(path != null ? path.Item2 : ""));
                                _modSignatureCalculator.RecalculateSignature(mod, false);
                            }
                            // Covers explicit and auto-included mods alike. The events fire before
                            // SetRange, so handlers still see the previous Extensions.
                            List<ExtensionInfo> newlyInsertedMods = temp.Except(_extensions).ToList();
                            foreach (ExtensionInfo mod in newlyInsertedMods)
                            {
                                ModInstalled.Raise(this, new ModSynchronizedArgs(mod));
                            }
                            _extensions.SetRange(temp);
                            OnAddonListChanged();
                        }
                        // Set even when nothing changed, so later passes publish only real
                        // differences.
                        _isFresh = true;
                    }
                }
                finally
                {
                    // Also runs on the early returns after Shutdown, so a later call can start a
                    // new pass.
                    _isRefreshRunning = false;
                }
            }
        }

        /// <summary>
        /// Rejects descriptors with null AddonFiles, paths containing the workshop marker, and
        /// paths equal to an excluded folder. The match is exact: Arma3\Kart is excluded but a
        /// folder below it is not. Paths already present in temp are rejected too, so a folder
        /// added explicitly is not also auto-included.
        /// </summary>
        private bool IsValidModFolder(CustomModDescriptor customModDescriptor, string normalizedModPath, List<ExtensionInfo> temp)
        {
            return customModDescriptor != null &&
                   customModDescriptor.AddonFiles != null &&
                   normalizedModPath.IndexOf(WorkshopJunctionCache, StringComparison.InvariantCultureIgnoreCase) == -1 &&
                   !_excludedFolderPaths.Contains(normalizedModPath, StringComparer.InvariantCultureIgnoreCase) &&
                   temp.All(m => m.FileSystemObject.FullName.NormalizePath() != normalizedModPath);
        }

        /// <summary>
        /// Looks for an "Addons" subfolder, ignoring case. If it holds files matching "*.?bo",
        /// those paths become the addon list; otherwise the descriptor has an empty list. Any
        /// exception while listing gives null, which RefreshList drops for that pass.
        /// </summary>
        private static CustomModDescriptor CreateFromDirectory(DirectoryInfo directoryInfo)
        {
            try
            {
                DirectoryInfo addonsFolder = directoryInfo.GetDirectories().FirstOrDefault(d => "Addons".Equals(d.Name, StringComparison.InvariantCultureIgnoreCase));
                if (addonsFolder != null)
                {
                    List<FileInfo> addonsFiles = addonsFolder.EnumerateFiles("*.?bo").ToList();
                    if (addonsFiles.Any())
                    {
                        return new CustomModDescriptor(directoryInfo.FullName, addonsFiles.Select(t => t.FullName).ToList(), directoryInfo.FullName);
                    }
                }
                return new CustomModDescriptor(directoryInfo.FullName, Enumerable.Empty<string>().ToList(), directoryInfo.FullName);
            }
            catch (Exception)
            {
                // there is nothing for us, quit
                return null;
            }
        }

        /// <summary>
        /// Different counts fail fast. Otherwise DetectChanges pairs items with the identity
        /// comparer and checks their data with the data comparer, and no changes means equivalent.
        /// </summary>
        private static bool AreEquivalent(IList<ExtensionInfo> extensions, List<ExtensionInfo> temp)
        {
            if (extensions.Count != temp.Count)
            {
                return false;
            }
            var result = extensions.DetectChanges(temp, new ExtensionDataEqualityComparer(), new ExtensionIdentityComparer());
            return !result.HasChanges;
        }

        private string[] GetExcludedInternalFolders()
        {
            // Because of the empty entry, the result includes the Arma 3 folder itself.
            return IgnoredArma3Subfolders.Select(path => Path.Combine(_arma3FolderPath, path)).ToArray();
        }

        /// <summary>
        /// Merges the built-in exclusions with the user's paths, drops blank entries and normalises
        /// the rest. Paths that were excluded before but are no longer in the new set are collected
        /// in toRemove.
        /// </summary>
        public void UpdateExcludedFiles([NotNull] string[] excludedFolderPaths)
        {
            if (excludedFolderPaths == null) throw new ArgumentNullException("excludedFolderPaths");
            List<string> paths = GetExcludedInternalFolders().Concat(excludedFolderPaths).ToList();
            string[] newExcludedFolderPaths = paths.Where(t => !string.IsNullOrWhiteSpace(t)).Select(PathExtensions.NormalizePath).ToArray();
            List<string> toRemove = (_excludedFolderPaths ?? Enumerable.Empty<string>()).Except(newExcludedFolderPaths).Select(PathExtensions.NormalizePath).ToList();
            lock (_rawUpdateLock)
            {
                // Each path that leaves the exclusion set is removed from the per-root lists. It
                // is removed from the merged list only if its folder no longer exists; a later
                // rescan of a root adds back what it finds.
                foreach (string file in toRemove)
                {
                    var pseudoDescriptor = new CustomModDescriptor(file, null, null);
                    foreach (var key in _tempDescriptors)
                    {
                        if (key.Value.Contains(pseudoDescriptor))
                        {
                            key.Value.Remove(pseudoDescriptor);
                        }
                    }
                    var removed = _rawModDescriptors.Where(d => d.ModFolderPath.NormalizePath() == file.NormalizePath()).Where(d => !Directory.Exists(d.ModFolderPath)).ToList();
                    foreach (var item in removed)
                    {
                        _rawModDescriptors.Remove(item);
                    }
                }
            }
            toRemove.Add(_arma3FolderPath);
            _excludedFolderPaths = newExcludedFolderPaths.Select(PathExtensions.NormalizePath).ToArray();
            // Calls RefreshList directly rather than through the IsPreloaded gate, so the new
            // exclusions apply to the current raw data at once.
            RefreshList();
        }

        private void OnAddonListChanged()
        {
            ExtensionListChanged.Raise(this, EventArgs.Empty);
        }

        /// <summary>
        /// Runs on watcher threads. The whole watcher root is queued, not the changed subfolder,
        /// and the timer batches the resulting update.
        /// </summary>
        private void HandleWatchedFilesChanged(object sender, FileSystemEventArgs e)
        {
            var watcher = (FileSystemWatcher) sender;
            Logger.DebugFormat("File system changed: {0} - {1}", e.ChangeType, e.FullPath);
            try
            {
                // The filter applies only to files that still exist. Deleted paths, renamed-away
                // paths and directories pass, so removing a mod folder triggers a rescan.
                if (File.Exists(e.FullPath))
                {
                    if (!WatchedFilesExtensions.Any(t => e.FullPath.EndsWith(t, StringComparison.InvariantCultureIgnoreCase))
                        && !WatchedFiles.Any(t => Path.GetFileName(e.FullPath).Equals(t, StringComparison.InvariantCultureIgnoreCase)))
                    {
                        return;
                    }
                }
                if (e.ChangeType == WatcherChangeTypes.Changed && Directory.Exists(e.FullPath))
                {
                    return;
                }
            }
            catch (Exception exception)
            {
                // If the checks throw, the event is not filtered and still queues a rescan.
                Logger.Warn(exception);
            }
            lock (_directoryRescanRequests) _directoryRescanRequests.Add(watcher.Path);
            _watcherUpdateTimer.Start();
        }

        public void SuppressChangeNotification()
        {
            _isNotificationEnabled = false;
        }

        public void ResumeChangeNotification(bool clearNotifications = false)
        {
            // Unless clearNotifications is true, a refresh runs at once to pick up anything that
            // changed meanwhile.
            _isNotificationEnabled = true;
            if (_isNotificationEnabled && !clearNotifications)
            {
                RefreshList();
            }
        }

        /// <summary>
        /// With empty settings nothing is restored, but IsPreloaded is still set, so later update
        /// requests run. If an exception occurs, it is logged and IsPreloaded stays
        /// false.
        /// </summary>
        async Task IAsyncPreloadable.PreloadData([CanBeNull] string settings)
        {
            try
            {
                // Settings hold a serialised LocalExtensionStorageDataDto produced by SaveData.
                if (!string.IsNullOrWhiteSpace(settings))
                {
                    LocalExtensionStorageDataDto localData = settings.DeserializeFromString<LocalExtensionStorageDataDto>();
                    // Directories that no longer exist are dropped here, so the next SaveData no
                    // longer records them.
                    foreach (string path in localData.Directories
                                                     .Where(FilterValidAndExistingDirectories))
                    {
                        DirectoryInfo directoryInfo = new DirectoryInfo(path);
                        Directories.Add(directoryInfo);
                    }
                    foreach (string path in localData.Autodetection
                                                     .Where(p => !string.IsNullOrWhiteSpace(p)))
                    {
                        AddWatcher(path);
                        // Queues the root even when AddWatcher returned early because the path was
                        // already watched.
                        lock (_directoryRescanRequests) _directoryRescanRequests.Add(path);
                    }
                    await Task.Run(() =>
                    {
                        // Forced because IsPreloaded is still false at this point.
                        RequestExtensionListUpdate(true);
                        foreach (ExtensionInfo mod in _extensions)
                        {
                            _modPropertyUpdater.UpdateProperties(mod);
                            _modSignatureCalculator.RecalculateSignature(mod, false);

                            // A mod recorded in DiscoveredMods at the last save is not new, so its
                            // auto-included label is removed. Only mods first found since that
                            // save keep the label.
                            bool isNew = !localData.DiscoveredMods.Contains(mod.FileSystemObject.FullName, StringComparer.InvariantCultureIgnoreCase);
                            if (!isNew)
                            {
                                var includeLabels = mod.TransientLabels.OfType<AutoIncludedLabel>().ToList();
                                foreach (var label in includeLabels)
                                {
                                    mod.RemoveLabel(label);
                                }
                            }
                        }
                    });
                    // Sets EnableRaisingEvents on every watcher once the initial load has
                    // finished.
                    _watchers.Apply(w => w.EnableRaisingEvents = true);
                }
                // Also reached with empty settings, which enables later update requests.
                IsPreloaded = true;
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        [SuppressMessage("Microsoft.Globalization", "CA1307:SpecifyStringComparison", MessageId = "System.String.StartsWith(System.String,System.StringComparison)")]
        private static bool FilterValidAndExistingDirectories(string path)
        {
            try
            {
                // An exception is logged and the path rejected, so one bad entry does not abort
                // the preload.
                return !string.IsNullOrWhiteSpace(path) && Directory.Exists(path);
            }
            catch (Exception e)
            {
                Logger.Warn(e);
                return false;
            }
        }

        string IAsyncPreloadable.SaveData()
        {
            // Records the explicit directories, the watched roots and the full paths of current
            // extensions; PreloadData reads DiscoveredMods to tell which mods are new.
            try
            {
                LocalExtensionStorageDataDto dto = new LocalExtensionStorageDataDto();
                dto.Directories.AddRange(Directories.Select(t => t.FullName).ToList());
                dto.Autodetection.AddRange(ListWatcherPaths().Select(t => t.FullName));
                // ToList takes a snapshot of the list before it is filtered.
                dto.DiscoveredMods.AddRange(_extensions.ToList().Where(t => t.FileSystemObject != null).Select(t => t.FileSystemObject.FullName));
                return dto.SerializeToString();
            }
            catch (Exception e)
            {
                Logger.Error(e);
                // Wraps any failure so that callers receive an InvalidOperationException that
                // carries the original error.
                throw new InvalidOperationException("Unable generate data.", e);
            }
        }

        public bool IsPreloaded { get; private set; }
        public bool IsRunning { get; private set; }
        /// <summary>
        /// No asynchronous work happens: it sets IsRunning and raises Started.
        /// </summary>
        public async Task RunAsync()
        {
            await Task.FromResult(new object());
            IsRunning = true;
            Started.Raise(this, EventArgs.Empty);
        }

        public event EventHandler Started;

        public event EventHandler<ModSynchronizedArgs> ModSynchronized;

        public event EventHandler<ModSynchronizedArgs> ModInstalled;

        public event EventHandler ExtensionListChanged;

        public bool CanRepairExtension
        {
            // Repair is unsupported; RepairExtension only validates its argument.
            get { return false; }
        }

        public bool CanRemoveExtension
        {
            get { return true; }
        }

        public IExtensionManager Owner { get; set; }

        [NotNull]
        public IEnumerable<ExtensionInfo> Extensions
        {
            get { return _extensions; }
        }

        public ISet<DirectoryInfo> Directories { get; private set; }

        [NotNull]
        private async Task<IEnumerable<CustomModDescriptor>> ListCustomModsAsync()
        {
            // Runs the Arma 3 folder discovery on a thread-pool thread.
            return await Task.Run(() => ListCustomMods());
        }

        private IEnumerable<CustomModDescriptor> ListCustomMods()
        {
            return _modDiscoveryStrategy.FindMods();
        }

        /// <summary>
        /// Adds the directory.
        /// </summary>
        /// <param name="directory">The directory.</param>
        [PublicAPI]
        public void AddDirectory(string directory)
        {
            DirectoryInfo newDir = new DirectoryInfo(directory);
            // A directory is added only if it exists, is not already present by IsSame, and is not
            // one of the built-in excluded Arma 3 folders.
            if (newDir.Exists && !Directories.Any(t => t.IsSame(newDir)) && !GetExcludedInternalFolders().Any(t => new DirectoryInfo(t).IsSame(newDir)))
            {
                Directories.Add(new DirectoryInfo(directory));
                RefreshList();
            }
            // Added, but maybe already exists, refresh integrity and other information
            var mod = _extensions.Where(t => t.FileSystemObject is DirectoryInfo).FirstOrDefault(t => ((DirectoryInfo)t.FileSystemObject).IsSame(newDir));
            if (mod != null)
            {
                // Properties are refreshed only when the integrity result is a ModOkResult; the
                // result is stored on the mod in every case.
                if (CheckExtensionIntegrity(mod) is ModOkResult)
                {
                    _modPropertyUpdater.UpdateProperties(mod);
                }
            }
        }

        /// <summary>
        /// Adds the file system object.
        /// </summary>
        /// <param name="path">The path.</param>
        [PublicAPI]
        public void AddFileSystemObject(string path)
        {
            // Only existing directories are handled; any other path is ignored without error.
            if (Directory.Exists(path))
            {
                AddDirectory(path);
            }
        }

        public NotifyingReadOnlyObservableCollection<FileSystemWatcher> Watchers { get { return _watchersReadonly; } }

        /// <summary>
        /// Removes the extension.
        /// </summary>
        /// <param name="extension">The extension.</param>
        public void RemoveExtension([NotNull] ExtensionInfo extension)
        {
            if (extension == null) throw new ArgumentNullException("extension");
            // The mod is removed from the list immediately; the refresh then rebuilds it from
            // Directories and the raw data. An auto-included mod still found under a watched root
            // therefore comes back.
            _extensions.Remove(extension);
            if (extension.FileSystemObject is DirectoryInfo)
            {
                var removed = Directories.Where(t => t.IsSame((DirectoryInfo)extension.FileSystemObject)).ToList();
                foreach (DirectoryInfo directoryInfo in removed)
                {
                    Directories.Remove(directoryInfo);
                }
            }
            RefreshList();
            // Raised unconditionally, even when the refresh pass has already raised it.
            OnAddonListChanged();
        }

        /// <summary>
        /// Repairs the mod. This function is here only to satisfy interface, it does nothing.
        /// </summary>
        /// <param name="extension">The extension to be repaired.</param>
        public void RepairExtension([NotNull] ExtensionInfo extension)
        {
            if (extension == null) throw new ArgumentNullException("extension");
        }

        /// <summary>
        /// Checks the integrity of the extension and stores the result on it.
        /// </summary>
        /// <param name="extension">The extension.</param>
        public IModIntegrityCheckerResult CheckExtensionIntegrity([NotNull] ExtensionInfo extension)
        {
            if (extension == null) throw new ArgumentNullException("extension");
            // A new checker is created on each call, and its result is stored on the extension as
            // well as returned.
            IModIntegrityChecker modIntegrityChecker = new ModIntegrityChecker();
            var result = modIntegrityChecker.Check(extension);
            extension.ModCheckResult = result;
            return result;
        }

        public bool IsArmaRunning { private get; set; }
        public void Shutdown()
        {
            // RefreshList checks this flag at each step and every return it makes comes before
            // SetRange, so a stopped pass publishes nothing.
            _isShuttingDown = true;
        }
    }
}
