/*
 * Collects profile names from profile files on disk and raises ProfileListChanged on the UI
 * context whenever such files are created, deleted or renamed. When the Profiles setting is on,
 * names come only from CustomProfileFolder; otherwise they come from two fixed folders under the
 * user's documents folder. Initialize starts one watcher on the other-profiles folder and one on
 * the custom folder, and setting CustomProfileFolder re-creates or retargets the custom-folder
 * watcher.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Utils;
using Utils.Threading;
using Utils.Web;
using log4net;

namespace Launcher {
  // ReSharper disable once InconsistentNaming
  internal class ProfileLoader : IProfileLoader {
    #region Logger

    private static readonly ILog Logger = LogManager.GetLogger( typeof( ProfileLoader ) );

    #endregion // Logger

    #region Events

    public event EventHandler ProfileListChanged;

    #endregion // Events

    #region Properties

    public string CustomProfileFolder {
      get { return _customProfileFolder; }
      // Setting the folder immediately creates, retargets or disables the custom-folder watcher,
      // so it works before or after Initialize.
      set {
        _customProfileFolder = value;
        InitializeUserProfilesFolderWatcher();
      }
    }

    #endregion // Properties

    #region Constructor

    /// <summary>
    /// The UI context is required because change events are raised through it.
    /// </summary>
    public ProfileLoader([NotNull] IContext uiContext) {
      if( uiContext == null )
        throw new ArgumentNullException( "uiContext" );

      _uiContext = uiContext;
    }

    #endregion // Constructor

    #region Overrides

    protected virtual void OnProfileListChanged() {
      // FileSystemWatcher raises events on thread pool threads, so the handler is invoked through
      // the UI context. The handler is copied to a local so an unsubscribe between the check and
      // the call can't leave it null.
      _uiContext.Invoke( () => {
        var handler = ProfileListChanged;
        if( handler != null )
          handler( this, EventArgs.Empty );
      } );
    }

    #endregion // Overrides

    #region Public methods

    /// <summary>
    /// Returns distinct names sorted with the default string comparer. The list is empty when the
    /// custom folder is unset, blank or missing, or when no profile files exist.
    /// </summary>
    public IEnumerable<string> LoadAllProfiles() {
      var result = new List<string>();

      if( Properties.Settings.Default.Profiles ) {
        var dir = _customProfileFolder;
        if( !string.IsNullOrWhiteSpace( dir ) ) {
          // A relative folder resolves against the process's current directory.
          dir = Path.GetFullPath( dir );
          if( Directory.Exists( dir ) )
            LoadProfiles( result, dir );
        }
      } else {
        LoadProfiles( result, Environment.GetFolderPath( Environment.SpecialFolder.Personal ) + Path.DirectorySeparatorChar + "Arma 3" );

        LoadProfiles( 
          result, 
          Environment.GetFolderPath( Environment.SpecialFolder.Personal ) 
            + Path.DirectorySeparatorChar + "Arma 3 - Other Profiles" );
      }

      return result.OrderBy( t => t ).ToList();
    }

    /// <summary>
    /// Appends only names not already in the list. A missing folder just logs a warning, and any
    /// exception during the scan is logged and stops it, keeping the names found so far.
    /// </summary>
    private void LoadProfiles(IList<string> profiles, string dir) {
      if( !Directory.Exists( dir ) ) {
        Logger.WarnFormat( "Arma 3 profiles dir does not exists" );
        return;
      }

      try {
        // Subfolders at any depth are searched. The enumeration is lazy, so access errors can
        // surface inside the loop, where the catch below still handles them.
        var paths = Directory.EnumerateFiles( dir, "*.Arma3Profile", SearchOption.AllDirectories );
        foreach(var path in paths) {
          var profileName = Path.GetFileNameWithoutExtension( path );
          if(null == profileName)
            continue;
          // Keeps the part before the first dot. For example, Player.vars.Arma3Profile gives
          // "Player.vars" without its extension and then "Player".
          var ix = profileName.IndexOf( '.' );

          if( ix >= 0 )
            profileName = profileName.Substring( 0, ix );

          // Names are URL-decoded, so a file name part of Player%20One becomes "Player One".
          profileName = WebUtility.UrlDecode( profileName );
          
            // Contains uses ordinal, case-sensitive equality, so names that differ only in case
            // are both kept.
            if( null != profileName && !profiles.Contains( profileName ) )
              profiles.Add( profileName );
        }
      } catch(Exception e) {
        Logger.WarnFormat( "Profile loader can't access profile folder or its files: '{0}'", dir );
        Logger.Warn( e );
      }
    }

    /// <summary>
    /// Calling this again adds no watchers: the other-profiles watcher is built only once, and the
    /// custom-folder watcher is created or updated.
    /// </summary>
    public void Initialize() {
      InitializeOtherProfilesFolderWatcher();
      InitializeUserProfilesFolderWatcher();
    }

    #endregion // Public methods

    #region Private methods

    /// <summary>
    /// If the folder is missing at this call, no watcher is made, and only a later call can create
    /// one.
    /// </summary>
    private void InitializeOtherProfilesFolderWatcher() {
      if( null != _armaOtherProfileFolderWatcher )
        return;

      var dir = Path.Combine(
        Environment.GetFolderPath( Environment.SpecialFolder.Personal ),
        "Arma 3 - Other Profiles" );

      if(Directory.Exists( dir ))
        _armaOtherProfileFolderWatcher = new FileSystemWatcher( dir ) {
          IncludeSubdirectories = true,
          EnableRaisingEvents = true,
          Filter = "*.Arma3Profile",
          NotifyFilter = NotifyFilters.FileName
        };
      else
        return;

      _armaOtherProfileFolderWatcher.Created += ProfileFileChangedHandle;
      _armaOtherProfileFolderWatcher.Deleted += ProfileFileChangedHandle;
      _armaOtherProfileFolderWatcher.Renamed += ProfileFileChangedHandle;
    }

    /// <summary>
    /// There are three cases. With no watcher yet and an existing folder, a watcher is created.
    /// With a watcher and an existing folder, it is retargeted. With a missing folder, it is
    /// disabled. A null or blank folder counts as missing because Directory.Exists returns false
    /// for it. Events fire only if the Profiles setting was on at the last call.
    /// </summary>
    public void InitializeUserProfilesFolderWatcher() {
      if( null == _armaUserProfileFolderWatcher ) {
        if( Directory.Exists( _customProfileFolder ) ) {
          _armaUserProfileFolderWatcher = new FileSystemWatcher( _customProfileFolder ) {
            IncludeSubdirectories = true,
            EnableRaisingEvents = Properties.Settings.Default.Profiles,
            Filter = "*.Arma3Profile",
            NotifyFilter = NotifyFilters.FileName
          };

          _armaUserProfileFolderWatcher.Created += ProfileFileChangedHandle;
          _armaUserProfileFolderWatcher.Deleted += ProfileFileChangedHandle;
          _armaUserProfileFolderWatcher.Renamed += ProfileFileChangedHandle;
        }
      }
      else if( Directory.Exists( _customProfileFolder ) ) {
        _armaUserProfileFolderWatcher.Path = _customProfileFolder;
        _armaUserProfileFolderWatcher.EnableRaisingEvents = Properties.Settings.Default.Profiles;
      }
      else
        _armaUserProfileFolderWatcher.EnableRaisingEvents = false;
    }

    /// <summary>
    /// Any create, delete or rename of a profile file raises one list-changed event. Content edits
    /// are not reported because NotifyFilter is FileName only.
    /// </summary>
    private void ProfileFileChangedHandle(object sender, FileSystemEventArgs fileSystemEventArgs) {
      OnProfileListChanged();
    }

    #endregion // Private methods

    #region Private fields

    private readonly IContext _uiContext;
    private FileSystemWatcher _armaOtherProfileFolderWatcher;
    private FileSystemWatcher _armaUserProfileFolderWatcher;

    private string _customProfileFolder;
    #endregion // Private fields
  }
}
