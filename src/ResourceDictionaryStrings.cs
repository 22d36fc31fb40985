/*
 * Supplies the launcher's user-visible texts by looking each one up by key in the WPF
 * application's resource dictionary at the moment it is read. Every property passes a key equal to
 * its own name to GetStringResource. That method indexes Application.Current.Resources, casts the
 * hit to string and hands key and value to the Translate hook, and the property then casts the
 * result back to string. Nothing is cached, so each read sees the dictionary's current contents,
 * and a key absent from the dictionary comes back as null rather than as an error. All members are
 * virtual, so a subclass can replace a single text, the whole lookup, or only the Translate step
 * that follows it.
 */
namespace Launcher
{
    using System.Windows;

    /// <summary>
    /// Holds no fields, and every getter is computed on demand, so an instance can be created
    /// before any resources exist. Reading a property, however, requires Application.Current to be
    /// set, because the lookup dereferences it directly. A subclass can override any single getter
    /// to return a fixed text and leave all the others on the resource lookup.
    /// </summary>
    public class ResourceDictionaryStrings : IStrings
    {
        /// <summary>
        /// Worked trace for one getter: reading this property calls
        /// GetStringResource("PresetName_UnsavedPreset"), which fetches
        /// Application.Current.Resources["PresetName_UnsavedPreset"], casts it to string, passes it
        /// through Translate (identity by default) and returns it as object; the outer cast turns
        /// it back into string. If the key is absent the chain yields null, and if the stored value
        /// is not a string the inner cast throws InvalidCastException.
        /// </summary>
        public virtual string PresetName_UnsavedPreset => (string)GetStringResource("PresetName_UnsavedPreset");
        /// <summary>
        /// The five error-message keys that follow are plain texts; no preset name is checked here,
        /// and each getter fetches only its own key, so a missing entry nulls just that one
        /// message.
        /// </summary>
        public virtual string PresetNameErrorHandling_ErrorMessage_EmptyPresetNameIsNotAllowed => (string)GetStringResource("PresetNameErrorHandling_ErrorMessage_EmptyPresetNameIsNotAllowed");
        public virtual string PresetNameErrorHandling_ErrorMessage_PresetNameIsLongerThanLimit => (string)GetStringResource("PresetNameErrorHandling_ErrorMessage_PresetNameIsLongerThanLimit");
        public virtual string PresetNameErrorHandling_ErrorMessage_PresetNameMayConsistsOnlyOfLettersAndDigits => (string)GetStringResource("PresetNameErrorHandling_ErrorMessage_PresetNameMayConsistsOnlyOfLettersAndDigits");
        public virtual string PresetNameErrorHandling_ErrorMessage_PresetWithSameNameExists => (string)GetStringResource("PresetNameErrorHandling_ErrorMessage_PresetWithSameNameExists");
        public virtual string PresetNameErrorHandling_ErrorMessage_AnotherPresetAlreadyExistsWhenRename => (string)GetStringResource("PresetNameErrorHandling_ErrorMessage_AnotherPresetAlreadyExistsWhenRename");
        /// <summary>
        /// Caption and body of each question are stored under two distinct keys and read
        /// independently; removing or renaming one entry in the resources leaves the other half
        /// unaffected.
        /// </summary>
        public virtual string PresetsViewModel_Question_AllowOverride_Caption => (string)GetStringResource("PresetsViewModel_Question_AllowOverride_Caption");
        public virtual string PresetsViewModel_Question_AllowOverride_Body => (string)GetStringResource("PresetsViewModel_Question_AllowOverride_Body");
        public virtual string PresetsViewModel_Question_DeletePreset_Caption => (string)GetStringResource("PresetsViewModel_Question_DeletePreset_Caption");
        public virtual string PresetsViewModel_Question_DeletePreset_Body => (string)GetStringResource("PresetsViewModel_Question_DeletePreset_Body");
        /// <summary>
        /// With the default Translate this text is returned exactly as stored; this class never
        /// formats or substitutes anything inside a resource value.
        /// </summary>
        public virtual string Addons_Message_UnableToOpenAddonFolder => (string)GetStringResource("Addons_Message_UnableToOpenAddonFolder");
        /// <summary>
        /// Keys are matched exactly as written, including case, so these three unprefixed names
        /// must appear verbatim among the application resources for their getters to return text.
        /// </summary>
        public virtual string UpdateAvailableToolTip => (string)GetStringResource("UpdateAvailableToolTip");
        public virtual string ExtensionIsCorruptedToolTip => (string)GetStringResource("ExtensionIsCorruptedToolTip");
        public virtual string ExtensionIsBusyToolTip => (string)GetStringResource("ExtensionIsBusyToolTip");
        public virtual string LocalMods_SelectLocalModDescription => (string)GetStringResource("LocalMods_SelectLocalModDescription");
        /// <summary>
        /// Three mod-source names, one key each; picking one of them for a given mod happens
        /// wherever these getters are read, since each getter resolves only the fixed key it names.
        /// </summary>
        public virtual string ModSource_Steam => (string)GetStringResource("ModSource_Steam");
        public virtual string ModSource_Local => (string)GetStringResource("ModSource_Local");
        public virtual string ModSource_Unknown => (string)GetStringResource("ModSource_Unknown");
        /// <summary>
        /// The Addons_ keys here carry suffixes naming menu items, buttons, hints and tooltips;
        /// every getter is independent, so the order of these declarations has no effect on any
        /// lookup.
        /// </summary>
        public virtual string Addons_MenuItem_ExportList => (string)GetStringResource("Addons_MenuItem_ExportList");
        public virtual string Addons_MenuItem_ImportList => (string)GetStringResource("Addons_MenuItem_ImportList");
        public virtual string Addons_Button_ImportPreset => (string)GetStringResource("Addons_Button_ImportPreset");
        public virtual string Addons_Tooltip_ImportPreset => (string)GetStringResource("Addons_Tooltip_ImportPreset");
        public virtual string Addons_Hint_FilterBox => (string)GetStringResource("Addons_Hint_FilterBox");
        /// <summary>
        /// The Label and Button variants of CancelSearch are two separate keys and may hold
        /// different texts; the same split recurs later as Parameters_Label_CancelSearch and
        /// Parameters_Button_CancelSearch.
        /// </summary>
        public virtual string Addons_Label_CancelSearch => (string)GetStringResource("Addons_Label_CancelSearch");
        public virtual string Addons_Button_CancelSearch => (string)GetStringResource("Addons_Button_CancelSearch");
        public virtual string Addons_Label_Subscribing => (string)GetStringResource("Addons_Label_Subscribing");
        /// <summary>
        /// Workshop and local removal tooltips are different keys; a caller wanting the other
        /// wording must read the other getter, as neither falls back to its sibling.
        /// </summary>
        public virtual string Addons_Tooltip_RemoveWorkshopMod => (string)GetStringResource("Addons_Tooltip_RemoveWorkshopMod");
        public virtual string Addons_Tooltip_RemoveLocalMod => (string)GetStringResource("Addons_Tooltip_RemoveLocalMod");
        /// <summary>
        /// Another caption/body pair; a complete question needs both entries, because a missing one
        /// returns null instead of borrowing the other's text.
        /// </summary>
        public virtual string Parameters_Question_ResetToDefault_Caption => (string)GetStringResource("Parameters_Question_ResetToDefault_Caption");
        public virtual string Parameters_Question_ResetToDefault_Body => (string)GetStringResource("Parameters_Question_ResetToDefault_Body");
        /// <summary>
        /// Returns only the stored suffix text; no version string is built or modified by this
        /// getter.
        /// </summary>
        public virtual string SafeModeVersionSuffix => (string)GetStringResource("SafeModeVersionSuffix");
        /// <summary>
        /// The missing-prerequisites message is split into BeforeList, three VcRedist entries and
        /// AfterList, five keys in all; this class returns each piece on its own and never joins
        /// them, so the order of assembly is up to whoever reads them.
        /// </summary>
        public virtual string MissingPrerequirements_Caption => (string)GetStringResource("MissingPrerequirements_Caption");
        public virtual string MissingPrerequirements_Body_BeforeList => (string)GetStringResource("MissingPrerequirements_Body_BeforeList");
        public virtual string VcRedist2010X86 => (string)GetStringResource("VcRedist2010X86");
        public virtual string VcRedist2012X86 => (string)GetStringResource("VcRedist2012X86");
        public virtual string VcRedist2013X86 => (string)GetStringResource("VcRedist2013X86");
        public virtual string MissingPrerequirements_Body_AfterList => (string)GetStringResource("MissingPrerequirements_Body_AfterList");
        /// <summary>
        /// Four generic button captions. Because the getters are virtual, a subclass can pin one
        /// caption to a constant while the rest keep coming from the resources.
        /// </summary>
        public virtual string Button_Repair => (string)GetStringResource("Button_Repair");
        public virtual string Button_Update => (string)GetStringResource("Button_Update");
        public virtual string Button_Menu => (string)GetStringResource("Button_Menu");
        public virtual string Button_Help => (string)GetStringResource("Button_Help");
        /// <summary>
        /// The seven BE status texts from BEInstalling to BEFileBlockingNote each have a twin with
        /// a _LogMessage suffix below; the twins are distinct keys, so the displayed and logged
        /// wording can differ and both must be defined.
        /// </summary>
        public virtual string BEInstalling => (string)GetStringResource("BEInstalling");
        public virtual string BEInstalled => (string)GetStringResource("BEInstalled");
        public virtual string BEStarting => (string)GetStringResource("BEStarting");
        public virtual string BEUpdating => (string)GetStringResource("BEUpdating");
        public virtual string BELaunching => (string)GetStringResource("BELaunching");
        public virtual string BEFileBlocked => (string)GetStringResource("BEFileBlocked");
        public virtual string BEFileBlockingNote => (string)GetStringResource("BEFileBlockingNote");
        public virtual string BEInstalling_LogMessage => (string)GetStringResource("BEInstalling_LogMessage");
        public virtual string BEInstalled_LogMessage => (string)GetStringResource("BEInstalled_LogMessage");
        public virtual string BEStarting_LogMessage => (string)GetStringResource("BEStarting_LogMessage");
        public virtual string BEUpdating_LogMessage => (string)GetStringResource("BEUpdating_LogMessage");
        public virtual string BELaunching_LogMessage => (string)GetStringResource("BELaunching_LogMessage");
        public virtual string BEFileBlocked_LogMessage => (string)GetStringResource("BEFileBlocked_LogMessage");
        public virtual string BEFileBlockingNote_LogMessage => (string)GetStringResource("BEFileBlockingNote_LogMessage");
        /// <summary>
        /// BEUnknownStatus exists only in its _LogMessage form; no getter in this class reads a
        /// BEUnknownStatus key without that suffix.
        /// </summary>
        public virtual string BEUnknownStatus_LogMessage => (string)GetStringResource("BEUnknownStatus_LogMessage");
        /// <summary>
        /// Eight failure texts run from BEInstallFailed to BEBattlEyeIsElevatedAndUnavailable; like
        /// every getter they pass through Translate, which by default hands back the dictionary
        /// value untouched.
        /// </summary>
        public virtual string BEInstallFailed => (string)GetStringResource("BEInstallFailed");
        public virtual string BEStartupFailed => (string)GetStringResource("BEStartupFailed");
        public virtual string BESCommFailed => (string)GetStringResource("BESCommFailed");
        public virtual string BESUpdateFailed => (string)GetStringResource("BESUpdateFailed");
        public virtual string BELaunchFailed => (string)GetStringResource("BELaunchFailed");
        public virtual string BEExeNotFound => (string)GetStringResource("BEExeNotFound");
        public virtual string BEInitializationFailed => (string)GetStringResource("BEInitializationFailed");
        public virtual string BEBattlEyeIsElevatedAndUnavailable => (string)GetStringResource("BEBattlEyeIsElevatedAndUnavailable");
        /// <summary>
        /// The trailing 2 makes this a key of its own, looked up independently of the one above;
        /// both entries must be defined for both getters to return text.
        /// </summary>
        public virtual string BEBattlEyeIsElevatedAndUnavailable2 => (string)GetStringResource("BEBattlEyeIsElevatedAndUnavailable2");
        /// <summary>
        /// The PB-prefixed texts through PBSteamInitInProgress are independent lookups; none
        /// depends on another having been read first, and repeated reads return whatever the
        /// dictionary holds at that moment.
        /// </summary>
        public virtual string PBUpdatingName => (string)GetStringResource("PBUpdatingName");
        public virtual string PBUpdating => (string)GetStringResource("PBUpdating");
        public virtual string PBWorking => (string)GetStringResource("PBWorking");
        public virtual string PBWaitingForSteamToDownloadMods => (string)GetStringResource("PBWaitingForSteamToDownloadMods");
        /// <summary>
        /// The _Listed variant is a separate key, not a modifier applied to the text above; reading
        /// one never touches the other.
        /// </summary>
        public virtual string PBWaitingForSteamToDownloadMods_Listed => (string)GetStringResource("PBWaitingForSteamToDownloadMods_Listed");
        public virtual string PBModsCorrupted => (string)GetStringResource("PBModsCorrupted");
        public virtual string PBModsAreUpToDate => (string)GetStringResource("PBModsAreUpToDate");
        public virtual string PBWaitingForRestartAndInstall => (string)GetStringResource("PBWaitingForRestartAndInstall");
        public virtual string PBCheckingForUpdates => (string)GetStringResource("PBCheckingForUpdates");
        public virtual string PBSyncing => (string)GetStringResource("PBSyncing");
        public virtual string PBLoadingData => (string)GetStringResource("PBLoadingData");
        public virtual string PBReadyToPlaySteamIsOnline => (string)GetStringResource("PBReadyToPlaySteamIsOnline");
        public virtual string PBSteamClientIsOffline => (string)GetStringResource("PBSteamClientIsOffline");
        public virtual string PBSteamClientIsNotRunning => (string)GetStringResource("PBSteamClientIsNotRunning");
        public virtual string PBSteamClientInitFailed => (string)GetStringResource("PBSteamClientInitFailed");
        public virtual string PBSteamInitInProgress => (string)GetStringResource("PBSteamInitInProgress");
        /// <summary>
        /// Two disk-space texts under different keys; no size is computed or inserted here.
        /// </summary>
        public virtual string NotEnoughSpaceForModInstall => (string)GetStringResource("NotEnoughSpaceForModInstall");
        public virtual string NotEnoughSpaceOnDrive => (string)GetStringResource("NotEnoughSpaceOnDrive");
        /// <summary>
        /// Four NotReadyReason titles, one per suffix; mapping a reason to one of these titles is
        /// not done in this class.
        /// </summary>
        public virtual string NotReadyReason_NotReady_Title => (string)GetStringResource("NotReadyReason_NotReady_Title");
        public virtual string NotReadyReason_Corrupted_Title => (string)GetStringResource("NotReadyReason_Corrupted_Title");
        public virtual string NotReadyReason_BeingProcessed_Title => (string)GetStringResource("NotReadyReason_BeingProcessed_Title");
        public virtual string NotReadyReason_NotInstalled_Title => (string)GetStringResource("NotReadyReason_NotInstalled_Title");
        /// <summary>
        /// Eleven ModStatus_Label_ keys start here and thirteen ModStatus_Tooltip_ keys follow; the
        /// two extra tooltips, WasUpdated and WasAutoincluded, have no Label_ counterpart in this
        /// class.
        /// </summary>
        public virtual string ModStatus_Label_Working => (string)GetStringResource("ModStatus_Label_Working");
        public virtual string ModStatus_Label_Downloading => (string)GetStringResource("ModStatus_Label_Downloading");
        public virtual string ModStatus_Label_Synchronizing => (string)GetStringResource("ModStatus_Label_Synchronizing");
        public virtual string ModStatus_Label_Removing => (string)GetStringResource("ModStatus_Label_Removing");
        public virtual string ModStatus_Label_UpdateQueued => (string)GetStringResource("ModStatus_Label_UpdateQueued");
        public virtual string ModStatus_Label_Corrupted => (string)GetStringResource("ModStatus_Label_Corrupted");
        public virtual string ModStatus_Label_InstallQueued => (string)GetStringResource("ModStatus_Label_InstallQueued");
        public virtual string ModStatus_Label_Listed => (string)GetStringResource("ModStatus_Label_Listed");
        public virtual string ModStatus_Label_NotReady => (string)GetStringResource("ModStatus_Label_NotReady");
        public virtual string ModStatus_Label_OK => (string)GetStringResource("ModStatus_Label_OK");
        public virtual string ModStatus_Label_DependenciesMissing => (string)GetStringResource("ModStatus_Label_DependenciesMissing");
        /// <summary>
        /// Tooltip keys repeat the Label_ suffixes above in the same order up to OK, then add two
        /// of their own before DependenciesMissing; a label and its tooltip are fetched separately
        /// and drift apart if only one entry is edited in the resources.
        /// </summary>
        public virtual string ModStatus_Tooltip_Working => (string)GetStringResource("ModStatus_Tooltip_Working");
        public virtual string ModStatus_Tooltip_Downloading => (string)GetStringResource("ModStatus_Tooltip_Downloading");
        public virtual string ModStatus_Tooltip_Synchronizing => (string)GetStringResource("ModStatus_Tooltip_Synchronizing");
        public virtual string ModStatus_Tooltip_Removing => (string)GetStringResource("ModStatus_Tooltip_Removing");
        public virtual string ModStatus_Tooltip_UpdateQueued => (string)GetStringResource("ModStatus_Tooltip_UpdateQueued");
        public virtual string ModStatus_Tooltip_Corrupted => (string)GetStringResource("ModStatus_Tooltip_Corrupted");
        public virtual string ModStatus_Tooltip_InstallQueued => (string)GetStringResource("ModStatus_Tooltip_InstallQueued");
        public virtual string ModStatus_Tooltip_Listed => (string)GetStringResource("ModStatus_Tooltip_Listed");
        public virtual string ModStatus_Tooltip_NotReady => (string)GetStringResource("ModStatus_Tooltip_NotReady");
        public virtual string ModStatus_Tooltip_OK => (string)GetStringResource("ModStatus_Tooltip_OK");
        public virtual string ModStatus_Tooltip_WasUpdated => (string)GetStringResource("ModStatus_Tooltip_WasUpdated");
        public virtual string ModStatus_Tooltip_WasAutoincluded => (string)GetStringResource("ModStatus_Tooltip_WasAutoincluded");
        public virtual string ModStatus_Tooltip_DependenciesMissing => (string)GetStringResource("ModStatus_Tooltip_DependenciesMissing");
        /// <summary>
        /// Always resolves this same key; deciding when an author counts as unknown is left to the
        /// code reading the property.
        /// </summary>
        public virtual string ExtensionDetail_Author_Unknown => (string)GetStringResource("ExtensionDetail_Author_Unknown");
        /// <summary>
        /// Two stand-alone keys that share no prefix with their neighbours; each needs its own
        /// verbatim entry in the resources.
        /// </summary>
        public virtual string ModStatus_WhyRestart => (string)GetStringResource("ModStatus_WhyRestart");
        public virtual string IsModifiedStarTooltip => (string)GetStringResource("IsModifiedStarTooltip");
        /// <summary>
        /// ModLabel_AutoIncluded differs in wording and letter case from the tooltip key
        /// ModStatus_Tooltip_WasAutoincluded; keys are compared exactly, so the two resolve to
        /// unrelated entries.
        /// </summary>
        public virtual string ModLabel_Updated => (string)GetStringResource("ModLabel_Updated");
        public virtual string ModLabel_AutoIncluded => (string)GetStringResource("ModLabel_AutoIncluded");
        /// <summary>
        /// Nine short branch names, Public through Other, each matched by a Branch_FullName_ key in
        /// the same order below; short and full names are stored separately, so both sets need an
        /// entry for every branch.
        /// </summary>
        public virtual string Branch_Public => (string)GetStringResource("Branch_Public");
        public virtual string Branch_Development => (string)GetStringResource("Branch_Development");
        public virtual string Branch_ReleaseCandidate => (string)GetStringResource("Branch_ReleaseCandidate");
        public virtual string Branch_Legacy => (string)GetStringResource("Branch_Legacy");
        public virtual string Branch_Manwar => (string)GetStringResource("Branch_Manwar");
        public virtual string Branch_Profiling => (string)GetStringResource("Branch_Profiling");
        public virtual string Branch_ApexSneakPeek => (string)GetStringResource("Branch_ApexSneakPeek");
        public virtual string Branch_Staging => (string)GetStringResource("Branch_Staging");
        public virtual string Branch_Other => (string)GetStringResource("Branch_Other");
        /// <summary>
        /// Full-name keys reuse the nine suffixes above with FullName_ inserted; whether the short
        /// or full name is shown depends only on which getter the caller reads.
        /// </summary>
        public virtual string Branch_FullName_Public => (string)GetStringResource("Branch_FullName_Public");
        public virtual string Branch_FullName_Development => (string)GetStringResource("Branch_FullName_Development");
        public virtual string Branch_FullName_ReleaseCandidate => (string)GetStringResource("Branch_FullName_ReleaseCandidate");
        public virtual string Branch_FullName_Legacy => (string)GetStringResource("Branch_FullName_Legacy");
        public virtual string Branch_FullName_Manwar => (string)GetStringResource("Branch_FullName_Manwar");
        public virtual string Branch_FullName_Profiling => (string)GetStringResource("Branch_FullName_Profiling");
        public virtual string Branch_FullName_ApexSneakPeek => (string)GetStringResource("Branch_FullName_ApexSneakPeek");
        public virtual string Branch_FullName_Staging => (string)GetStringResource("Branch_FullName_Staging");
        public virtual string Branch_FullName_Other => (string)GetStringResource("Branch_FullName_Other");
        /// <summary>
        /// Three ModSignatureStatus values start here, with Desc counterparts and two tooltip keys
        /// (FullySigned and Description) interleaved; declaration order has no effect on lookup.
        /// </summary>
        public virtual string ModSignatureStatus_Signed => (string)GetStringResource("ModSignatureStatus_Signed");
        public virtual string ModSignatureStatus_NotSigned => (string)GetStringResource("ModSignatureStatus_NotSigned");
        public virtual string ModSignatureStatus_PartiallySigned => (string)GetStringResource("ModSignatureStatus_PartiallySigned");
        public virtual string ModSignatureToolTip_FullySigned => (string)GetStringResource("ModSignatureToolTip_FullySigned");
        /// <summary>
        /// The Desc keys append Desc straight onto the status suffix with no underscore, so the
        /// resource entries must be named ModSignatureStatus_SignedDesc,
        /// ModSignatureStatus_NotSignedDesc and ModSignatureStatus_PartiallySignedDesc exactly.
        /// </summary>
        public virtual string ModSignatureStatus_SignedDesc => (string)GetStringResource("ModSignatureStatus_SignedDesc");
        public virtual string ModSignatureStatus_NotSignedDesc => (string)GetStringResource("ModSignatureStatus_NotSignedDesc");
        public virtual string ModSignatureStatus_PartiallySignedDesc => (string)GetStringResource("ModSignatureStatus_PartiallySignedDesc");
        public virtual string ModSignatureToolTip_Description => (string)GetStringResource("ModSignatureToolTip_Description");
        /// <summary>
        /// Seven corruption reasons, each a main key followed by a _Sub key; the pair is fetched as
        /// two lookups, so a reason whose _Sub entry is missing still returns its main text while
        /// the _Sub getter returns null.
        /// </summary>
        public virtual string ModCorruptionReason_UnknownPath => (string)GetStringResource("ModCorruptionReason_UnknownPath");
        public virtual string ModCorruptionReason_UnknownPath_Sub => (string)GetStringResource("ModCorruptionReason_UnknownPath_Sub");
        public virtual string ModCorruptionReason_NoModFolder => (string)GetStringResource("ModCorruptionReason_NoModFolder");
        public virtual string ModCorruptionReason_NoModFolder_Sub => (string)GetStringResource("ModCorruptionReason_NoModFolder_Sub");
        public virtual string ModCorruptionReason_NoAddonFolder => (string)GetStringResource("ModCorruptionReason_NoAddonFolder");
        public virtual string ModCorruptionReason_NoAddonFolder_Sub => (string)GetStringResource("ModCorruptionReason_NoAddonFolder_Sub");
        public virtual string ModCorruptionReason_NoPboInAddonFolder => (string)GetStringResource("ModCorruptionReason_NoPboInAddonFolder");
        public virtual string ModCorruptionReason_NoPboInAddonFolder_Sub => (string)GetStringResource("ModCorruptionReason_NoPboInAddonFolder_Sub");
        public virtual string ModCorruptionReason_UnauthorizedAccess => (string)GetStringResource("ModCorruptionReason_UnauthorizedAccess");
        public virtual string ModCorruptionReason_UnauthorizedAccess_Sub => (string)GetStringResource("ModCorruptionReason_UnauthorizedAccess_Sub");
        public virtual string ModCorruptionReason_BlockedByUser => (string)GetStringResource("ModCorruptionReason_BlockedByUser");
        public virtual string ModCorruptionReason_BlockedByUser_Sub => (string)GetStringResource("ModCorruptionReason_BlockedByUser_Sub");
        public virtual string ModCorruptionReason_ExceptionOnCheck => (string)GetStringResource("ModCorruptionReason_ExceptionOnCheck");
        public virtual string ModCorruptionReason_ExceptionOnCheck_Sub => (string)GetStringResource("ModCorruptionReason_ExceptionOnCheck_Sub");
        /// <summary>
        /// Resolved from the resources like every other text; it carries no content from anywhere
        /// but its own dictionary entry.
        /// </summary>
        public virtual string NoMessageFromBattlEye => (string)GetStringResource("NoMessageFromBattlEye");
        public virtual string SteamHintButtonText => (string)GetStringResource("SteamHintButtonText");
        /// <summary>
        /// The ModMaliciosCheck_ keys must appear in the resources with exactly this spelling;
        /// MainBody and MainBody2 are two separate entries rather than one text divided by this
        /// class.
        /// </summary>
        public virtual string ModMaliciosCheck_WindowTitle => (string)GetStringResource("ModMaliciosCheck_WindowTitle");
        public virtual string ModMaliciosCheck_MainBody => (string)GetStringResource("ModMaliciosCheck_MainBody");
        public virtual string ModMaliciosCheck_MainBody2 => (string)GetStringResource("ModMaliciosCheck_MainBody2");
        public virtual string ModMaliciosCheck_OpenWebpageLinkText => (string)GetStringResource("ModMaliciosCheck_OpenWebpageLinkText");
        public virtual string ModMaliciosCheck_OpenFolderLinkText => (string)GetStringResource("ModMaliciosCheck_OpenFolderLinkText");
        /// <summary>
        /// Each command button has a _Title and a _Description key; the unsubscribe and install
        /// buttons together account for four lookups.
        /// </summary>
        public virtual string ModMaliciosCheck_UnsubscribeMod_CommandButton_Title => (string)GetStringResource("ModMaliciosCheck_UnsubscribeMod_CommandButton_Title");
        public virtual string ModMaliciosCheck_UnsubscribeMod_CommandButton_Description => (string)GetStringResource("ModMaliciosCheck_UnsubscribeMod_CommandButton_Description");
        public virtual string ModMaliciosCheck_InstallMod_CommandButton_Title => (string)GetStringResource("ModMaliciosCheck_InstallMod_CommandButton_Title");
        public virtual string ModMaliciosCheck_InstallMod_CommandButton_Description => (string)GetStringResource("ModMaliciosCheck_InstallMod_CommandButton_Description");
        public virtual string ModMaliciosCheck_OpenInExplorerToolTip => (string)GetStringResource("ModMaliciosCheck_OpenInExplorerToolTip");
        public virtual string News_UnableToLoadPost => (string)GetStringResource("News_UnableToLoadPost");
        /// <summary>
        /// This group includes two keys whose prefix is UnusuaProcessExit_; since lookup is by
        /// exact string, those entries must be stored under that same spelling or their getters
        /// return null.
        /// </summary>
        public virtual string UnusualProcessExit_Caption => (string)GetStringResource("UnusualProcessExit_Caption");
        public virtual string UnusualProcessExit_Heading => (string)GetStringResource("UnusualProcessExit_Heading");
        public virtual string UnusualProcessExit_ShowMoreInfoOnWiki => (string)GetStringResource("UnusualProcessExit_ShowMoreInfoOnWiki");
        public virtual string UnusualProcessExit_Feedback_Tracker => (string)GetStringResource("UnusualProcessExit_Feedback_Tracker");
        public virtual string UnusualProcessExit_SelrovelInteractiveSupport => (string)GetStringResource("UnusualProcessExit_SelrovelInteractiveSupport");
        public virtual string UnusuaProcessExit_ShowDetailButtonText => (string)GetStringResource("UnusuaProcessExit_ShowDetailButtonText");
        public virtual string UnusuaProcessExit_Instruction => (string)GetStringResource("UnusuaProcessExit_Instruction");
        /// <summary>
        /// The exit-code label comes back without any number; pairing it with an actual code is
        /// left to the reader of this property.
        /// </summary>
        public virtual string UnusualProcessExit_ExitCodeLabel => (string)GetStringResource("UnusualProcessExit_ExitCodeLabel");
        /// <summary>
        /// Thirteen CrashReport_ keys cover buttons, a window title, status texts and a save
        /// dialog; all are independent lookups with no shared state.
        /// </summary>
        public virtual string CrashReport_Button_SaveReport => (string)GetStringResource("CrashReport_Button_SaveReport");
        public virtual string CrashReport_Button_TryAgain => (string)GetStringResource("CrashReport_Button_TryAgain");
        public virtual string CrashReport_WindowTitle => (string)GetStringResource("CrashReport_WindowTitle");
        public virtual string CrashReport_PreparingReport => (string)GetStringResource("CrashReport_PreparingReport");
        public virtual string CrashReport_GeneratingError => (string)GetStringResource("CrashReport_GeneratingError");
        public virtual string CrashReport_Desc => (string)GetStringResource("CrashReport_Desc");
        public virtual string CrashReport_BasicIntelLabel => (string)GetStringResource("CrashReport_BasicIntelLabel");
        public virtual string CrashReport_ShowMoreInfoOnWiki => (string)GetStringResource("CrashReport_ShowMoreInfoOnWiki");
        public virtual string CrashReport_SaveReportDialog_Title => (string)GetStringResource("CrashReport_SaveReportDialog_Title");
        /// <summary>
        /// The dialog filter is returned exactly as stored, so whatever syntax the consuming file
        /// dialog expects must already be present in the resource value.
        /// </summary>
        public virtual string CrashReport_SaveReportDialog_Filter => (string)GetStringResource("CrashReport_SaveReportDialog_Filter");
        public virtual string CrashReport_SaveReportDialog_SavedMessage => (string)GetStringResource("CrashReport_SaveReportDialog_SavedMessage");
        public virtual string CrashReport_ExportMoreInformationCheckBoxLabel => (string)GetStringResource("CrashReport_ExportMoreInformationCheckBoxLabel");
        public virtual string CrashReport_ExportMoreInformationToolTip => (string)GetStringResource("CrashReport_ExportMoreInformationToolTip");
        /// <summary>
        /// Six main-menu captions; because the lookup runs on every read, a caption read again
        /// after the resources change reflects the new value, while a string the caller already
        /// holds does not.
        /// </summary>
        public virtual string MainMenu_News => (string)GetStringResource("MainMenu_News");
        public virtual string MainMenu_Parameters => (string)GetStringResource("MainMenu_Parameters");
        public virtual string MainMenu_Dashboard => (string)GetStringResource("MainMenu_Dashboard");
        public virtual string MainMenu_Mods => (string)GetStringResource("MainMenu_Mods");
        public virtual string MainMenu_BattlEye => (string)GetStringResource("MainMenu_BattlEye");
        public virtual string MainMenu_Servers => (string)GetStringResource("MainMenu_Servers");
        /// <summary>
        /// Two directory-transfer texts; no transfer is started or tracked by reading them.
        /// </summary>
        public virtual string DirectoryTransfer_TransferingLabel => (string)GetStringResource("DirectoryTransfer_TransferingLabel");
        public virtual string DirectoryTransfer_UnexpectedFatalError => (string)GetStringResource("DirectoryTransfer_UnexpectedFatalError");
        /// <summary>
        /// Eleven OldString_ keys; the prefix is part of the key, so the resource entries must
        /// carry it as well.
        /// </summary>
        public virtual string OldString_SteamUnavailable => (string)GetStringResource("OldString_SteamUnavailable");
        public virtual string OldString_ErrorCaption => (string)GetStringResource("OldString_ErrorCaption");
        public virtual string OldString_QuestionCaption => (string)GetStringResource("OldString_QuestionCaption");
        public virtual string OldString_AddonStillDownloading => (string)GetStringResource("OldString_AddonStillDownloading");
        public virtual string OldString_UnsubscribeAddon => (string)GetStringResource("OldString_UnsubscribeAddon");
        public virtual string OldString_UnsubscribeAddonCaption => (string)GetStringResource("OldString_UnsubscribeAddonCaption");
        public virtual string OldString_OfflineModeUnsubscribe => (string)GetStringResource("OldString_OfflineModeUnsubscribe");
        public virtual string OldString_OfflineModeRepair => (string)GetStringResource("OldString_OfflineModeRepair");
        public virtual string OldString_Restart => (string)GetStringResource("OldString_Restart");
        public virtual string OldString_Arma3ExeMissing => (string)GetStringResource("OldString_Arma3ExeMissing");
        public virtual string OldString_RegistryKeyNotFound => (string)GetStringResource("OldString_RegistryKeyNotFound");
        /// <summary>
        /// Thirty-one GameType_ names, Unknown through Vanguard, each paired with a
        /// GameType_&lt;suffix&gt;_Abbr key in the same order starting at GameType_Unknown_Abbr;
        /// the suffixes are used as they stand.
        /// </summary>
        public virtual string GameType_Unknown => (string)GetStringResource("GameType_Unknown");
        public virtual string GameType_DM => (string)GetStringResource("GameType_DM");
        public virtual string GameType_CTF => (string)GetStringResource("GameType_CTF");
        public virtual string GameType_Coop => (string)GetStringResource("GameType_Coop");
        public virtual string GameType_CTI => (string)GetStringResource("GameType_CTI");
        public virtual string GameType_SC => (string)GetStringResource("GameType_SC");
        public virtual string GameType_TDM => (string)GetStringResource("GameType_TDM");
        public virtual string GameType_RPG => (string)GetStringResource("GameType_RPG");
        public virtual string GameType_Seize => (string)GetStringResource("GameType_Seize");
        public virtual string GameType_Defend => (string)GetStringResource("GameType_Defend");
        public virtual string GameType_Sandbox => (string)GetStringResource("GameType_Sandbox");
        public virtual string GameType_Zeus => (string)GetStringResource("GameType_Zeus");
        public virtual string GameType_EndGame => (string)GetStringResource("GameType_EndGame");
        public virtual string GameType_Support => (string)GetStringResource("GameType_Support");
        public virtual string GameType_ApexProtocol => (string)GetStringResource("GameType_ApexProtocol");
        public virtual string GameType_KingOfTheHill => (string)GetStringResource("GameType_KingOfTheHill");
        public virtual string GameType_LastManStanding => (string)GetStringResource("GameType_LastManStanding");
        public virtual string GameType_Survival => (string)GetStringResource("GameType_Survival");
        public virtual string GameType_ZDM => (string)GetStringResource("GameType_ZDM");
        public virtual string GameType_ZCTF => (string)GetStringResource("GameType_ZCTF");
        public virtual string GameType_ZCoop => (string)GetStringResource("GameType_ZCoop");
        public virtual string GameType_ZSC => (string)GetStringResource("GameType_ZSC");
        public virtual string GameType_ZCTI => (string)GetStringResource("GameType_ZCTI");
        public virtual string GameType_ZTDM => (string)GetStringResource("GameType_ZTDM");
        public virtual string GameType_ZRPG => (string)GetStringResource("GameType_ZRPG");
        public virtual string GameType_ZGM => (string)GetStringResource("GameType_ZGM");
        public virtual string GameType_ZvZ => (string)GetStringResource("GameType_ZvZ");
        public virtual string GameType_ZvP => (string)GetStringResource("GameType_ZvP");
        public virtual string GameType_Patrol => (string)GetStringResource("GameType_Patrol");
        public virtual string GameType_Escape => (string)GetStringResource("GameType_Escape");
        public virtual string GameType_Vanguard => (string)GetStringResource("GameType_Vanguard");
        /// <summary>
        /// Abbreviation keys follow the exact order and suffixes of the full names above with _Abbr
        /// appended; a full name and its abbreviation are unrelated entries to this class, so
        /// editing one never changes the other.
        /// </summary>
        public virtual string GameType_Unknown_Abbr => (string)GetStringResource("GameType_Unknown_Abbr");
        public virtual string GameType_DM_Abbr => (string)GetStringResource("GameType_DM_Abbr");
        public virtual string GameType_CTF_Abbr => (string)GetStringResource("GameType_CTF_Abbr");
        public virtual string GameType_Coop_Abbr => (string)GetStringResource("GameType_Coop_Abbr");
        public virtual string GameType_CTI_Abbr => (string)GetStringResource("GameType_CTI_Abbr");
        public virtual string GameType_SC_Abbr => (string)GetStringResource("GameType_SC_Abbr");
        public virtual string GameType_TDM_Abbr => (string)GetStringResource("GameType_TDM_Abbr");
        public virtual string GameType_RPG_Abbr => (string)GetStringResource("GameType_RPG_Abbr");
        public virtual string GameType_Seize_Abbr => (string)GetStringResource("GameType_Seize_Abbr");
        public virtual string GameType_Defend_Abbr => (string)GetStringResource("GameType_Defend_Abbr");
        public virtual string GameType_Sandbox_Abbr => (string)GetStringResource("GameType_Sandbox_Abbr");
        public virtual string GameType_Zeus_Abbr => (string)GetStringResource("GameType_Zeus_Abbr");
        public virtual string GameType_EndGame_Abbr => (string)GetStringResource("GameType_EndGame_Abbr");
        public virtual string GameType_Support_Abbr => (string)GetStringResource("GameType_Support_Abbr");
        public virtual string GameType_ApexProtocol_Abbr => (string)GetStringResource("GameType_ApexProtocol_Abbr");
        public virtual string GameType_KingOfTheHill_Abbr => (string)GetStringResource("GameType_KingOfTheHill_Abbr");
        public virtual string GameType_LastManStanding_Abbr => (string)GetStringResource("GameType_LastManStanding_Abbr");
        public virtual string GameType_Survival_Abbr => (string)GetStringResource("GameType_Survival_Abbr");
        public virtual string GameType_ZDM_Abbr => (string)GetStringResource("GameType_ZDM_Abbr");
        public virtual string GameType_ZCTF_Abbr => (string)GetStringResource("GameType_ZCTF_Abbr");
        public virtual string GameType_ZCoop_Abbr => (string)GetStringResource("GameType_ZCoop_Abbr");
        public virtual string GameType_ZSC_Abbr => (string)GetStringResource("GameType_ZSC_Abbr");
        public virtual string GameType_ZCTI_Abbr => (string)GetStringResource("GameType_ZCTI_Abbr");
        public virtual string GameType_ZTDM_Abbr => (string)GetStringResource("GameType_ZTDM_Abbr");
        public virtual string GameType_ZRPG_Abbr => (string)GetStringResource("GameType_ZRPG_Abbr");
        public virtual string GameType_ZGM_Abbr => (string)GetStringResource("GameType_ZGM_Abbr");
        public virtual string GameType_ZvZ_Abbr => (string)GetStringResource("GameType_ZvZ_Abbr");
        public virtual string GameType_ZvP_Abbr => (string)GetStringResource("GameType_ZvP_Abbr");
        public virtual string GameType_Patrol_Abbr => (string)GetStringResource("GameType_Patrol_Abbr");
        public virtual string GameType_Escape_Abbr => (string)GetStringResource("GameType_Escape_Abbr");
        public virtual string GameType_Vanguard_Abbr => (string)GetStringResource("GameType_Vanguard_Abbr");
        /// <summary>
        /// The SBS_ keys run from here to SBS_Hint_FilterBox; their names contain category words
        /// such as Tooltip, Label, Checkbox and Button, but the lookup treats each whole name as an
        /// opaque key.
        /// </summary>
        public virtual string SBS_Tooltip_RefreshServers => (string)GetStringResource("SBS_Tooltip_RefreshServers");
        public virtual string SBS_Tooltip_CancelRefreshServers => (string)GetStringResource("SBS_Tooltip_CancelRefreshServers");
        public virtual string SBS_Tooltip_AddToFavorites => (string)GetStringResource("SBS_Tooltip_AddToFavorites");
        public virtual string SBS_Tooltip_RemoveFromFavorites => (string)GetStringResource("SBS_Tooltip_RemoveFromFavorites");
        public virtual string SBS_Tooltip_RequiresAPassword => (string)GetStringResource("SBS_Tooltip_RequiresAPassword");
        public virtual string SBS_Tooltip_DoesNotRequireAPassword => (string)GetStringResource("SBS_Tooltip_DoesNotRequireAPassword");
        /// <summary>
        /// Battleye is spelled with a lowercase e in these keys and as BattlEye in others, for
        /// example SBS_Label_BattlEyeProtected; matching is exact, so each entry must use the
        /// spelling its own getter passes.
        /// </summary>
        public virtual string SBS_Tooltip_IsProtectedByBattleyeAntiCheat => (string)GetStringResource("SBS_Tooltip_IsProtectedByBattleyeAntiCheat");
        public virtual string SBS_Tooltip_IsNotProtectedByBattleyeAntiCheat => (string)GetStringResource("SBS_Tooltip_IsNotProtectedByBattleyeAntiCheat");
        public virtual string SBS_Tooltip_SortList => (string)GetStringResource("SBS_Tooltip_SortList");
        /// <summary>
        /// Very long keys such as this one are still ordinary strings to the indexer; their length
        /// changes nothing, but any edit to the literal has to be mirrored in the resource entry.
        /// </summary>
        public virtual string SBS_Tooltip_LaunchesAGameToCreateANewLANServerHostedOnThisComputer => (string)GetStringResource("SBS_Tooltip_LaunchesAGameToCreateANewLANServerHostedOnThisComputer");
        public virtual string SBS_Tooltip_ConnectDirectlyToAServerWithIPAddress => (string)GetStringResource("SBS_Tooltip_ConnectDirectlyToAServerWithIPAddress");
        public virtual string SBS_Tooltip_LetUsFindYouAServerYouCanJoinRightAwayAndPlayQuickly => (string)GetStringResource("SBS_Tooltip_LetUsFindYouAServerYouCanJoinRightAwayAndPlayQuickly");
        public virtual string SBS_Tooltip_RecentFilters => (string)GetStringResource("SBS_Tooltip_RecentFilters");
        public virtual string SBS_Tooltip_SimplyLaunchesTheGameWithCurrentModsAndParameters => (string)GetStringResource("SBS_Tooltip_SimplyLaunchesTheGameWithCurrentModsAndParameters");
        /// <summary>
        /// SBS_Hint_FilterBox near the end of this group is a different key, so the two filter
        /// hints can hold different texts.
        /// </summary>
        public virtual string SBS_Hint_StartTypingToAddAFilterOrUseFILTERSButton => (string)GetStringResource("SBS_Hint_StartTypingToAddAFilterOrUseFILTERSButton");
        /// <summary>
        /// Labels for server properties; each is fetched on its own and none of them includes a
        /// value from any server.
        /// </summary>
        public virtual string SBS_Label_GameVersion => (string)GetStringResource("SBS_Label_GameVersion");
        public virtual string SBS_Label_Map => (string)GetStringResource("SBS_Label_Map");
        public virtual string SBS_Label_Difficulty => (string)GetStringResource("SBS_Label_Difficulty");
        public virtual string SBS_Label_AILevel => (string)GetStringResource("SBS_Label_AILevel");
        public virtual string SBS_Label_OfficialExpansions => (string)GetStringResource("SBS_Label_OfficialExpansions");
        public virtual string SBS_Label_IPAddress => (string)GetStringResource("SBS_Label_IPAddress");
        public virtual string SBS_Label_ServerType => (string)GetStringResource("SBS_Label_ServerType");
        /// <summary>
        /// A single key for the None label; deciding when an empty value maps to it happens where
        /// the getter is read.
        /// </summary>
        public virtual string SBS_Label_None => (string)GetStringResource("SBS_Label_None");
        /// <summary>
        /// Each expansion appears twice, once with an Arma3 prefix and once without (Zeus, Karts,
        /// Helicopters, Marksmen), giving eight separate keys; neither form is derived from the
        /// other.
        /// </summary>
        public virtual string SBS_Label_Arma3Zeus => (string)GetStringResource("SBS_Label_Arma3Zeus");
        public virtual string SBS_Label_Zeus => (string)GetStringResource("SBS_Label_Zeus");
        public virtual string SBS_Label_Arma3Karts => (string)GetStringResource("SBS_Label_Arma3Karts");
        public virtual string SBS_Label_Karts => (string)GetStringResource("SBS_Label_Karts");
        public virtual string SBS_Label_Arma3Helicopters => (string)GetStringResource("SBS_Label_Arma3Helicopters");
        public virtual string SBS_Label_Helicopters => (string)GetStringResource("SBS_Label_Helicopters");
        public virtual string SBS_Label_Arma3Marksmen => (string)GetStringResource("SBS_Label_Arma3Marksmen");
        public virtual string SBS_Label_Marksmen => (string)GetStringResource("SBS_Label_Marksmen");
        /// <summary>
        /// Five column-header keys, one lookup per header, so a missing entry blanks only that
        /// header's text.
        /// </summary>
        public virtual string SBS_ColumnHeader_Name => (string)GetStringResource("SBS_ColumnHeader_Name");
        public virtual string SBS_ColumnHeader_Type => (string)GetStringResource("SBS_ColumnHeader_Type");
        public virtual string SBS_ColumnHeader_Mission => (string)GetStringResource("SBS_ColumnHeader_Mission");
        public virtual string SBS_ColumnHeader_Players => (string)GetStringResource("SBS_ColumnHeader_Players");
        public virtual string SBS_ColumnHeader_Ping => (string)GetStringResource("SBS_ColumnHeader_Ping");
        /// <summary>
        /// Missing, available and unrecognized mod labels are three distinct lookups; no mods are
        /// counted or listed here.
        /// </summary>
        public virtual string SBS_Label_MissingMods => (string)GetStringResource("SBS_Label_MissingMods");
        public virtual string SBS_Label_AvailableMods => (string)GetStringResource("SBS_Label_AvailableMods");
        public virtual string SBS_Label_UnrecognizedMods => (string)GetStringResource("SBS_Label_UnrecognizedMods");
        /// <summary>
        /// Seven button captions; reading them does not join a server or open any window.
        /// </summary>
        public virtual string SBS_Button_MoreDetails => (string)GetStringResource("SBS_Button_MoreDetails");
        public virtual string SBS_Button_Join => (string)GetStringResource("SBS_Button_Join");
        public virtual string SBS_Button_GetApex => (string)GetStringResource("SBS_Button_GetApex");
        public virtual string SBS_Button_GetDlcs => (string)GetStringResource("SBS_Button_GetDlcs");
        public virtual string SBS_Button_Locked => (string)GetStringResource("SBS_Button_Locked");
        public virtual string SBS_Button_Apply => (string)GetStringResource("SBS_Button_Apply");
        public virtual string SBS_Button_Filters => (string)GetStringResource("SBS_Button_Filters");
        /// <summary>
        /// Five tab headers, Internet, Favorites, Recent, Friends and Units; later tab keys
        /// (Required, Additional, Basic, Advanced) use the same TabHeader_ pattern with other
        /// suffixes.
        /// </summary>
        public virtual string SBS_TabHeader_Internet => (string)GetStringResource("SBS_TabHeader_Internet");
        public virtual string SBS_TabHeader_Favorites => (string)GetStringResource("SBS_TabHeader_Favorites");
        public virtual string SBS_TabHeader_Recent => (string)GetStringResource("SBS_TabHeader_Recent");
        public virtual string SBS_TabHeader_Friends => (string)GetStringResource("SBS_TabHeader_Friends");
        public virtual string SBS_TabHeader_Units => (string)GetStringResource("SBS_TabHeader_Units");

        /// <summary>
        /// Texts for empty or unavailable server lists; choosing which one applies is done wherever
        /// these getters are read.
        /// </summary>
        public virtual string SBS_Label_MarkYourFavoriteServerWithAStarToSaveItHere => (string)GetStringResource("SBS_Label_MarkYourFavoriteServerWithAStarToSaveItHere");
        public virtual string SBS_Label_ThereAreNoServersYet => (string)GetStringResource("SBS_Label_ThereAreNoServersYet");
        public virtual string SBS_Label_BrowseTheInternetToFindTheServerYouExactlyWant => (string)GetStringResource("SBS_Label_BrowseTheInternetToFindTheServerYouExactlyWant");
        public virtual string SBS_Label_HereAreTheServersYourSteamFriendsArePlayingOnAtTheMoment => (string)GetStringResource("SBS_Label_HereAreTheServersYourSteamFriendsArePlayingOnAtTheMoment");
        public virtual string SBS_Label_CannotRetrieveTheServerListCheckYourInternetConnection => (string)GetStringResource("SBS_Label_CannotRetrieveTheServerListCheckYourInternetConnection");
        public virtual string SBS_Label_NoUnitServers => (string)GetStringResource("SBS_Label_NoUnitServers");
        public virtual string SBS_Label_LookingForServers => (string)GetStringResource("SBS_Label_LookingForServers");
        public virtual string SBS_Label_SteamIsOfflineOrNotRunningListOfServersIsNotAvailable => (string)GetStringResource("SBS_Label_SteamIsOfflineOrNotRunningListOfServersIsNotAvailable");
        /// <summary>
        /// Eight filter labels; none holds a filter value, only the text stored under its key.
        /// </summary>
        public virtual string SBS_Label_GameType => (string)GetStringResource("SBS_Label_GameType");
        public virtual string SBS_Label_ServerName => (string)GetStringResource("SBS_Label_ServerName");
        public virtual string SBS_Label_ServerNameOrAddress => (string)GetStringResource("SBS_Label_ServerNameOrAddress");
        public virtual string SBS_Label_MapName => (string)GetStringResource("SBS_Label_MapName");
        public virtual string SBS_Label_MissionName => (string)GetStringResource("SBS_Label_MissionName");
        public virtual string SBS_Label_Battleye => (string)GetStringResource("SBS_Label_Battleye");
        public virtual string SBS_Label_MaxPing => (string)GetStringResource("SBS_Label_MaxPing");
        public virtual string SBS_Label_Players => (string)GetStringResource("SBS_Label_Players");
        /// <summary>
        /// Nine SBS_Checkbox_ keys from ShowOnlyServersICanJoinRightAway to HideVanillaServers;
        /// three later keys spell the segment CheckBox with a capital B, and because matching is
        /// exact that casing must be kept in the resources too.
        /// </summary>
        public virtual string SBS_Checkbox_ShowOnlyServersICanJoinRightAway => (string)GetStringResource("SBS_Checkbox_ShowOnlyServersICanJoinRightAway");
        public virtual string SBS_Checkbox_OfficialServersOnly => (string)GetStringResource("SBS_Checkbox_OfficialServersOnly");
        public virtual string SBS_Checkbox_NoPasswordRequired => (string)GetStringResource("SBS_Checkbox_NoPasswordRequired");
        public virtual string SBS_Checkbox_HideFullServers => (string)GetStringResource("SBS_Checkbox_HideFullServers");
        public virtual string SBS_Checkbox_HideEmptyServers => (string)GetStringResource("SBS_Checkbox_HideEmptyServers");
        public virtual string SBS_Checkbox_HideMonetizedServers => (string)GetStringResource("SBS_Checkbox_HideMonetizedServers");
        public virtual string SBS_Checkbox_HideLockedServers => (string)GetStringResource("SBS_Checkbox_HideLockedServers");
        public virtual string SBS_Checkbox_HideModdedServers => (string)GetStringResource("SBS_Checkbox_HideModdedServers");
        public virtual string SBS_Checkbox_HideVanillaServers => (string)GetStringResource("SBS_Checkbox_HideVanillaServers");
        /// <summary>
        /// View-option labels; like the rest they are independent lookups that reflect the
        /// dictionary at read time.
        /// </summary>
        public virtual string SBS_Label_FlightModel => (string)GetStringResource("SBS_Label_FlightModel");
        public virtual string SBS_Label_3RdPersonView => (string)GetStringResource("SBS_Label_3RdPersonView");
        public virtual string SBS_Label_WeaponCrosshair => (string)GetStringResource("SBS_Label_WeaponCrosshair");
        public virtual string SBS_Label_ServerState => (string)GetStringResource("SBS_Label_ServerState");
        public virtual string SBS_CheckBox_ServerIsDedicated => (string)GetStringResource("SBS_CheckBox_ServerIsDedicated");
        public virtual string SBS_CheckBox_HideServersUsingUnownedPremiumContent => (string)GetStringResource("SBS_CheckBox_HideServersUsingUnownedPremiumContent");
        /// <summary>
        /// Enabled and Disabled are generic items kept apart from the FlightModelStandard/Advanced
        /// pair; Any and Any_NoParent are also two keys, so the two Any texts can be worded
        /// differently.
        /// </summary>
        public virtual string SBS_ComboBoxItem_Enabled => (string)GetStringResource("SBS_ComboBoxItem_Enabled");
        public virtual string SBS_ComboBoxItem_Disabled => (string)GetStringResource("SBS_ComboBoxItem_Disabled");
        public virtual string SBS_ComboBoxItem_FlightModelStandard => (string)GetStringResource("SBS_ComboBoxItem_FlightModelStandard");
        public virtual string SBS_ComboBoxItem_FlightModelAdvanced => (string)GetStringResource("SBS_ComboBoxItem_FlightModelAdvanced");
        public virtual string SBS_ComboBoxItem_Any => (string)GetStringResource("SBS_ComboBoxItem_Any");
        public virtual string SBS_ComboBoxItem_Any_NoParent => (string)GetStringResource("SBS_ComboBoxItem_Any_NoParent");
        public virtual string SBS_Label_Servers => (string)GetStringResource("SBS_Label_Servers");
        /// <summary>
        /// Two sets of level labels follow: Novice, Normal, Expert and Custom, then Recruit,
        /// Regular, Veteran, CustomDifficulty and Elite; Custom and CustomDifficulty are distinct
        /// keys.
        /// </summary>
        public virtual string SBS_Label_Novice => (string)GetStringResource("SBS_Label_Novice");
        public virtual string SBS_Label_Normal => (string)GetStringResource("SBS_Label_Normal");
        public virtual string SBS_Label_Expert => (string)GetStringResource("SBS_Label_Expert");
        public virtual string SBS_Label_Custom => (string)GetStringResource("SBS_Label_Custom");
        public virtual string SBS_Label_Recruit => (string)GetStringResource("SBS_Label_Recruit");
        public virtual string SBS_Label_Regular => (string)GetStringResource("SBS_Label_Regular");
        public virtual string SBS_Label_Veteran => (string)GetStringResource("SBS_Label_Veteran");
        public virtual string SBS_Label_CustomDifficulty => (string)GetStringResource("SBS_Label_CustomDifficulty");
        public virtual string SBS_Label_Elite => (string)GetStringResource("SBS_Label_Elite");
        /// <summary>
        /// SBS_Label_NoMods, SBS_Label_NoModsRequired and SBS_Label_NoModsHere further down are
        /// three different keys; reading one gives no fallback to the others.
        /// </summary>
        public virtual string SBS_Label_NoMods => (string)GetStringResource("SBS_Label_NoMods");
        /// <summary>
        /// Sort menu texts: a SortBy header, ten sort-field items, then a SortOrder header with
        /// Ascending and Descending; these carry no sorting logic, only their texts.
        /// </summary>
        public virtual string SBS_MenuItemGroupHeader_SortBy => (string)GetStringResource("SBS_MenuItemGroupHeader_SortBy");
        public virtual string SBS_MenuItem_DefaultSort => (string)GetStringResource("SBS_MenuItem_DefaultSort");
        public virtual string SBS_MenuItem_Ping => (string)GetStringResource("SBS_MenuItem_Ping");
        public virtual string SBS_MenuItem_ServerName => (string)GetStringResource("SBS_MenuItem_ServerName");
        public virtual string SBS_MenuItem_ServerState => (string)GetStringResource("SBS_MenuItem_ServerState");
        public virtual string SBS_MenuItem_GameType => (string)GetStringResource("SBS_MenuItem_GameType");
        public virtual string SBS_MenuItem_MissionName => (string)GetStringResource("SBS_MenuItem_MissionName");
        public virtual string SBS_MenuItem_RelativeFullness => (string)GetStringResource("SBS_MenuItem_RelativeFullness");
        public virtual string SBS_MenuItem_MaxPlayers => (string)GetStringResource("SBS_MenuItem_MaxPlayers");
        public virtual string SBS_MenuItem_CurrentPlayers => (string)GetStringResource("SBS_MenuItem_CurrentPlayers");
        public virtual string SBS_MenuItem_FreeSlots => (string)GetStringResource("SBS_MenuItem_FreeSlots");
        public virtual string SBS_MenuItemGroupHeader_SortOrder => (string)GetStringResource("SBS_MenuItemGroupHeader_SortOrder");
        public virtual string SBS_MenuItem_Ascending => (string)GetStringResource("SBS_MenuItem_Ascending");
        public virtual string SBS_MenuItem_Descending => (string)GetStringResource("SBS_MenuItem_Descending");
        /// <summary>
        /// Unknown and Undefined are separate entries and can be worded differently.
        /// </summary>
        public virtual string SBS_Label_Unknown => (string)GetStringResource("SBS_Label_Unknown");
        public virtual string SBS_Label_Undefined => (string)GetStringResource("SBS_Label_Undefined");
        /// <summary>
        /// Nine server-state labels, SelectingMission through MissionAborted; matching a state to
        /// its label is not done in this class.
        /// </summary>
        public virtual string SBS_Label_SelectingMission => (string)GetStringResource("SBS_Label_SelectingMission");
        public virtual string SBS_Label_EditingMission => (string)GetStringResource("SBS_Label_EditingMission");
        public virtual string SBS_Label_AssigningRoles => (string)GetStringResource("SBS_Label_AssigningRoles");
        public virtual string SBS_Label_SendingMission => (string)GetStringResource("SBS_Label_SendingMission");
        public virtual string SBS_Label_LoadingGame => (string)GetStringResource("SBS_Label_LoadingGame");
        public virtual string SBS_Label_Briefing => (string)GetStringResource("SBS_Label_Briefing");
        public virtual string SBS_Label_Playing => (string)GetStringResource("SBS_Label_Playing");
        public virtual string SBS_Label_Debriefing => (string)GetStringResource("SBS_Label_Debriefing");
        public virtual string SBS_Label_MissionAborted => (string)GetStringResource("SBS_Label_MissionAborted");
        /// <summary>
        /// Texts for the direct-connect window: title, port label and password hint;
        /// SBS_Label_Password below is a separate key from SBS_Label_PasswordIfRequired.
        /// </summary>
        public virtual string SBS_WindowTitle_ConnectToTheServer => (string)GetStringResource("SBS_WindowTitle_ConnectToTheServer");
        public virtual string SBS_Label_Port => (string)GetStringResource("SBS_Label_Port");
        public virtual string SBS_Label_PasswordIfRequired => (string)GetStringResource("SBS_Label_PasswordIfRequired");
        /// <summary>
        /// Title and body for the password prompt, followed by the Password label and the Connect
        /// button; four independent lookups.
        /// </summary>
        public virtual string SBS_WindowTitle_PasswordRequired => (string)GetStringResource("SBS_WindowTitle_PasswordRequired");
        public virtual string SBS_Label_ThisServerRequiresAPasswordToJoin => (string)GetStringResource("SBS_Label_ThisServerRequiresAPasswordToJoin");
        public virtual string SBS_Label_Password => (string)GetStringResource("SBS_Label_Password");
        public virtual string SBS_Button_Connect => (string)GetStringResource("SBS_Button_Connect");
        /// <summary>
        /// Title, two body lines and two buttons for the BattlEye prompt make five keys; reading
        /// them does not enable anything.
        /// </summary>
        public virtual string SBS_WindowTitle_BattleyeAntiCheatRequired => (string)GetStringResource("SBS_WindowTitle_BattleyeAntiCheatRequired");
        public virtual string SBS_Label_TheServerYouWantToJoinRequiresBattleyeToBeEnabled => (string)GetStringResource("SBS_Label_TheServerYouWantToJoinRequiresBattleyeToBeEnabled");
        public virtual string SBS_Label_DoYouWantToEnableItAutomatically => (string)GetStringResource("SBS_Label_DoYouWantToEnableItAutomatically");
        public virtual string SBS_Button_EnableBattleyeAndJoin => (string)GetStringResource("SBS_Button_EnableBattleyeAndJoin");
        public virtual string SBS_Button_CancelJoining => (string)GetStringResource("SBS_Button_CancelJoining");
        /// <summary>
        /// SBS_Label_TheServerYouWantToJoinRequiresFilePatchingToBeDisabled and its ToBeEnabled
        /// counterpart further down are separate entries whose keys differ only in the last word.
        /// </summary>
        public virtual string SBS_WindowTitle_FilePatchingRequired => (string)GetStringResource("SBS_WindowTitle_FilePatchingRequired");
        public virtual string SBS_Label_TheServerYouWantToJoinRequiresFilePatchingToBeDisabled => (string)GetStringResource("SBS_Label_TheServerYouWantToJoinRequiresFilePatchingToBeDisabled");
        public virtual string SBS_Label_AllowFilePatchingAndJoin => (string)GetStringResource("SBS_Label_AllowFilePatchingAndJoin");
        public virtual string SBS_Tooltip_ArmaDLCIsMissingYouCanStillJoinTheServerButYouMightExperienceLimitedAccessToSomeAssetsEGVehiclesOrWeapons => (string)GetStringResource("SBS_Tooltip_ArmaDLCIsMissingYouCanStillJoinTheServerButYouMightExperienceLimitedAccessToSomeAssetsEGVehiclesOrWeapons");
        /// <summary>
        /// Window title and intro label for the server's mod list; the list itself is not built
        /// here.
        /// </summary>
        public virtual string SBS_WindowTitle_Mods => (string)GetStringResource("SBS_WindowTitle_Mods");
        public virtual string SBS_Label_ThisServerUsesTheFollowingMods => (string)GetStringResource("SBS_Label_ThisServerUsesTheFollowingMods");
        /// <summary>
        /// SetupModsAndJoin, JoinOnly and Locked have matching _Description keys further down; the
        /// other command-button texts in this run stand alone.
        /// </summary>
        public virtual string SBS_CommandButton_SetupSteamWorkshopMods => (string)GetStringResource("SBS_CommandButton_SetupSteamWorkshopMods");
        public virtual string SBS_CommandButton_SetupModsAndJoin => (string)GetStringResource("SBS_CommandButton_SetupModsAndJoin");
        public virtual string SBS_CommandButton_JoinOnly => (string)GetStringResource("SBS_CommandButton_JoinOnly");
        public virtual string SBS_CommandButton_Locked => (string)GetStringResource("SBS_CommandButton_Locked");
        public virtual string SBS_CommandButton_ModsAlreadyInYourListWillBeLoadedMissingModsWillBeSubscribedFirst => (string)GetStringResource("SBS_CommandButton_ModsAlreadyInYourListWillBeLoadedMissingModsWillBeSubscribedFirst");
        public virtual string SBS_CommandButton_OnlySubscribeMissingSteamWorkshopMods => (string)GetStringResource("SBS_CommandButton_OnlySubscribeMissingSteamWorkshopMods");
        public virtual string SBS_CommandButton_ModsWillNotBeLoadedAfterSubscription => (string)GetStringResource("SBS_CommandButton_ModsWillNotBeLoadedAfterSubscription");
        public virtual string SBS_CommandButton_ChangeModsInYourLibrary => (string)GetStringResource("SBS_CommandButton_ChangeModsInYourLibrary");
        public virtual string SBS_CommandButton_SwitchToTheLibraryToManuallyLoadOrUnloadModsWeCantProperlyIdentifyHere => (string)GetStringResource("SBS_CommandButton_SwitchToTheLibraryToManuallyLoadOrUnloadModsWeCantProperlyIdentifyHere");
        /// <summary>
        /// SBS_Label_ThisServerDoesntRequireAnyMods here and
        /// SBS_Label_TheServerDoesntRequireAnyMods further down differ by one word and are separate
        /// entries.
        /// </summary>
        public virtual string SBS_Label_ThisServerDoesntRequireAnyMods => (string)GetStringResource("SBS_Label_ThisServerDoesntRequireAnyMods");
        public virtual string SBS_Label_ServerRequiresTheExactVersionOfMods => (string)GetStringResource("SBS_Label_ServerRequiresTheExactVersionOfMods");
        public virtual string SBS_Label_ServerMayAllowAdditionalMods => (string)GetStringResource("SBS_Label_ServerMayAllowAdditionalMods");
        public virtual string SBS_Label_WeWereUnableToSetupSomeModsManualChangeMightBeRequired => (string)GetStringResource("SBS_Label_WeWereUnableToSetupSomeModsManualChangeMightBeRequired");
        /// <summary>
        /// Title, explanation and two buttons for the restart prompt; no game process is touched by
        /// reading them.
        /// </summary>
        public virtual string SBS_WindowTitle_RestartGame => (string)GetStringResource("SBS_WindowTitle_RestartGame");
        public virtual string SBS_Label_TheAlreadyRunningGameNeedsToBeRestartedInOrderToLoadRequiredModsOnlyAndUnloadTheRest => (string)GetStringResource("SBS_Label_TheAlreadyRunningGameNeedsToBeRestartedInOrderToLoadRequiredModsOnlyAndUnloadTheRest");
        public virtual string SBS_Button_RestartGameAndJoin => (string)GetStringResource("SBS_Button_RestartGameAndJoin");
        public virtual string SBS_Button_Cancel => (string)GetStringResource("SBS_Button_Cancel");
        /// <summary>
        /// Three server-attribute labels, each its own entry.
        /// </summary>
        public virtual string SBS_Label_Dedicated => (string)GetStringResource("SBS_Label_Dedicated");
        public virtual string SBS_Label_Monetized => (string)GetStringResource("SBS_Label_Monetized");
        public virtual string SBS_Label_Official => (string)GetStringResource("SBS_Label_Official");
        public virtual string SBS_Label_TheServerYouWantToJoinRequiresFilePatchingToBeEnabled => (string)GetStringResource("SBS_Label_TheServerYouWantToJoinRequiresFilePatchingToBeEnabled");
        /// <summary>
        /// Five mod-state labels; no comparison is made here, only the text for each state is
        /// fetched.
        /// </summary>
        public virtual string SBS_Label_Subscribed => (string)GetStringResource("SBS_Label_Subscribed");
        public virtual string SBS_Label_DataDoesNotMatch => (string)GetStringResource("SBS_Label_DataDoesNotMatch");
        public virtual string SBS_Label_Unsubscribed => (string)GetStringResource("SBS_Label_Unsubscribed");
        public virtual string SBS_Label_Unidentified => (string)GetStringResource("SBS_Label_Unidentified");
        public virtual string SBS_Label_Calculating => (string)GetStringResource("SBS_Label_Calculating");
        /// <summary>
        /// Required and Additional tab headers, followed by labels describing those lists; each key
        /// is looked up separately.
        /// </summary>
        public virtual string SBS_TabHeader_Required => (string)GetStringResource("SBS_TabHeader_Required");
        public virtual string SBS_TabHeader_Additional => (string)GetStringResource("SBS_TabHeader_Additional");
        public virtual string SBS_Label_TheServerDoesntRequireAnyMods => (string)GetStringResource("SBS_Label_TheServerDoesntRequireAnyMods");
        public virtual string SBS_Label_TheModsRequiredByTheServer => (string)GetStringResource("SBS_Label_TheModsRequiredByTheServer");
        public virtual string SBS_Label_TheModsYouHaveCurrentlyLoaded => (string)GetStringResource("SBS_Label_TheModsYouHaveCurrentlyLoaded");
        public virtual string SBS_Label_ThisServerDoesntAllowAdditionalMods => (string)GetStringResource("SBS_Label_ThisServerDoesntAllowAdditionalMods");
        public virtual string SBS_Label_ThisServerAllowsAdditionalMods => (string)GetStringResource("SBS_Label_ThisServerAllowsAdditionalMods");
        /// <summary>
        /// Checkbox caption, its long explanatory label and the learn-more text are three keys; the
        /// checkbox's value is not stored or read here.
        /// </summary>
        public virtual string SBS_CheckBox_EnableAnalytics => (string)GetStringResource("SBS_CheckBox_EnableAnalytics");
        public virtual string SBS_Label_CollectingBasicAndAnonymousInformationAboutTheGameSuchAsGameSettingsEnabledModsFavoriteScenariosAndMoreHelpsUsUnderstandHowArma3IsBeingPlayed => (string)GetStringResource("SBS_Label_CollectingBasicAndAnonymousInformationAboutTheGameSuchAsGameSettingsEnabledModsFavoriteScenariosAndMoreHelpsUsUnderstandHowArma3IsBeingPlayed");
        public virtual string SBS_Label_LearnMoreAboutArma3Analytics => (string)GetStringResource("SBS_Label_LearnMoreAboutArma3Analytics");
        /// <summary>
        /// Two labels about the game version; no version is read or compared by this getter.
        /// </summary>
        public virtual string SBS_Label_MightBeChangedForTheNextGame => (string)GetStringResource("SBS_Label_MightBeChangedForTheNextGame");
        public virtual string SBS_Label_YoursGameVersion => (string)GetStringResource("SBS_Label_YoursGameVersion");
        public virtual string SBS_Label_Mods => (string)GetStringResource("SBS_Label_Mods");
        /// <summary>
        /// Two buttons, two tab headers and a sort label, each resolved from its own entry.
        /// </summary>
        public virtual string SBS_Button_DirectConnect => (string)GetStringResource("SBS_Button_DirectConnect");
        public virtual string SBS_Button_NewServer => (string)GetStringResource("SBS_Button_NewServer");
        public virtual string SBS_TabHeader_Basic => (string)GetStringResource("SBS_TabHeader_Basic");
        public virtual string SBS_TabHeader_Advanced => (string)GetStringResource("SBS_TabHeader_Advanced");
        public virtual string SBS_Label_Sort => (string)GetStringResource("SBS_Label_Sort");
        /// <summary>
        /// Signature-mismatch and recognized-signature labels; no signature is checked by this
        /// class.
        /// </summary>
        public virtual string SBS_Label_SignatureDoesNotMatch => (string)GetStringResource("SBS_Label_SignatureDoesNotMatch");
        public virtual string SBS_Label_RecognizedSignature => (string)GetStringResource("SBS_Label_RecognizedSignature");
        /// <summary>
        /// Three BlockInfo_ texts; which one applies is decided wherever they are read.
        /// </summary>
        public virtual string SBS_BlockInfo_ServerRequiresYouToUseExactlyTheSameMods => (string)GetStringResource("SBS_BlockInfo_ServerRequiresYouToUseExactlyTheSameMods");
        public virtual string SBS_BlockInfo_ServerRequiresModSignaturesToBeVerified => (string)GetStringResource("SBS_BlockInfo_ServerRequiresModSignaturesToBeVerified");
        public virtual string SBS_BlockInfo_SetupFinished => (string)GetStringResource("SBS_BlockInfo_SetupFinished");
        /// <summary>
        /// Offline notice, then two truncation labels; none of them reports how much was truncated.
        /// </summary>
        public virtual string SBS_Label_SteamClientIsNotOnline => (string)GetStringResource("SBS_Label_SteamClientIsNotOnline");
        public virtual string SBS_Label_ProtocolModsTruncated => (string)GetStringResource("SBS_Label_ProtocolModsTruncated");
        public virtual string SBS_Label_ProtocolSignaturesTruncated => (string)GetStringResource("SBS_Label_ProtocolSignaturesTruncated");
        /// <summary>
        /// Loaded and NotLoaded are two keys, not one text toggled by this class.
        /// </summary>
        public virtual string SBS_Label_Loaded => (string)GetStringResource("SBS_Label_Loaded");
        public virtual string SBS_Label_NotLoaded => (string)GetStringResource("SBS_Label_NotLoaded");
        /// <summary>
        /// Nine SBS_Tooltip_Status_ keys; choosing among them for a given comparison result happens
        /// wherever they are read.
        /// </summary>
        public virtual string SBS_Tooltip_Status_VersionMismatch => (string)GetStringResource("SBS_Tooltip_Status_VersionMismatch");
        public virtual string SBS_Tooltip_Status_FilePatchingMismatch => (string)GetStringResource("SBS_Tooltip_Status_FilePatchingMismatch");
        public virtual string SBS_Tooltip_Status_PartialDataMatch => (string)GetStringResource("SBS_Tooltip_Status_PartialDataMatch");
        public virtual string SBS_Tooltip_Status_PartialDataMismatch => (string)GetStringResource("SBS_Tooltip_Status_PartialDataMismatch");
        public virtual string SBS_Tooltip_Status_AdditionalDataForPartialData => (string)GetStringResource("SBS_Tooltip_Status_AdditionalDataForPartialData");
        public virtual string SBS_Tooltip_Status_DataMatchForSameData => (string)GetStringResource("SBS_Tooltip_Status_DataMatchForSameData");
        public virtual string SBS_Tooltip_Status_DataMismatchForSameData => (string)GetStringResource("SBS_Tooltip_Status_DataMismatchForSameData");
        public virtual string SBS_Tooltip_Status_UnknownState => (string)GetStringResource("SBS_Tooltip_Status_UnknownState");
        public virtual string SBS_Tooltip_Status_NoModsRequired => (string)GetStringResource("SBS_Tooltip_Status_NoModsRequired");
        /// <summary>
        /// Two status labels, each an independent lookup.
        /// </summary>
        public virtual string SBS_Label_HashMatch => (string)GetStringResource("SBS_Label_HashMatch");
        public virtual string SBS_Label_StatusNotAllowed => (string)GetStringResource("SBS_Label_StatusNotAllowed");
        /// <summary>
        /// Locked-server button text; distinct from SBS_Button_Locked earlier, so the two can
        /// differ.
        /// </summary>
        public virtual string SBS_Button_ServerIsLocked => (string)GetStringResource("SBS_Button_ServerIsLocked");
        /// <summary>
        /// Descriptions for the SetupModsAndJoin, JoinOnly and Locked command buttons declared
        /// earlier; each title and its description are fetched independently.
        /// </summary>
        public virtual string SBS_CommandButton_SetupModsAndJoin_Description => (string)GetStringResource("SBS_CommandButton_SetupModsAndJoin_Description");
        public virtual string SBS_CommandButton_JoinOnly_Description => (string)GetStringResource("SBS_CommandButton_JoinOnly_Description");
        public virtual string SBS_CommandButton_Locked_Description => (string)GetStringResource("SBS_CommandButton_Locked_Description");
        /// <summary>
        /// Two server tooltips, each looked up on its own.
        /// </summary>
        public virtual string SBS_Tooltip_ServerInUnit => (string)GetStringResource("SBS_Tooltip_ServerInUnit");
        public virtual string SBS_Tooltip_ServerLocked => (string)GetStringResource("SBS_Tooltip_ServerLocked");
        /// <summary>
        /// The plain DLC warning and its WithApex variant are separate keys, as are the two
        /// Apex-content labels after them.
        /// </summary>
        public virtual string SBS_Label_SomeDlcsAreMissingWarning => (string)GetStringResource("SBS_Label_SomeDlcsAreMissingWarning");
        public virtual string SBS_Label_SomeDlcsAreMissingWarningWithApex => (string)GetStringResource("SBS_Label_SomeDlcsAreMissingWarningWithApex");
        public virtual string SBS_Label_SomeApexRequired => (string)GetStringResource("SBS_Label_SomeApexRequired");
        public virtual string SBS_Label_RequiredApexContent => (string)GetStringResource("SBS_Label_RequiredApexContent");
        /// <summary>
        /// Four ModWin labels in two yes/no pairs, protected and passworded; each half of a pair is
        /// its own entry.
        /// </summary>
        public virtual string SBS_ModWin_LabelProtected => (string)GetStringResource("SBS_ModWin_LabelProtected");
        public virtual string SBS_ModWin_LabelNotProtected => (string)GetStringResource("SBS_ModWin_LabelNotProtected");
        public virtual string SBS_ModWin_LabelPassworded => (string)GetStringResource("SBS_ModWin_LabelPassworded");
        public virtual string SBS_ModWin_LabelNotPassworded => (string)GetStringResource("SBS_ModWin_LabelNotPassworded");
        /// <summary>
        /// Intro label for the download list; the list itself is not produced here.
        /// </summary>
        public virtual string SBS_ModWin_Label_TheseModsHaveToBeDownloaded => (string)GetStringResource("SBS_ModWin_Label_TheseModsHaveToBeDownloaded");
        /// <summary>
        /// Five action-queue states, Subscribed through Installed; they are texts only and hold no
        /// queue state.
        /// </summary>
        public virtual string SBS_ActionQueue_State_Subscribed => (string)GetStringResource("SBS_ActionQueue_State_Subscribed");
        public virtual string SBS_ActionQueue_State_Waiting => (string)GetStringResource("SBS_ActionQueue_State_Waiting");
        public virtual string SBS_ActionQueue_State_Downloading => (string)GetStringResource("SBS_ActionQueue_State_Downloading");
        public virtual string SBS_ActionQueue_State_Downloaded => (string)GetStringResource("SBS_ActionQueue_State_Downloaded");
        public virtual string SBS_ActionQueue_State_Installed => (string)GetStringResource("SBS_ActionQueue_State_Installed");
        /// <summary>
        /// Two labels and three button captions; ShowMore and ShowLess are two keys rather than one
        /// text toggled by this class.
        /// </summary>
        public virtual string SBS_Label_BattlEyeProtected => (string)GetStringResource("SBS_Label_BattlEyeProtected");
        public virtual string SBS_Label_PasswordRequired => (string)GetStringResource("SBS_Label_PasswordRequired");
        public virtual string SBS_Button_ShowMore => (string)GetStringResource("SBS_Button_ShowMore");
        public virtual string SBS_Button_Refresh => (string)GetStringResource("SBS_Button_Refresh");
        public virtual string SBS_Button_ShowLess => (string)GetStringResource("SBS_Button_ShowLess");
        /// <summary>
        /// Workshop tooltip; independent of every other Steam-related key here.
        /// </summary>
        public virtual string SBS_Tooltip_SteamWorkshopEnabled => (string)GetStringResource("SBS_Tooltip_SteamWorkshopEnabled");

        /// <summary>
        /// Group headers and their empty-list labels interleave: DlcsUsedByServer, RequiredMods
        /// with NoModsRequired, AdditionalMods with NoModsHere, then NotAllowedMods.
        /// </summary>
        public virtual string SBS_GroupHeader_DlcsUsedByServer => (string)GetStringResource("SBS_GroupHeader_DlcsUsedByServer");
        public virtual string SBS_GroupHeader_RequiredMods => (string)GetStringResource("SBS_GroupHeader_RequiredMods");
        public virtual string SBS_Label_NoModsRequired => (string)GetStringResource("SBS_Label_NoModsRequired");
        public virtual string SBS_GroupHeader_AdditionalMods => (string)GetStringResource("SBS_GroupHeader_AdditionalMods");
        public virtual string SBS_Label_NoModsHere => (string)GetStringResource("SBS_Label_NoModsHere");
        public virtual string SBS_GroupHeader_NotAllowedMods => (string)GetStringResource("SBS_GroupHeader_NotAllowedMods");
        /// <summary>
        /// LoadAll and IgnoreAll captions; no mods are loaded or ignored by reading them.
        /// </summary>
        public virtual string SBS_Button_LoadAll => (string)GetStringResource("SBS_Button_LoadAll");
        public virtual string SBS_Button_IgnoreAll => (string)GetStringResource("SBS_Button_IgnoreAll");
        /// <summary>
        /// Menu text for copying server info, plus two message texts; no clipboard access happens
        /// in this class, only the lookups.
        /// </summary>
        public virtual string SBS_MenuItem_CopyServerInfoToClipboard => (string)GetStringResource("SBS_MenuItem_CopyServerInfoToClipboard");
        public virtual string SBS_Message_ServerInfoCopied => (string)GetStringResource("SBS_Message_ServerInfoCopied");
        public virtual string SBS_Message_ServerInfoCopiedHeader => (string)GetStringResource("SBS_Message_ServerInfoCopiedHeader");
        public virtual string SBS_Hint_FilterBox => (string)GetStringResource("SBS_Hint_FilterBox");
        /// <summary>
        /// Two news buttons; read state is not tracked here.
        /// </summary>
        public virtual string News_Button_MarkAllAsRead => (string)GetStringResource("News_Button_MarkAllAsRead");
        public virtual string News_Button_Read => (string)GetStringResource("News_Button_Read");
        /// <summary>
        /// Fifteen Units_ keys through Units_NotConnectedLinkText; the NotConnected header,
        /// description, button and link texts are four separate entries.
        /// </summary>
        public virtual string Units_FindUnit => (string)GetStringResource("Units_FindUnit");
        public virtual string Units_SlotAvailable => (string)GetStringResource("Units_SlotAvailable");
        public virtual string Units_ShowServers => (string)GetStringResource("Units_ShowServers");
        public virtual string Units_ShowWebsite => (string)GetStringResource("Units_ShowWebsite");
        public virtual string Units_ShowUnitPage => (string)GetStringResource("Units_ShowUnitPage");
        public virtual string Units_PreselectUnitCheckTooltip => (string)GetStringResource("Units_PreselectUnitCheckTooltip");
        public virtual string Units_UnableToLoadErrorHeader => (string)GetStringResource("Units_UnableToLoadErrorHeader");
        public virtual string Units_UnableToLoadErrorSub => (string)GetStringResource("Units_UnableToLoadErrorSub");
        public virtual string Units_UseSameUnitCheckBox => (string)GetStringResource("Units_UseSameUnitCheckBox");
        public virtual string Units_PlayWithoutUnit => (string)GetStringResource("Units_PlayWithoutUnit");
        public virtual string Units_NoUnitMenuItem => (string)GetStringResource("Units_NoUnitMenuItem");
        public virtual string Units_NotConnectedHeader => (string)GetStringResource("Units_NotConnectedHeader");
        public virtual string Units_NotConnectedDescription => (string)GetStringResource("Units_NotConnectedDescription");
        public virtual string Units_NotConnectedButtonText => (string)GetStringResource("Units_NotConnectedButtonText");
        public virtual string Units_NotConnectedLinkText => (string)GetStringResource("Units_NotConnectedLinkText");
        /// <summary>
        /// Six Dashboard_ texts; the two Acquiring ones are fetched exactly like the rest, with no
        /// progress value attached.
        /// </summary>
        public virtual string Dashboard_ShowOnWebGenericTooltip => (string)GetStringResource("Dashboard_ShowOnWebGenericTooltip");
        public virtual string Dashboard_LatestReports => (string)GetStringResource("Dashboard_LatestReports");
        public virtual string Dashboard_MyUnits => (string)GetStringResource("Dashboard_MyUnits");
        public virtual string Dashboard_StayInTouch => (string)GetStringResource("Dashboard_StayInTouch");
        public virtual string Dashboard_AcquiringLatestReports => (string)GetStringResource("Dashboard_AcquiringLatestReports");
        public virtual string Dashboard_AcquiringUnitsData => (string)GetStringResource("Dashboard_AcquiringUnitsData");
        /// <summary>
        /// The mod-installed notification comes as a whole message plus BeforeName and AfterName
        /// pieces, three keys in all; this class inserts no name between the pieces, so assembling
        /// them is left to the caller.
        /// </summary>
        public virtual string Notification_Message_ModWasInstalled => (string)GetStringResource("Notification_Message_ModWasInstalled");
        public virtual string Notification_Message_ModWasInstalled_BeforeName => (string)GetStringResource("Notification_Message_ModWasInstalled_BeforeName");
        public virtual string Notification_Message_ModWasInstalled_AfterName => (string)GetStringResource("Notification_Message_ModWasInstalled_AfterName");
        public virtual string Notification_ActionLink_LoadMod => (string)GetStringResource("Notification_ActionLink_LoadMod");
        /// <summary>
        /// Four notification tooltips, each its own entry.
        /// </summary>
        public virtual string Notification_Tooltip_Previous => (string)GetStringResource("Notification_Tooltip_Previous");
        public virtual string Notification_Tooltip_Next => (string)GetStringResource("Notification_Tooltip_Next");
        public virtual string Notification_Tooltip_Close => (string)GetStringResource("Notification_Tooltip_Close");
        public virtual string Notification_Tooltip_CloseAll => (string)GetStringResource("Notification_Tooltip_CloseAll");
        /// <summary>
        /// Mod action buttons and the more-options tooltip; no folder or file is touched by reading
        /// them.
        /// </summary>
        public virtual string Mod_Button_Repair => (string)GetStringResource("Mod_Button_Repair");
        public virtual string Mod_Button_OpenFolderInWindowExplorer => (string)GetStringResource("Mod_Button_OpenFolderInWindowExplorer");
        public virtual string Mod_Button_CopyAsLocalMod => (string)GetStringResource("Mod_Button_CopyAsLocalMod");
        public virtual string Mod_Button_CopyToFolder => (string)GetStringResource("Mod_Button_CopyToFolder");
        public virtual string Mod_Tooltip_MoreOptionsButtons => (string)GetStringResource("Mod_Tooltip_MoreOptionsButtons");
        /// <summary>
        /// Generic close-game caption; the game is not affected by reading it.
        /// </summary>
        public virtual string Generic_Button_CloseGame => (string)GetStringResource("Generic_Button_CloseGame");
        /// <summary>
        /// Command-line tooltip for the parameters page, returned as stored.
        /// </summary>
        public virtual string Parameters_Tooltip_CommandLineTooltip => (string)GetStringResource("Parameters_Tooltip_CommandLineTooltip");
        /// <summary>
        /// Generic all-files filter text, returned as stored; the three parameter-specific
        /// FileFilter keys below are separate entries.
        /// </summary>
        public virtual string FileDialog_AllFilesFilter => (string)GetStringResource("FileDialog_AllFilesFilter");
        /// <summary>
        /// Favorites and all-parameters tab captions; the set of favourites is not held here.
        /// </summary>
        public virtual string Parameters_Tab_Favorites => (string)GetStringResource("Parameters_Tab_Favorites");
        public virtual string Parameters_Tab_AllParameters => (string)GetStringResource("Parameters_Tab_AllParameters");
        /// <summary>
        /// The count of active parameters is not computed or inserted; only the surrounding tooltip
        /// text is returned.
        /// </summary>
        public virtual string Parameters_Tooltip_NumberOfActiveParameters => (string)GetStringResource("Parameters_Tooltip_NumberOfActiveParameters");
        public virtual string Parameters_Tooltip_AddFavorite => (string)GetStringResource("Parameters_Tooltip_AddFavorite");
        public virtual string Parameters_Tooltip_RemoveFavorite => (string)GetStringResource("Parameters_Tooltip_RemoveFavorite");
        public virtual string Parameters_Hint_FilterBox => (string)GetStringResource("Parameters_Hint_FilterBox");
        /// <summary>
        /// RestoreDefaults and RestoreFavs are two keys; neither restores anything when read.
        /// </summary>
        public virtual string Parameters_Button_RestoreDefaults => (string)GetStringResource("Parameters_Button_RestoreDefaults");
        public virtual string Parameters_Label_NoFavoriteParameters => (string)GetStringResource("Parameters_Label_NoFavoriteParameters");
        public virtual string Parameters_Button_RestoreFavs => (string)GetStringResource("Parameters_Button_RestoreFavs");
        /// <summary>
        /// Six parameter-group display names: Basic, Advanced, Client, Host, Author and
        /// Compatibility.
        /// </summary>
        public virtual string Parameter_Group_Basic_DisplayName => (string)GetStringResource("Parameter_Group_Basic_DisplayName");
        public virtual string Parameter_Group_Advanced_DisplayName => (string)GetStringResource("Parameter_Group_Advanced_DisplayName");
        public virtual string Parameter_Group_Client_DisplayName => (string)GetStringResource("Parameter_Group_Client_DisplayName");
        public virtual string Parameter_Group_Host_DisplayName => (string)GetStringResource("Parameter_Group_Host_DisplayName");
        public virtual string Parameter_Group_Author_DisplayName => (string)GetStringResource("Parameter_Group_Author_DisplayName");
        public virtual string Parameter_Group_Compatibility_DisplayName => (string)GetStringResource("Parameter_Group_Compatibility_DisplayName");
        /// <summary>
        /// Search-cancel label and button for the parameters page, separate from the Addons_ pair
        /// of the same suffixes.
        /// </summary>
        public virtual string Parameters_Label_CancelSearch => (string)GetStringResource("Parameters_Label_CancelSearch");
        public virtual string Parameters_Button_CancelSearch => (string)GetStringResource("Parameters_Button_CancelSearch");
        /// <summary>
        /// From here most parameters have a _DisplayName and a _Description key; a few add a file
        /// filter, a note or 64-suffixed variants, each of which is its own entry.
        /// </summary>
        public virtual string Parameter_Platform_DisplayName => (string)GetStringResource("Parameter_Platform_DisplayName");
        public virtual string Parameter_Platform_Description => (string)GetStringResource("Parameter_Platform_Description");
        public virtual string Parameter_Mod_DisplayName => (string)GetStringResource("Parameter_Mod_DisplayName");
        public virtual string Parameter_Mod_Description => (string)GetStringResource("Parameter_Mod_Description");
        public virtual string Parameter_Skipintro_DisplayName => (string)GetStringResource("Parameter_Skipintro_DisplayName");
        public virtual string Parameter_Skipintro_Description => (string)GetStringResource("Parameter_Skipintro_Description");
        public virtual string Parameter_Nosplash_DisplayName => (string)GetStringResource("Parameter_Nosplash_DisplayName");
        public virtual string Parameter_Nosplash_Description => (string)GetStringResource("Parameter_Nosplash_Description");
        public virtual string Parameter_Window_DisplayName => (string)GetStringResource("Parameter_Window_DisplayName");
        public virtual string Parameter_Window_Description => (string)GetStringResource("Parameter_Window_Description");
        public virtual string Parameter_Name_DisplayName => (string)GetStringResource("Parameter_Name_DisplayName");
        public virtual string Parameter_Name_Description => (string)GetStringResource("Parameter_Name_Description");
        public virtual string Parameter_Unit_DisplayName => (string)GetStringResource("Parameter_Unit_DisplayName");
        public virtual string Parameter_Unit_Description => (string)GetStringResource("Parameter_Unit_Description");
        public virtual string Parameter_Mission_DisplayName => (string)GetStringResource("Parameter_Mission_DisplayName");
        public virtual string Parameter_Mission_Description => (string)GetStringResource("Parameter_Mission_Description");
        /// <summary>
        /// Filter text for the mission file dialog; like the other filter keys it must already hold
        /// the syntax its dialog expects.
        /// </summary>
        public virtual string Parameter_Mission_MissionFileFilter => (string)GetStringResource("Parameter_Mission_MissionFileFilter");
        public virtual string Parameter_CommandLine_DisplayName => (string)GetStringResource("Parameter_CommandLine_DisplayName");
        public virtual string Parameter_CommandLine_Description => (string)GetStringResource("Parameter_CommandLine_Description");
        /// <summary>
        /// CommandLine is the only parameter with a key ending in _Note.
        /// </summary>
        public virtual string Parameter_CommandLine_Note => (string)GetStringResource("Parameter_CommandLine_Note");
        public virtual string Parameter_Par_DisplayName => (string)GetStringResource("Parameter_Par_DisplayName");
        public virtual string Parameter_Par_Description => (string)GetStringResource("Parameter_Par_Description");
        /// <summary>
        /// Filter text for the parameter-file dialog, another verbatim lookup.
        /// </summary>
        public virtual string Parameter_Par_ParameterFileFilter => (string)GetStringResource("Parameter_Par_ParameterFileFilter");
        public virtual string Parameter_Checksignatures_DisplayName => (string)GetStringResource("Parameter_Checksignatures_DisplayName");
        public virtual string Parameter_Checksignatures_Description => (string)GetStringResource("Parameter_Checksignatures_Description");
        public virtual string Parameter_Cpucount_DisplayName => (string)GetStringResource("Parameter_Cpucount_DisplayName");
        public virtual string Parameter_Cpucount_Description => (string)GetStringResource("Parameter_Cpucount_Description");
        public virtual string Parameter_Exthreads_DisplayName => (string)GetStringResource("Parameter_Exthreads_DisplayName");
        public virtual string Parameter_Exthreads_Description => (string)GetStringResource("Parameter_Exthreads_Description");
        /// <summary>
        /// Malloc has a second display-name key with a 64 suffix but a single description; this
        /// class never chooses between the two names, it returns whichever one the caller reads.
        /// </summary>
        public virtual string Parameter_Malloc_DisplayName => (string)GetStringResource("Parameter_Malloc_DisplayName");
        public virtual string Parameter_Malloc_DisplayName64 => (string)GetStringResource("Parameter_Malloc_DisplayName64");
        public virtual string Parameter_Malloc_Description => (string)GetStringResource("Parameter_Malloc_Description");
        public virtual string Parameter_Enableht_DisplayName => (string)GetStringResource("Parameter_Enableht_DisplayName");
        public virtual string Parameter_Enableht_Description => (string)GetStringResource("Parameter_Enableht_Description");
        /// <summary>
        /// Maxmem has 64-suffixed variants of both display name and description, four keys in
        /// total.
        /// </summary>
        public virtual string Parameter_Maxmem_DisplayName => (string)GetStringResource("Parameter_Maxmem_DisplayName");
        public virtual string Parameter_Maxmem_DisplayName64 => (string)GetStringResource("Parameter_Maxmem_DisplayName64");
        public virtual string Parameter_Maxmem_Description => (string)GetStringResource("Parameter_Maxmem_Description");
        public virtual string Parameter_Maxmem_Description64 => (string)GetStringResource("Parameter_Maxmem_Description64");
        public virtual string Parameter_Maxvram_DisplayName => (string)GetStringResource("Parameter_Maxvram_DisplayName");
        public virtual string Parameter_Maxvram_Description => (string)GetStringResource("Parameter_Maxvram_Description");
        public virtual string Parameter_Filepatching_DisplayName => (string)GetStringResource("Parameter_Filepatching_DisplayName");
        public virtual string Parameter_Filepatching_Description => (string)GetStringResource("Parameter_Filepatching_Description");
        public virtual string Parameter_Nologs_DisplayName => (string)GetStringResource("Parameter_Nologs_DisplayName");
        public virtual string Parameter_Nologs_Description => (string)GetStringResource("Parameter_Nologs_Description");
        public virtual string Parameter_World_DisplayName => (string)GetStringResource("Parameter_World_DisplayName");
        public virtual string Parameter_World_Description => (string)GetStringResource("Parameter_World_Description");
        public virtual string Parameter_Profiles_DisplayName => (string)GetStringResource("Parameter_Profiles_DisplayName");
        public virtual string Parameter_Profiles_Description => (string)GetStringResource("Parameter_Profiles_Description");
        public virtual string Parameter_Connect_DisplayName => (string)GetStringResource("Parameter_Connect_DisplayName");
        public virtual string Parameter_Connect_Description => (string)GetStringResource("Parameter_Connect_Description");
        public virtual string Parameter_Port_DisplayName => (string)GetStringResource("Parameter_Port_DisplayName");
        public virtual string Parameter_Port_Description => (string)GetStringResource("Parameter_Port_Description");
        public virtual string Parameter_Password_DisplayName => (string)GetStringResource("Parameter_Password_DisplayName");
        public virtual string Parameter_Password_Description => (string)GetStringResource("Parameter_Password_Description");
        public virtual string Parameter_Host_DisplayName => (string)GetStringResource("Parameter_Host_DisplayName");
        public virtual string Parameter_Host_Description => (string)GetStringResource("Parameter_Host_Description");
        public virtual string Parameter_Server_DisplayName => (string)GetStringResource("Parameter_Server_DisplayName");
        public virtual string Parameter_Server_Description => (string)GetStringResource("Parameter_Server_Description");
        public virtual string Parameter_Servermod_DisplayName => (string)GetStringResource("Parameter_Servermod_DisplayName");
        public virtual string Parameter_Servermod_Description => (string)GetStringResource("Parameter_Servermod_Description");
        public virtual string Parameter_ServerPort_DisplayName => (string)GetStringResource("Parameter_ServerPort_DisplayName");
        public virtual string Parameter_ServerPort_Description => (string)GetStringResource("Parameter_ServerPort_Description");
        public virtual string Parameter_Pid_DisplayName => (string)GetStringResource("Parameter_Pid_DisplayName");
        public virtual string Parameter_Pid_Description => (string)GetStringResource("Parameter_Pid_Description");
        public virtual string Parameter_Ranking_DisplayName => (string)GetStringResource("Parameter_Ranking_DisplayName");
        public virtual string Parameter_Ranking_Description => (string)GetStringResource("Parameter_Ranking_Description");
        public virtual string Parameter_Netlog_DisplayName => (string)GetStringResource("Parameter_Netlog_DisplayName");
        public virtual string Parameter_Netlog_Description => (string)GetStringResource("Parameter_Netlog_Description");
        public virtual string Parameter_Cfg_DisplayName => (string)GetStringResource("Parameter_Cfg_DisplayName");
        public virtual string Parameter_Cfg_Description => (string)GetStringResource("Parameter_Cfg_Description");
        /// <summary>
        /// Filter text for the config-file dialog, the third parameter-specific filter key.
        /// </summary>
        public virtual string Parameter_Cfg_ConfigFileFilter => (string)GetStringResource("Parameter_Cfg_ConfigFileFilter");
        public virtual string Parameter_Config_DisplayName => (string)GetStringResource("Parameter_Config_DisplayName");
        public virtual string Parameter_Config_Description => (string)GetStringResource("Parameter_Config_Description");
        public virtual string Parameter_Bepath_DisplayName => (string)GetStringResource("Parameter_Bepath_DisplayName");
        public virtual string Parameter_Bepath_Description => (string)GetStringResource("Parameter_Bepath_Description");
        public virtual string Parameter_Ip_DisplayName => (string)GetStringResource("Parameter_Ip_DisplayName");
        public virtual string Parameter_Ip_Description => (string)GetStringResource("Parameter_Ip_Description");
        public virtual string Parameter_Client_DisplayName => (string)GetStringResource("Parameter_Client_DisplayName");
        public virtual string Parameter_Client_Description => (string)GetStringResource("Parameter_Client_Description");
        public virtual string Parameter_Loadmissiontomemory_DisplayName => (string)GetStringResource("Parameter_Loadmissiontomemory_DisplayName");
        public virtual string Parameter_Loadmissiontomemory_Description => (string)GetStringResource("Parameter_Loadmissiontomemory_Description");
        public virtual string Parameter_Buldozer_DisplayName => (string)GetStringResource("Parameter_Buldozer_DisplayName");
        public virtual string Parameter_Buldozer_Description => (string)GetStringResource("Parameter_Buldozer_Description");
        public virtual string Parameter_Init_DisplayName => (string)GetStringResource("Parameter_Init_DisplayName");
        public virtual string Parameter_Init_Description => (string)GetStringResource("Parameter_Init_Description");
        public virtual string Parameter_Donothing_DisplayName => (string)GetStringResource("Parameter_Donothing_DisplayName");
        public virtual string Parameter_Donothing_Description => (string)GetStringResource("Parameter_Donothing_Description");
        public virtual string Parameter_Nopause_DisplayName => (string)GetStringResource("Parameter_Nopause_DisplayName");
        public virtual string Parameter_Nopause_Description => (string)GetStringResource("Parameter_Nopause_Description");
        public virtual string Parameter_Nosound_DisplayName => (string)GetStringResource("Parameter_Nosound_DisplayName");
        public virtual string Parameter_Nosound_Description => (string)GetStringResource("Parameter_Nosound_Description");
        public virtual string Parameter_Noland_DisplayName => (string)GetStringResource("Parameter_Noland_DisplayName");
        public virtual string Parameter_Noland_Description => (string)GetStringResource("Parameter_Noland_Description");
        public virtual string Parameter_Showscripterrors_DisplayName => (string)GetStringResource("Parameter_Showscripterrors_DisplayName");
        public virtual string Parameter_Showscripterrors_Description => (string)GetStringResource("Parameter_Showscripterrors_Description");
        public virtual string Parameter_Autotest_DisplayName => (string)GetStringResource("Parameter_Autotest_DisplayName");
        public virtual string Parameter_Autotest_Description => (string)GetStringResource("Parameter_Autotest_Description");
        public virtual string Parameter_Beta_DisplayName => (string)GetStringResource("Parameter_Beta_DisplayName");
        public virtual string Parameter_Beta_Description => (string)GetStringResource("Parameter_Beta_Description");
        public virtual string Parameter_Nocb_DisplayName => (string)GetStringResource("Parameter_Nocb_DisplayName");
        public virtual string Parameter_Nocb_Description => (string)GetStringResource("Parameter_Nocb_Description");
        /// <summary>
        /// HugePages keeps the same display-name/description pairing as the parameters above.
        /// </summary>
        public virtual string Parameter_HugePages_DisplayName => (string)GetStringResource("Parameter_HugePages_DisplayName");
        public virtual string Parameter_HugePages_Description => (string)GetStringResource("Parameter_HugePages_Description");
        /// <summary>
        /// Fourteen ExtensionInfo_ texts: five bitness labels, a section label, two only-flags,
        /// five tooltip states and one label for corrupted game extensions.
        /// </summary>
        public virtual string ExtensionInfo_32bit => (string)GetStringResource("ExtensionInfo_32bit");
        public virtual string ExtensionInfo_64bit => (string)GetStringResource("ExtensionInfo_64bit");
        public virtual string ExtensionInfo_None => (string)GetStringResource("ExtensionInfo_None");
        public virtual string ExtensionInfo_Default32bit => (string)GetStringResource("ExtensionInfo_Default32bit");
        public virtual string ExtensionInfo_Default64bit => (string)GetStringResource("ExtensionInfo_Default64bit");
        public virtual string ExtensionInfo_ExtensionsLabel => (string)GetStringResource("ExtensionInfo_ExtensionsLabel");
        public virtual string ExtensionInfo_Flag64bitOnly => (string)GetStringResource("ExtensionInfo_Flag64bitOnly");
        public virtual string ExtensionInfo_Flag32bitOnly => (string)GetStringResource("ExtensionInfo_Flag32bitOnly");
        /// <summary>
        /// Tooltips split into NoExtensions and an Ok/Corrupted pair for each bitness; choosing
        /// among the five is the caller's job.
        /// </summary>
        public virtual string ExtensionInfo_ToolTip_NoExtensions => (string)GetStringResource("ExtensionInfo_ToolTip_NoExtensions");
        public virtual string ExtensionInfo_ToolTip_Contain32bitOk => (string)GetStringResource("ExtensionInfo_ToolTip_Contain32bitOk");
        public virtual string ExtensionInfo_ToolTip_Contain32bitCorrupted => (string)GetStringResource("ExtensionInfo_ToolTip_Contain32bitCorrupted");
        public virtual string ExtensionInfo_ToolTip_Contain64bitOk => (string)GetStringResource("ExtensionInfo_ToolTip_Contain64bitOk");
        public virtual string ExtensionInfo_ToolTip_Contain64bitCorrupted => (string)GetStringResource("ExtensionInfo_ToolTip_Contain64bitCorrupted");
        public virtual string ExtensionInfo_CorruptedGameExtensionsLabel => (string)GetStringResource("ExtensionInfo_CorruptedGameExtensionsLabel");

        /// <summary>
        /// Sub-note for the Platform parameter, kept apart from its description as another
        /// independent key.
        /// </summary>
        public virtual string Parameter_Platform_SubNote_When32BitOS => (string)GetStringResource("Parameter_Platform_SubNote_When32BitOS");

        /// <summary>
        /// Five bitness-mismatch instruction texts; none is combined with another here.
        /// </summary>
        public virtual string BitnessMismatch_Instruction_No64bitOs => (string)GetStringResource("BitnessMismatch_Instruction_No64bitOs");
        public virtual string BitnessMismatch_Instruction_ModsExclusivelyNotCompatible => (string)GetStringResource("BitnessMismatch_Instruction_ModsExclusivelyNotCompatible");
        public virtual string BitnessMismatch_Instruction_YouCanSwitchTo32bit => (string)GetStringResource("BitnessMismatch_Instruction_YouCanSwitchTo32bit");
        public virtual string BitnessMismatch_Instruction_YouCanSwitchTo64bit => (string)GetStringResource("BitnessMismatch_Instruction_YouCanSwitchTo64bit");
        public virtual string BitnessMismatch_Instruction_64bitGameNotAvailable => (string)GetStringResource("BitnessMismatch_Instruction_64bitGameNotAvailable");

        /// <summary>
        /// Four memory-allocator messages; they are texts only, and this class examines no
        /// allocator file.
        /// </summary>
        public virtual string MemoryAllocator_HasToBe32bit => (string)GetStringResource("MemoryAllocator_HasToBe32bit");
        public virtual string MemoryAllocator_HasToBe64bit => (string)GetStringResource("MemoryAllocator_HasToBe64bit");
        public virtual string MemoryAllocator_NotValidAllocatorDll => (string)GetStringResource("MemoryAllocator_NotValidAllocatorDll");
        public virtual string MemoryAllocator_InvalidAllocatorMessage => (string)GetStringResource("MemoryAllocator_InvalidAllocatorMessage");
        /// <summary>
        /// Two open-in-browser tooltips; no browser is launched by reading them.
        /// </summary>
        public virtual string Generic_OpenWebPageButton_Tooltip => (string)GetStringResource("Generic_OpenWebPageButton_Tooltip");
        public virtual string News_OpensPostInBrowser_Tooltip => (string)GetStringResource("News_OpensPostInBrowser_Tooltip");

        /// <summary>
        /// Post-lookup hook that every getter passes through. It receives the key together with the
        /// value found for it and by default returns the value unchanged, including null when the
        /// key was missing. An override can use the key to replace or adjust individual texts. It
        /// is called even when the resource is null, so an override must cope with that case.
        /// </summary>
        protected virtual string Translate(string resourceKey, string resource)
            => resource;

        /// <summary>
        /// Lookup used by every getter: it indexes Application.Current.Resources with the key, and
        /// that indexer also searches merged dictionaries. It casts the hit to string and forwards
        /// it with the key to Translate. The cast turns an absent key into null but throws
        /// InvalidCastException when a non-string resource is stored under the key. The return type
        /// is object, so an override that returns a non-string makes every getter's string cast
        /// throw. Each call re-reads the dictionary, with no caching.
        /// </summary>
        protected virtual object GetStringResource(string resourceKey)
            => Translate(
                resourceKey,
                (string)Application.Current.Resources[resourceKey]
            );
    }
}
