/*
 * Holds the observable state of one extension: identity, hash, install and update flags, files,
 * labels, dependencies and native libraries. Most properties store into private fields through
 * SetValue, and a few setters also clear derived caches (the short hash, the normalized names) so
 * the next read rebuilds them. Busy state is derived from a set of command tokens guarded by one
 * lock, and labels are guarded by another. CopyFrom merges another instance into this one, and
 * equality and hashing go by Identifier alone.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Launcher.ViewModels.Servers;
using SharedResources;
using Utils;
using Utils.Collections;
using Utils.Collections.Concurrent;
using Utils.GameData;
using System.Runtime.Serialization;
using log4net;
using System.Windows;
using System.Windows.Media;

namespace Launcher.Extensions.Models
{
    [DataContract]
    public abstract class ExtensionInfo : ObservableObject, IEquatable<ExtensionInfo>
    {
        #region Events

        public event EventHandler DependenciesHasChanged;

        public event EventHandler LabelsChanged;

        #endregion

        #region Fields

        private readonly DependencySet _dependencySet;

        private readonly UniqueObservableCollection<ExtensionLabel> _transientLabels;

        private string _author;

        private bool _canBeAutoupdated;

        private bool _canBeRemoved;

        private bool _canBeRepaired;

        private ISet<ulong> _dependencies;

        private ISet<DependecyInfo> _dependencyDefinitions;

        private string _displayName;

        private string _modMetadataName;

        private ExtensionSignatureStatus _extensionSignatureStatus;

        private FileSystemInfo _fileSystemObject;

        private ulong _fileSystemSpaceRequired;

        private byte[] _hash;

        private DateTime? _hashFresh;

        private bool _isAutomaticUpdateEnabled;

        private bool _isBusy;

        private bool _isExpanded;

        private bool _isFileSystemObjectRequired;

        private bool _isInstalled;

        private bool _isQueuedForProcessing;

        private bool _isReady;

        private bool _isUpdateAvailable;

        private DateTime? _lastUpdateDate;

        private IModIntegrityCheckerResult _modCheckResult;

        private Lazy<ImageSource> _previewImage;

        /// <summary>
        /// Cache for ShortHash; null means it must be recomputed from _hash on the next read.
        /// </summary>
        private uint? _shortHash;

        private object _storageInfo;

        private int _tag;

        private string _url;

        private bool _wasUpdated;

        /// <summary>
        /// Cache for NormalizedNames; cleared whenever DisplayName or FileSystemObject is set.
        /// </summary>
        private NormalizedModName[] _normalizedNames;

        /// <summary>
        /// Guards CommandTokens together with IsBusy so the flag matches the set after each
        /// AddToken or RemoveToken.
        /// </summary>
        private readonly object _busyLock = new object();

        /// <summary>
        /// Serializes AddLabel and RemoveLabel, including the LabelsChanged notification each of
        /// them raises.
        /// </summary>
        private readonly object _labelsLock = new object();

        private bool _containsExtensions32;
        private bool _containsExtensions64;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// New instances start as auto-updatable and removable, with empty dependency, token,
        /// label, file and library collections.
        /// </summary>
        protected ExtensionInfo()
        {
            CanBeAutoupdated = true;
            CanBeRemoved = true;
            _dependencyDefinitions = new HashSet<DependecyInfo>();
            CommandTokens = new HashSet<CommandToken>();
            _transientLabels = new UniqueObservableCollection<ExtensionLabel>();
            _dependencySet = new DependencySet(this);
            Files = new ConcurrentSet<PboMetaData>();
            ExtensionLibraries = new ConcurrentSet<ExtensionLibrary>();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Setting the hash, even to the same value, drops the cached ShortHash.
        /// </summary>
        public byte[] Hash
        {
            get
            {
                return _hash;
            }
            set
            {
                SetValue(ref _hash, value, "Hash");
                _shortHash = null;
            }
        }

        /// <summary>
        /// Lazily derived from the last four bytes of Hash: the array is reversed and its first
        /// four bytes read by BitConverter, so on a little-endian machine a hash ending 12 34 56 78
        /// gives 0x12345678. A null hash gives 0, and a hash shorter than four bytes makes
        /// BitConverter throw.
        /// </summary>
        public uint ShortHash
        {
            get
            {
                return _shortHash ?? (_shortHash = _hash == null
                                                       ? 0
                                                       : BitConverter.ToUInt32(Enumerable.Reverse(_hash).ToArray(), 0))
                    .Value;
            }
        }

        public DateTime? HashFresh
        {
            get
            {
                return _hashFresh;
            }
            set
            {
                SetValue(ref _hashFresh, value, "HashFresh");
            }
        }

        public virtual IAddonIdentifier Identifier { get; set; }

        public bool IsAutomaticUpdateEnabled
        {
            get
            {
                return _isAutomaticUpdateEnabled;
            }
            set
            {
                SetValue(ref _isAutomaticUpdateEnabled, value, "IsAutomaticUpdateEnabled");
            }
        }

        public virtual IModIntegrityCheckerResult ModCheckResult
        {
            get
            {
                return _modCheckResult;
            }
            set
            {
                SetValue(ref _modCheckResult, value, "ModCheckResult");
            }
        }

        public IEnumerable<DependecyInfo> DependencyDefinitions
        {
            get
            {
                return _dependencyDefinitions;
            }
        }

        /// <summary>
        /// Counts the ids last passed to SetDependencies; zero before the first call.
        /// </summary>
        public int DependencyCount
        {
            get
            {
                if (_dependencies == null)
                {
                    return 0;
                }
                return _dependencies.Count;
            }
        }

        /// <summary>
        /// Registers a running command against this extension and marks it busy; adding a token
        /// already in the set leaves the set as it was.
        /// </summary>
        public void AddToken(CommandToken t)
        {
            lock (_busyLock)
            {
                CommandTokens.Add(t);
                BusyLogger.DebugFormat("{0}, tokens:{1}", Identifier, string.Join(";", CommandTokens.Select(xx => xx.Id)));
                IsBusy = true;
            }
        }

        private static readonly ILog BusyLogger = LogManager.GetLogger("Busy");

        /// <summary>
        /// IsBusy stays true while any other token remains, so add A, add B, remove A leaves it
        /// busy until B is removed too.
        /// </summary>
        public void RemoveToken(CommandToken t)
        {
            lock (_busyLock)
            {
                CommandTokens.Remove(t);
                BusyLogger.DebugFormat("{0}, tokens:{1}", Identifier, string.Join(";", CommandTokens.Select(xx => xx.Id)));
                IsBusy = CommandTokens.Count > 0;
            }
        }

        /// <summary>
        /// LabelsChanged fires after every call, whether or not the add altered the collection, and
        /// its handlers run while _labelsLock is held.
        /// </summary>
        public void AddLabel(ExtensionLabel label)
        {
            lock (_labelsLock)
            {
                TransientLabels.Add(label);
                OnLabelsChanged();
            }
        }

        public void RemoveLabel(ExtensionLabel label)
        {
            lock (_labelsLock)
            {
                TransientLabels.Remove(label);
                OnLabelsChanged();
            }
        }

        public ICollection<ExtensionLibrary> ExtensionLibraries { get; private set; }

        /// <summary>
        /// Overwrites this instance's state with that of arg2 through the public setters, then
        /// replaces definitions, tokens, labels and files with arg2's contents. Identifier,
        /// IsExpanded, Tag, IsFresh, the dependency ids and the extension libraries are left as
        /// they were.
        /// </summary>
        public void CopyFrom(ExtensionInfo arg2)
        {
            // Without this check the Clear calls below would empty the very collections about to
            // be read.
            if (ReferenceEquals(this, arg2))
            {
                return;
            }
            DisplayName = arg2.DisplayName;
            Url = arg2.Url;
            // IsBusy is copied as a plain flag, apart from the token set that is replaced further
            // down.
            IsBusy = arg2.IsBusy;
            CanBeAutoupdated = arg2.CanBeAutoupdated;
            CanBeRemoved = arg2.CanBeRemoved;
            CanBeRepaired = arg2.CanBeRepaired;
            PreviewImage = arg2.PreviewImage;
            IsAutomaticUpdateEnabled = arg2.IsAutomaticUpdateEnabled;
            IsUpdateAvailable = arg2.IsUpdateAvailable;
            WasUpdated = arg2.WasUpdated;
            IsReady = arg2.IsReady;
            LastUpdateDate = arg2.LastUpdateDate;
            FileSystemObject = arg2.FileSystemObject;
            FileSystemSpaceRequired = arg2.FileSystemSpaceRequired;
            IsFileSystemObjectRequired = arg2.IsFileSystemObjectRequired;
            StorageInfo = arg2.StorageInfo;
            Author = arg2.Author;
            IsInstalled = arg2.IsInstalled;
            IsQueuedForProcessing = arg2.IsQueuedForProcessing;
            ExtensionSignatureStatus = arg2.ExtensionSignatureStatus;
            ModCheckResult = arg2.ModCheckResult;

            _dependencyDefinitions.Clear();
            foreach (var d in arg2.DependencyDefinitions)
            {
                _dependencyDefinitions.Add(d);
            }

            // A new set is built rather than cleared and refilled, so this instance and arg2 don't
            // share one token set afterwards.
            CommandTokens = new HashSet<CommandToken>(arg2.CommandTokens);
            _transientLabels.Clear();
            foreach (var label in arg2._transientLabels)
            {
                _transientLabels.Add(label);
            }
            Files.Clear();
            foreach (var pboMetaData in arg2.Files)
            {
                Files.Add(pboMetaData);
            }
            HashFresh = arg2.HashFresh;
            // Hash is set after HashFresh and clears the cached ShortHash, so it is recomputed
            // from the copied bytes.
            Hash = arg2.Hash;
            ModMetadataName = arg2.ModMetadataName;
        }

        protected virtual void OnLabelsChanged()
        {
            var handler = LabelsChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Replaces the dependency ids and rebuilds DependencyDefinitions as one
        /// SteamDependencyInfo per id, returning true. It returns false and does nothing when the
        /// ids equal the current set in any order, such as {1,2} then [2,1]. The first call always
        /// applies, even with an empty collection, since no set exists yet.
        /// </summary>
        public bool SetDependencies([NotNull] ICollection<ulong> childrenIds)
        {
            if (childrenIds == null)
            {
                throw new ArgumentNullException("childrenIds");
            }

            if (_dependencies != null && _dependencies.SetEquals(childrenIds))
            {
                return false;
            }

            _dependencies = new HashSet<ulong>(childrenIds);
            // Any definitions copied in earlier by CopyFrom are discarded here.
            _dependencyDefinitions = new HashSet<DependecyInfo>(_dependencies.Select(d => new SteamDependencyInfo(d)));
            // Neither property has a setter that goes through SetValue, so their change is
            // announced by name here.
            NotifyPropertyChanged("DependencyDefinitions");
            NotifyPropertyChanged("DependencyCount");
            DependenciesHasChanged.Raise(this, EventArgs.Empty);
            return true;
        }

        /// <summary>
        /// Two extensions are equal when their Identifiers are equal, which also holds when both
        /// are null because the static object.Equals is used.
        /// </summary>
        public bool Equals(ExtensionInfo other)
        {
            return Equals(other.Identifier, Identifier);
        }

        /// <summary>
        /// Identifier must be set before the instance is hashed, for example as a key in a
        /// HashSet&lt;ExtensionInfo&gt;.
        /// </summary>
        public override int GetHashCode()
        {
            return Identifier.GetHashCode();
        }

        #endregion

        public virtual string DisplayName
        {
            get
            {
                return _displayName;
            }
            set
            {
                SetValue(ref _displayName, value, "DisplayName");
                // NormalizedNames includes DisplayName, so its cache is dropped.
                ResetNormalizedNames();
            }
        }

        /// <summary>
        /// One of the four members in this class marked DataMember, with FileSystemSpaceRequired,
        /// IsQueuedForProcessing and IsInstalled.
        /// </summary>
        [DataMember]
        public virtual bool IsUpdateAvailable
        {
            get
            {
                return _isUpdateAvailable;
            }
            set
            {
                SetValue(ref _isUpdateAvailable, value, "IsUpdateAvailable");
            }
        }

        public Lazy<ImageSource> PreviewImage
        {
            get
            {
                return _previewImage;
            }
            set
            {
                SetValue(ref _previewImage, value, "PreviewImage");
            }
        }

        [DataMember]
        public virtual ulong FileSystemSpaceRequired
        {
            get
            {
                return _fileSystemSpaceRequired;
            }
            set
            {
                SetValue(ref _fileSystemSpaceRequired, value, "FileSystemSpaceRequired");
            }
        }

        /// <summary>
        /// Only SetFileSystemObject and CopyFrom can assign this; each assignment drops the
        /// normalized-name cache because LocalName is derived from it.
        /// </summary>
        public virtual FileSystemInfo FileSystemObject
        {
            get
            {
                return _fileSystemObject;
            }
            private set
            {
                SetValue(ref _fileSystemObject, value, "FileSystemObject");
                ResetNormalizedNames();
            }
        }

        /// <summary>
        /// Always wraps the path as a DirectoryInfo; a null path clears the object.
        /// </summary>
        public virtual void SetFileSystemObject(string path)
        {
            FileSystemObject = path != null ? new DirectoryInfo(path) : null;
        }

        public virtual bool IsFileSystemObjectRequired
        {
            get
            {
                return _isFileSystemObjectRequired;
            }
            set
            {
                SetValue(ref _isFileSystemObjectRequired, value, "IsFileSystemObjectRequired");
            }
        }

        public bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }
            set
            {
                SetValue(ref _isExpanded, value, "IsExpanded");
            }
        }

        public string Author
        {
            get
            {
                return _author;
            }
            set
            {
                SetValue(ref _author, value, "Author");
            }
        }

        public DateTime? LastUpdateDate
        {
            get
            {
                return _lastUpdateDate;
            }
            set
            {
                SetValue(ref _lastUpdateDate, value, "LastUpdateDate");
            }
        }

        public bool CanBeAutoupdated
        {
            get
            {
                return _canBeAutoupdated;
            }
            set
            {
                SetValue(ref _canBeAutoupdated, value, "CanBeAutoupdated");
            }
        }

        public bool CanBeRemoved
        {
            get
            {
                return _canBeRemoved;
            }
            set
            {
                SetValue(ref _canBeRemoved, value, "CanBeRemoved");
            }
        }

        public bool CanBeRepaired
        {
            get
            {
                return _canBeRepaired;
            }
            set
            {
                SetValue(ref _canBeRepaired, value, "CanBeRepaired");
            }
        }

        public string Url
        {
            get
            {
                return _url;
            }
            set
            {
                SetValue(ref _url, value, "Url");
            }
        }

        public virtual object StorageInfo
        {
            get
            {
                return _storageInfo;
            }
            set
            {
                SetValue(ref _storageInfo, value, "StorageInfo");
            }
        }

        /// <summary>
        /// Empty string when no file system object is set, otherwise the object's Name.
        /// </summary>
        public virtual string LocalName
        {
            get
            {
                if (FileSystemObject == null)
                {
                    return string.Empty;
                }
                return FileSystemObject.Name;
            }
        }

        protected virtual void ResetNormalizedNames()
        {
            _normalizedNames = null;
        }

        /// <summary>
        /// Built once on first read from DisplayName, LocalName and ModMetadataName, skipping blank
        /// ones and collapsing entries the HashSet treats as equal, so the array holds zero to
        /// three names.
        /// </summary>
        public virtual NormalizedModName[] NormalizedNames
        {
            get
            {
                if (_normalizedNames == null)
                {
                    var normalizer = new ModNameNormalizer();
                    var names = new HashSet<NormalizedModName>();

                    if (!string.IsNullOrWhiteSpace(DisplayName))
                    {
                        names.Add(normalizer.Normalize(DisplayName));
                    }

                    if (!string.IsNullOrWhiteSpace(LocalName))
                    {
                        names.Add(normalizer.Normalize(LocalName));
                    }

                    if (!string.IsNullOrWhiteSpace(ModMetadataName))
                    {
                        names.Add(normalizer.Normalize(ModMetadataName));
                    }

                    _normalizedNames = names.ToArray();
                }

                return _normalizedNames;
            }
        }

        public virtual int Tag
        {
            get
            {
                return _tag;
            }
            set
            {
                SetValue(ref _tag, value, "Tag");
            }
        }

        [DataMember]
        public virtual bool IsQueuedForProcessing
        {
            get
            {
                return _isQueuedForProcessing;
            }
            set
            {
                SetValue(ref _isQueuedForProcessing, value, "IsQueuedForProcessing");
            }
        }

        [DataMember]
        public virtual bool IsInstalled
        {
            get
            {
                return _isInstalled;
            }
            set
            {
                SetValue(ref _isInstalled, value, "IsInstalled");
            }
        }

        public virtual bool WasUpdated
        {
            get
            {
                return _wasUpdated;
            }
            set
            {
                SetValue(ref _wasUpdated, value, "WasUpdated");
            }
        }

        public virtual ExtensionSignatureStatus ExtensionSignatureStatus
        {
            get
            {
                return _extensionSignatureStatus;
            }
            set
            {
                SetValue(ref _extensionSignatureStatus, value, "ExtensionSignatureStatus");
            }
        }

        public ConcurrentSet<PboMetaData> Files { get; private set; }

        public bool IsFresh { get; set; }

        /// <summary>
        /// Only AddToken, RemoveToken and CopyFrom change this.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }
            private set
            {
                SetValue(ref _isBusy, value, "IsBusy");
            }
        }

        /// <summary>
        /// Stored flag here; AddonInfo overrides the getter to check its LocalCopy instead, so
        /// setting it there leaves the value read unchanged.
        /// </summary>
        public virtual bool IsReady
        {
            get
            {
                return _isReady;
            }
            set
            {
                SetValue(ref _isReady, value, "IsReady");
            }
        }

        public ISet<CommandToken> CommandTokens { get; private set; }

        public ICollection<ExtensionLabel> TransientLabels
        {
            get
            {
                return _transientLabels;
            }
        }

        public string ModMetadataName
        {
            get
            {
                return _modMetadataName;
            }

            set
            {
                SetValue(ref _modMetadataName, value, "ModMetadataName");
            }
        }

        public void AddExtensionLibrary(ExtensionLibrary library)
        {
        }

        public void RemoveExtensionLibrary(ExtensionLibrary library)
        {
        }

        /// <summary>
        /// Replaces the library collection with the given ones, then sets ContainsExtensions32 and
        /// ContainsExtensions64 to true only when the list is non-empty and every library has that
        /// architecture.
        /// </summary>
        public void SetExtensionLibraries(IEnumerable<ExtensionLibrary> libraries)
        {
            ExtensionLibraries.Clear();
            foreach (var library in libraries)
            {
                ExtensionLibraries.Add(library);
            }


            // Seeding with Any() makes an empty list yield false; with library A (32 and 64) and B
            // (64 only), have32 ends false and have64 true.
            var have32 = ExtensionLibraries.Any();
            var have64 = ExtensionLibraries.Any();
            var hasError = false;
            foreach (var library in ExtensionLibraries)
            {
                have32 &= library.Has32Bit;
                have64 &= library.Has64Bit;
                hasError |= library.IsCorrupted;
            }

            ContainsExtensions32 = have32;
            ContainsExtensions64 = have64;
        }

        public bool ContainsExtensions32
        {
            get
            {
                return _containsExtensions32;
            }
            set
            {
                SetValue(ref _containsExtensions32, value, "ContainsExtensions32");
            }
        }

        public bool ContainsExtensions64
        {
            get
            {
                return _containsExtensions64;
            }
            set
            {
                SetValue(ref _containsExtensions64, value, "ContainsExtensions64");
            }
        }
    }
}
