/*
 * Gives typed, named access to message box templates held in the running application's resource
 * dictionary. Each property looks up its key through GetResource on every read and casts the
 * result. Nothing is cached, so a template replaced in the resources is seen on the next read.
 * Keys are plain strings that must match the resource keys exactly, so a property can be renamed
 * freely but its string cannot be changed unless the resources change too.
 */
using System.Windows;
using SharedResources;

namespace Launcher {
  // ReSharper disable InconsistentNaming
  // ReSharper disable UnusedMember.Global

  public static class MessageBoxTemplates {
    
    #region Properties

    /// <summary>
    /// The lookup searches the application dictionary and its merged dictionaries. A missing key
    /// yields null, so this returns null rather than throwing, while a resource of some other type
    /// makes the cast throw InvalidCastException.
    /// </summary>
    public static MessageBoxTemplate CorruptedConfiguration {
      get { return (MessageBoxTemplate)GetResource( "CorruptedConfiguration" ); }
    }

    /// <summary>
    /// The safe mode templates share a prefix only by name; each is its own resource key and may be
    /// missing or present independently of the others.
    /// </summary>
    public static MessageBoxTemplate SafeMode_EnterMessage {
      get { return (MessageBoxTemplate)GetResource( "SafeMode_EnterMessage" ); }
    }

    public static MessageBoxTemplate SafeMode_ResetAllSettings {
      get { return (MessageBoxTemplate)GetResource( "SafeMode_ResetAllSettings" ); }
    }

    public static MessageBoxTemplate SafeModeHelloMessage_ResetAllSettingsDone {
      get { return (MessageBoxTemplate)GetResource( "SafeModeHelloMessage_ResetAllSettingsDone" ); }
    }

    public static MessageBoxTemplate SafeModeHelloMessage_DisableHwAcceleration {
      get { return (MessageBoxTemplate)GetResource( "SafeModeHelloMessage_DisableHwAcceleration" ); }
    }

    public static MessageBoxTemplate SafeModeHelloMessage_DisableHwAccelerationSaved {
      get { return (MessageBoxTemplate)GetResource( "SafeModeHelloMessage_DisableHwAccelerationSaved" ); }
    }

    /// <summary>
    /// The corrupted, reason, not-installed and multiple variants are distinct keys, so each one
    /// needs its own entry in the resources; nothing in this class picks among them.
    /// </summary>
    public static MessageBoxTemplate ExtensionManager_CanMarkCorruptedExtensionForLoad {
      get { return (MessageBoxTemplate)GetResource( "ExtensionManager_CanMarkCorruptedExtensionForLoad" ); }
    }

    public static MessageBoxTemplate ExtensionManager_CanMarkCorruptedExtensionForLoad_Reason {
      get { return (MessageBoxTemplate)GetResource( "ExtensionManager_CanMarkCorruptedExtensionForLoad_Reason" ); }
    }

    public static MessageBoxTemplate ExtensionManager_CanMarkNotInstalledExtensionForLoad {
      get { return (MessageBoxTemplate)GetResource( "ExtensionManager_CanMarkNotInstalledExtensionForLoad" ); }
    }

    public static MessageBoxTemplate ExtensionManager_CanMarkMultipleCorruptedExtensionForLoad {
      get { return (MessageBoxTemplate)GetResource( "ExtensionManager_CanMarkMultipleCorruptedExtensionForLoad" ); }
    }

    /// <summary>
    /// String keys compare exactly, so a resource whose key differs only in letter case is a
    /// different entry, and this property would return null.
    /// </summary>
    public static MessageBoxTemplate BEError {
      get { return (MessageBoxTemplate)GetResource( "BEError" ); }
    }

    public static MessageBoxTemplate AppStartCancelled {
      get { return (MessageBoxTemplate)GetResource( "AppStartCancelled" ); }
    }

    public static MessageBoxTemplate ArmaStartCancelled {
      get { return (MessageBoxTemplate)GetResource( "ArmaStartCancelled" ); }
    }

    public static MessageBoxTemplate AppStartFailed {
      get { return (MessageBoxTemplate)GetResource( "AppStartFailed" ); }
    }

    /// <summary>
    /// The two declined variants, with and without a hint, are separate keys; reading one never
    /// falls back to the other.
    /// </summary>
    public static MessageBoxTemplate BattlEyeEULADeclined {
      get { return (MessageBoxTemplate)GetResource( "BattlEyeEULADeclined" ); }
    }

    public static MessageBoxTemplate BattlEyeEULADeclinedNoHint {
      get { return (MessageBoxTemplate)GetResource( "BattlEyeEULADeclinedNoHint" ); }
    }

    public static MessageBoxTemplate ArmaExeNotFound {
      get { return (MessageBoxTemplate)GetResource( "ArmaExeNotFound" ); }
    }

    public static MessageBoxTemplate DeleteAddonFromDrive {
      get { return (MessageBoxTemplate)GetResource( "DeleteAddonFromDrive" ); }
    }

    public static MessageBoxTemplate DirectoryDoesNotContainMod {
      get { return (MessageBoxTemplate)GetResource( "DirectoryDoesNotContainMod" ); }
    }

    public static MessageBoxTemplate DirectoryDoesNotContainModPlusReason {
      get { return (MessageBoxTemplate)GetResource( "DirectoryDoesNotContainModPlusReason" ); }
    }

    /// <summary>
    /// The loading failure templates are plain lookups like the rest; matching one to a particular
    /// kind of load error happens outside this class.
    /// </summary>
    public static MessageBoxTemplate LoadingFailed_FileNotFound {
      get { return (MessageBoxTemplate)GetResource( "LoadingFailed_FileNotFound" ); }
    }

    public static MessageBoxTemplate LoadingFailed_FileNotFoundAssemblyMissing {
      get { return (MessageBoxTemplate)GetResource( "LoadingFailed_FileNotFoundAssemblyMissing" ); }
    }

    public static MessageBoxTemplate LoadingFailed_FileNotFoundAssemblyMissingUnmanaged {
      get { return (MessageBoxTemplate)GetResource( "LoadingFailed_FileNotFoundAssemblyMissingUnmanaged" ); }
    }

    public static MessageBoxTemplate LoadingFailed_FileLoadException {
      get { return (MessageBoxTemplate)GetResource( "LoadingFailed_FileLoadException" ); }
    }

    public static MessageBoxTemplate LoadingFailed_GeneralError {
      get { return (MessageBoxTemplate)GetResource( "LoadingFailed_GeneralError" ); }
    }

    /// <summary>
    /// Every read here needs Application.Current, so reading any template before an Application
    /// object exists throws NullReferenceException. That includes these two, even though their
    /// names mention early failures.
    /// </summary>
    public static MessageBoxTemplate ConfigurationCorruptedEarly {
      get { return (MessageBoxTemplate)GetResource( "ConfigurationCorruptedEarly" ); }
    }

    public static MessageBoxTemplate AppConfigCorruptedEarly {
      get { return (MessageBoxTemplate)GetResource( "AppConfigCorruptedEarly" ); }
    }

    /// <summary>
    /// The three export templates are looked up one by one; a missing desktop or failure entry
    /// returns null while the others still resolve.
    /// </summary>
    public static MessageBoxTemplate ExportLogs {
      get { return (MessageBoxTemplate)GetResource( "ExportLogs" ); }
    }

    public static MessageBoxTemplate ExportLogsToDesktop {
      get { return (MessageBoxTemplate)GetResource( "ExportLogsToDesktop" ); }
    }

    public static MessageBoxTemplate ExportLogsFailed {
      get { return (MessageBoxTemplate)GetResource( "ExportLogsFailed" ); }
    }

    public static MessageBoxTemplate SteamFailedToConvertLegacyItems_ResubscribeNeeded {
      get { return (MessageBoxTemplate)GetResource( "SteamFailedToConvertLegacyItems_ResubscribeNeeded" ); }
    }

    
    /// <summary>
    /// Names mix underscores and plain words, but each key is the property name letter for letter.
    /// Keep that match when adding entries so a key can be found from its property.
    /// </summary>
    public static MessageBoxTemplate Launcher_VersionInfoCopiedToClipboard {
      get { return (MessageBoxTemplate)GetResource( "Launcher_VersionInfoCopiedToClipboard" ); }
    }

    public static MessageBoxTemplate ArmaUnusualProcessExit {
      get { return (MessageBoxTemplate)GetResource( "ArmaUnusualProcessExit" ); }
    }

    public static MessageBoxTemplate BattlEyeLogsNotFound {
      get { return (MessageBoxTemplate)GetResource( "BattlEyeLogsNotFound" ); }
    }

    public static MessageBoxTemplate AddLocalMods_Exception {
      get { return (MessageBoxTemplate)GetResource( "AddLocalMods_Exception" ); }
    }

    public static MessageBoxTemplate UnableToDisplayCommonDialog {
      get { return (MessageBoxTemplate)GetResource( "UnableToDisplayCommonDialog" ); }
    }

    /// <summary>
    /// Each property returns the same object that is stored in the resources, so changes a caller
    /// makes to the template's state could be seen by later reads of the same key.
    /// </summary>
    public static MessageBoxTemplate RunEditorMission {
      get { return (MessageBoxTemplate)GetResource( "RunEditorMission" ); }
    }

    public static MessageBoxTemplate UnsubscribeAllMods {
      get { return (MessageBoxTemplate)GetResource( "UnsubscribeAllMods" ); }
    }

    public static MessageBoxTemplate Arma3FolderIsNotKnown {
      get { return (MessageBoxTemplate)GetResource( "Arma3FolderIsNotKnown" ); }
    }

    public static MessageBoxTemplate RemoveWatchedFolder {
      get { return (MessageBoxTemplate)GetResource( "RemoveWatchedFolder" ); }
    }

    /// <summary>
    /// The two registry run-error templates are separate keys with no shared fallback.
    /// </summary>
    public static MessageBoxTemplate RunErrorRegistryCorrupted {
      get { return (MessageBoxTemplate)GetResource( "RunErrorRegistryCorrupted" ); }
    }

    public static MessageBoxTemplate RunErrorRegistryKeyNotFound {
      get { return (MessageBoxTemplate)GetResource( "RunErrorRegistryKeyNotFound" ); }
    }

    public static MessageBoxTemplate RestartNow {
      get { return (MessageBoxTemplate)GetResource( "RestartNow" ); }
    }

    public static MessageBoxTemplate OfflineModeUnsubscribe {
      get { return (MessageBoxTemplate)GetResource( "OfflineModeUnsubscribe" ); }
    }

    

    /// <summary>
    /// Unsubscribe and UnsubscribeHasKnownDependencies are independent lookups; which one is shown
    /// is decided outside this class.
    /// </summary>
    public static MessageBoxTemplate Unsubscribe {
      get { return (MessageBoxTemplate)GetResource( "Unsubscribe" ); }
    }

    public static MessageBoxTemplate UnsubscribeHasKnownDependencies {
      get { return (MessageBoxTemplate)GetResource( "UnsubscribeHasKnownDependencies" ); }
    }

    /// <summary>
    /// The entries prefixed DirectoryTransfer follow the same pattern. Only some carry the Helper
    /// part in their key, and each key must be written exactly as here.
    /// </summary>
    public static MessageBoxTemplate DirectoryTransferHelperNotEnoughSpaceCheckResult {
      get { return (MessageBoxTemplate)GetResource( "DirectoryTransferHelperNotEnoughSpaceCheckResult" ); }
    }

    public static MessageBoxTemplate DirectoryTransferHelperUnaccessibleCheckResult {
      get { return (MessageBoxTemplate)GetResource( "DirectoryTransferHelperUnaccessibleCheckResult" ); }
    }

    public static MessageBoxTemplate DirectoryTransferHelperCannotMoveToSubfolder {
      get { return (MessageBoxTemplate)GetResource( "DirectoryTransferHelperCannotMoveToSubfolder" ); }
    }

    public static MessageBoxTemplate DirectoryTransferHelperMoveQuestion {
      get { return (MessageBoxTemplate)GetResource( "DirectoryTransferHelperMoveQuestion" ); }
    }

    public static MessageBoxTemplate DirectoryTransferHelperRestartQuestion {
      get { return (MessageBoxTemplate)GetResource( "DirectoryTransferHelperRestartQuestion" ); }
    }

    public static MessageBoxTemplate DirectoryTransferSaveError {
      get { return (MessageBoxTemplate)GetResource( "DirectoryTransferSaveError" ); }
    }

    public static MessageBoxTemplate DirectoryTransferCannotMoveMods {
      get { return (MessageBoxTemplate)GetResource( "DirectoryTransferCannotMoveMods" ); }
    }

    /// <summary>
    /// Key strings keep their abbreviations exactly as written, and the resources must use those
    /// same literals.
    /// </summary>
    public static MessageBoxTemplate SBFilePatchingMismatch_PatchingRequired {
      get { return (MessageBoxTemplate)GetResource( "SBFilePatchingMismatch_PatchingRequired" ); }
    }

    public static MessageBoxTemplate SBFilePatchingMismatch_PatchingNotAllowed {
      get { return (MessageBoxTemplate)GetResource( "SBFilePatchingMismatch_PatchingNotAllowed" ); }
    }

    public static MessageBoxTemplate SBRestartGame {
      get { return (MessageBoxTemplate)GetResource( "SBRestartGame" ); }
    }

    public static MessageBoxTemplate SBBattlEyeRequired {
      get { return (MessageBoxTemplate)GetResource( "SBBattlEyeRequired" ); }
    }

    public static MessageBoxTemplate CannotOpenSteamCacheFolder {
      get { return (MessageBoxTemplate)GetResource( "CannotOpenSteamCacheFolder" ); }
    }

    /// <summary>
    /// The key is spelled exactly as shown; an entry under any other spelling is not found, and the
    /// property returns null.
    /// </summary>
    public static MessageBoxTemplate OpenSteamCacheFolderOath {
      get { return (MessageBoxTemplate)GetResource( "OpenSteamCacheFolderOath" ); }
    }

    public static MessageBoxTemplate CloseGame {
      get { return (MessageBoxTemplate)GetResource( "CloseGame" ); }
    }

    /// <summary>
    /// The preset, mod export and mod list import templates are grouped only by name prefix; each
    /// reads its own key.
    /// </summary>
    public static MessageBoxTemplate PresetImport_PresetExists {
      get { return (MessageBoxTemplate)GetResource( "PresetImport_PresetExists" ); }
    }

    public static MessageBoxTemplate PresetImport_SteamOffline {
      get { return (MessageBoxTemplate)GetResource( "PresetImport_SteamOffline" ); }
    }

    public static MessageBoxTemplate PresetImport_ModsNotFound {
      get { return (MessageBoxTemplate)GetResource( "PresetImport_ModsNotFound" ); }
    }

    public static MessageBoxTemplate PresetDelete_DoYouWantTo {
      get { return (MessageBoxTemplate)GetResource( "PresetDelete_DoYouWantTo" ); }
    }

    public static MessageBoxTemplate ModExport_ExportType {
      get { return (MessageBoxTemplate)GetResource( "ModExport_ExportType" ); }
    }

    public static MessageBoxTemplate PresetExport_NonWorkshopModPresent {
      get { return (MessageBoxTemplate)GetResource( "PresetExport_NonWorkshopModPresent" ); }
    }

    public static MessageBoxTemplate SteamExtensionStorage_UnableToRepair {
      get { return (MessageBoxTemplate)GetResource( "SteamExtensionStorage_UnableToRepair" ); }
    }

    public static MessageBoxTemplate ModListImport_SubscribeMissingMods {
      get { return (MessageBoxTemplate)GetResource( "ModListImport_SubscribeMissingMods" ); }
    }

    public static MessageBoxTemplate ModListImport_NothingNewToSubscribe {
      get { return (MessageBoxTemplate)GetResource( "ModListImport_NothingNewToSubscribe" ); }
    }

    /// <summary>
    /// This is the last pattern-following pair; a new template needs both a property here and a
    /// resource with the identical key.
    /// </summary>
    public static MessageBoxTemplate LogsArchiveCreated {
      get { return (MessageBoxTemplate)GetResource( "LogsArchiveCreated" ); }
    }

    public static MessageBoxTemplate LogsCreationFailure {
      get { return (MessageBoxTemplate)GetResource( "LogsCreationFailure" ); }
    }

    #endregion // Properties

    /// <summary>
    /// This reads only the application-level dictionary, not the resources of any window or
    /// element, so templates defined lower in the visual tree are not found. It returns object so
    /// each property applies its own cast, and a null result passes through the cast as null.
    /// </summary>
    private static object GetResource( string resourceKey ) {
      return Application.Current.Resources[resourceKey];
    }
  }

  // ReSharper restore UnusedMember.Global
  // ReSharper restore InconsistentNaming
}
