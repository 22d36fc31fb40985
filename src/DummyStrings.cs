/*
 * Supplies every user-facing text of the launcher through the IStrings contract: each entry is a
 * get-only property whose expression-bodied getter returns one fixed literal. That literal is
 * always the prefix DUMMY_, then the property's own name, then the suffix _DUMMY. The class has no
 * fields, constructor logic or methods, so instances carry no state and properties can be read in
 * any order, from any thread, without locking. Every read of one of these getters returns the same
 * interned string object. All entries are virtual, so a derived class can replace any subset of
 * texts while the rest keep the values below.
 */
namespace Launcher
{
  /// <summary>
  /// Declares no constructor, so the compiler-supplied public parameterless one is the only way to
  /// create an instance, and creating one cannot fail. Each member that IStrings declares must
  /// exist here with the same name and a string type. Renaming or deleting one of these properties
  /// without the matching change to IStrings stops the build. Because the class is not sealed and
  /// every getter is virtual, an override can change a single text without copying the others.
  /// </summary>
  public class DummyStrings : IStrings
  {
    /// <summary>
    /// Worked example of the value rule: the name PresetName_UnsavedPreset has 24 characters, so
    /// the returned text has 6 + 24 + 6 = 36 characters. In general a value is 12 characters longer
    /// than its property name, and value.Substring(6, value.Length - 12) gives the name back. Two
    /// properties can never return equal text, because a class cannot hold two members with the
    /// same name.
    /// </summary>
    public virtual string PresetName_UnsavedPreset { get => @"DUMMY_PresetName_UnsavedPreset_DUMMY"; }

    /// <summary>
    /// Five preset-name error messages follow, one key per rejected case. None of them is empty or
    /// null, so a caller that treats an empty message as "no error" always sees a non-empty text
    /// from this class.
    /// </summary>
    public virtual string PresetNameErrorHandling_ErrorMessage_EmptyPresetNameIsNotAllowed { get => @"DUMMY_PresetNameErrorHandling_ErrorMessage_EmptyPresetNameIsNotAllowed_DUMMY"; }

    /// <summary>
    /// The returned text has no digits and no format item such as {0}. A length limit is therefore
    /// not part of it. Used as a composite format string, it comes back unchanged, and any extra
    /// arguments passed with it are ignored rather than causing an exception.
    /// </summary>
    public virtual string PresetNameErrorHandling_ErrorMessage_PresetNameIsLongerThanLimit { get => @"DUMMY_PresetNameErrorHandling_ErrorMessage_PresetNameIsLongerThanLimit_DUMMY"; }

    public virtual string PresetNameErrorHandling_ErrorMessage_PresetNameMayConsistsOnlyOfLettersAndDigits { get => @"DUMMY_PresetNameErrorHandling_ErrorMessage_PresetNameMayConsistsOnlyOfLettersAndDigits_DUMMY"; }

    public virtual string PresetNameErrorHandling_ErrorMessage_PresetWithSameNameExists { get => @"DUMMY_PresetNameErrorHandling_ErrorMessage_PresetWithSameNameExists_DUMMY"; }

    /// <summary>
    /// Distinct from PresetWithSameNameExists just above: each embeds its own name, so a comparison
    /// against either literal separates the create case from the rename case.
    /// </summary>
    public virtual string PresetNameErrorHandling_ErrorMessage_AnotherPresetAlreadyExistsWhenRename { get => @"DUMMY_PresetNameErrorHandling_ErrorMessage_AnotherPresetAlreadyExistsWhenRename_DUMMY"; }

    /// <summary>
    /// A question's caption and body are two separate properties. The caption value here is 3
    /// characters longer than the matching _Body value, because Caption has seven letters and Body
    /// four. The DeletePreset pair below and the ResetToDefault pair further down follow the same
    /// split and the same 3-character gap, for example 58 against 55 characters for DeletePreset.
    /// </summary>
    public virtual string PresetsViewModel_Question_AllowOverride_Caption { get => @"DUMMY_PresetsViewModel_Question_AllowOverride_Caption_DUMMY"; }

    public virtual string PresetsViewModel_Question_AllowOverride_Body { get => @"DUMMY_PresetsViewModel_Question_AllowOverride_Body_DUMMY"; }

    public virtual string PresetsViewModel_Question_DeletePreset_Caption { get => @"DUMMY_PresetsViewModel_Question_DeletePreset_Caption_DUMMY"; }

    public virtual string PresetsViewModel_Question_DeletePreset_Body { get => @"DUMMY_PresetsViewModel_Question_DeletePreset_Body_DUMMY"; }


    /// <summary>
    /// Opens the Addons_ entries. Several share their trailing segment with keys in other groups,
    /// yet stay separate texts. Addons_Hint_FilterBox, SBS_Hint_FilterBox and
    /// Parameters_Hint_FilterBox return 33, 30 and 37 characters, differing only through their
    /// prefixes.
    /// </summary>
    public virtual string Addons_Message_UnableToOpenAddonFolder { get => @"DUMMY_Addons_Message_UnableToOpenAddonFolder_DUMMY"; }

    /// <summary>
    /// These three tooltip keys spell ToolTip with a capital second T, unlike the many _Tooltip_
    /// members further down. A case-sensitive search for either spelling finds only one of the two
    /// sets.
    /// </summary>
    public virtual string UpdateAvailableToolTip { get => @"DUMMY_UpdateAvailableToolTip_DUMMY"; }

    public virtual string ExtensionIsCorruptedToolTip { get => @"DUMMY_ExtensionIsCorruptedToolTip_DUMMY"; }

    public virtual string ExtensionIsBusyToolTip { get => @"DUMMY_ExtensionIsBusyToolTip_DUMMY"; }

    /// <summary>
    /// The description for picking a local mod has no format item, so it names no folder or mod by
    /// itself.
    /// </summary>
    public virtual string LocalMods_SelectLocalModDescription { get => @"DUMMY_LocalMods_SelectLocalModDescription_DUMMY"; }

    /// <summary>
    /// The three ModSource_ values have 27, 27 and 29 characters. Steam and Local both have five
    /// letters, so their texts have equal length but differ in content. Unknown is the longer
    /// fallback.
    /// </summary>
    public virtual string ModSource_Steam { get => @"DUMMY_ModSource_Steam_DUMMY"; }

    public virtual string ModSource_Local { get => @"DUMMY_ModSource_Local_DUMMY"; }

    public virtual string ModSource_Unknown { get => @"DUMMY_ModSource_Unknown_DUMMY"; }

    /// <summary>
    /// The export and import menu items both return 38 characters. They differ only inside the
    /// embedded name (ExportList against ImportList), so a length check cannot tell them apart but
    /// an equality check can.
    /// </summary>
    public virtual string Addons_MenuItem_ExportList { get => @"DUMMY_Addons_MenuItem_ExportList_DUMMY"; }

    public virtual string Addons_MenuItem_ImportList { get => @"DUMMY_Addons_MenuItem_ImportList_DUMMY"; }

    /// <summary>
    /// The button text and the tooltip for importing a preset are separate keys. The tooltip value
    /// is one character longer, because Tooltip has seven letters and Button six.
    /// </summary>
    public virtual string Addons_Button_ImportPreset { get => @"DUMMY_Addons_Button_ImportPreset_DUMMY"; }

    public virtual string Addons_Tooltip_ImportPreset { get => @"DUMMY_Addons_Tooltip_ImportPreset_DUMMY"; }

    public virtual string Addons_Hint_FilterBox { get => @"DUMMY_Addons_Hint_FilterBox_DUMMY"; }

    /// <summary>
    /// Label and button for cancelling a search are separate keys with different values, so the two
    /// never share text even when shown together. Parameters_ has its own copy of this pair near
    /// the end of the class; the two copies differ by the four extra letters of the Parameters
    /// prefix, 41 against 37 characters for the label.
    /// </summary>
    public virtual string Addons_Label_CancelSearch { get => @"DUMMY_Addons_Label_CancelSearch_DUMMY"; }

    public virtual string Addons_Button_CancelSearch { get => @"DUMMY_Addons_Button_CancelSearch_DUMMY"; }

    public virtual string Addons_Label_Subscribing { get => @"DUMMY_Addons_Label_Subscribing_DUMMY"; }

    /// <summary>
    /// Workshop and local removal tooltips are separate entries. Any code choosing between them by
    /// the mod's source gets two distinct literals of 43 and 40 characters.
    /// </summary>
    public virtual string Addons_Tooltip_RemoveWorkshopMod { get => @"DUMMY_Addons_Tooltip_RemoveWorkshopMod_DUMMY"; }

    public virtual string Addons_Tooltip_RemoveLocalMod { get => @"DUMMY_Addons_Tooltip_RemoveLocalMod_DUMMY"; }

    /// <summary>
    /// Caption and body of the reset question follow the same split as the preset questions: 54
    /// characters for the caption, 51 for the body.
    /// </summary>
    public virtual string Parameters_Question_ResetToDefault_Caption { get => @"DUMMY_Parameters_Question_ResetToDefault_Caption_DUMMY"; }

    public virtual string Parameters_Question_ResetToDefault_Body { get => @"DUMMY_Parameters_Question_ResetToDefault_Body_DUMMY"; }

    /// <summary>
    /// The only getter written with a regular rather than a verbatim literal. The text has no
    /// backslash or quote, so both forms compile to the same 33-character string, and the DUMMY_
    /// prefix and _DUMMY suffix rule still holds here.
    /// </summary>
    public virtual string SafeModeVersionSuffix { get => "DUMMY_SafeModeVersionSuffix_DUMMY"; }


    /// <summary>
    /// By their names, the BeforeList and AfterList parts frame a list whose items are the three
    /// VcRedist entries declared between them. The class only returns each piece; it joins nothing
    /// and adds no separators or line breaks of its own.
    /// </summary>
    public virtual string MissingPrerequirements_Caption { get => @"DUMMY_MissingPrerequirements_Caption_DUMMY"; }

    public virtual string MissingPrerequirements_Body_BeforeList { get => @"DUMMY_MissingPrerequirements_Body_BeforeList_DUMMY"; }

    /// <summary>
    /// The three list items each return 27 characters and differ only in the four digits inside
    /// their names. A sort of these values by ordinal order therefore follows the declared order.
    /// </summary>
    public virtual string VcRedist2010X86 { get => @"DUMMY_VcRedist2010X86_DUMMY"; }

    public virtual string VcRedist2012X86 { get => @"DUMMY_VcRedist2012X86_DUMMY"; }

    public virtual string VcRedist2013X86 { get => @"DUMMY_VcRedist2013X86_DUMMY"; }

    public virtual string MissingPrerequirements_Body_AfterList { get => @"DUMMY_MissingPrerequirements_Body_AfterList_DUMMY"; }

    /// <summary>
    /// Button_Repair here and Mod_Button_Repair further down are different keys returning 25 and 29
    /// characters. Overriding one in a subclass leaves the other unchanged.
    /// </summary>
    public virtual string Button_Repair { get => @"DUMMY_Button_Repair_DUMMY"; }

    public virtual string Button_Update { get => @"DUMMY_Button_Update_DUMMY"; }

    public virtual string Button_Menu { get => @"DUMMY_Button_Menu_DUMMY"; }

    public virtual string Button_Help { get => @"DUMMY_Button_Help_DUMMY"; }

    /// <summary>
    /// Seven status texts, each with a _LogMessage twin below in the same order. The twin is always
    /// 11 characters longer, because _LogMessage adds eleven characters to the embedded name. For
    /// example, BEInstalling gives 24 characters and BEInstalling_LogMessage gives 35.
    /// </summary>
    public virtual string BEInstalling { get => @"DUMMY_BEInstalling_DUMMY"; }

    public virtual string BEInstalled { get => @"DUMMY_BEInstalled_DUMMY"; }

    public virtual string BEStarting { get => @"DUMMY_BEStarting_DUMMY"; }

    public virtual string BEUpdating { get => @"DUMMY_BEUpdating_DUMMY"; }

    public virtual string BELaunching { get => @"DUMMY_BELaunching_DUMMY"; }

    public virtual string BEFileBlocked { get => @"DUMMY_BEFileBlocked_DUMMY"; }

    public virtual string BEFileBlockingNote { get => @"DUMMY_BEFileBlockingNote_DUMMY"; }

    /// <summary>
    /// Eight log-message entries: the seven twins of the status texts above, plus
    /// BEUnknownStatus_LogMessage at the end. That last entry has no display counterpart in this
    /// class.
    /// </summary>
    public virtual string BEInstalling_LogMessage { get => @"DUMMY_BEInstalling_LogMessage_DUMMY"; }

    public virtual string BEInstalled_LogMessage { get => @"DUMMY_BEInstalled_LogMessage_DUMMY"; }

    public virtual string BEStarting_LogMessage { get => @"DUMMY_BEStarting_LogMessage_DUMMY"; }

    public virtual string BEUpdating_LogMessage { get => @"DUMMY_BEUpdating_LogMessage_DUMMY"; }

    public virtual string BELaunching_LogMessage { get => @"DUMMY_BELaunching_LogMessage_DUMMY"; }

    public virtual string BEFileBlocked_LogMessage { get => @"DUMMY_BEFileBlocked_LogMessage_DUMMY"; }

    public virtual string BEFileBlockingNote_LogMessage { get => @"DUMMY_BEFileBlockingNote_LogMessage_DUMMY"; }

    public virtual string BEUnknownStatus_LogMessage { get => @"DUMMY_BEUnknownStatus_LogMessage_DUMMY"; }


    /// <summary>
    /// Nine failure texts follow. BESCommFailed and BESUpdateFailed carry the BES prefix as spelled
    /// rather than BE. The elevated-and-unavailable message has a second variant whose name ends in
    /// 2, and that variant returns different text.
    /// </summary>
    public virtual string BEInstallFailed { get => @"DUMMY_BEInstallFailed_DUMMY"; }

    public virtual string BEStartupFailed { get => @"DUMMY_BEStartupFailed_DUMMY"; }

    public virtual string BESCommFailed { get => @"DUMMY_BESCommFailed_DUMMY"; }

    public virtual string BESUpdateFailed { get => @"DUMMY_BESUpdateFailed_DUMMY"; }

    public virtual string BELaunchFailed { get => @"DUMMY_BELaunchFailed_DUMMY"; }

    public virtual string BEExeNotFound { get => @"DUMMY_BEExeNotFound_DUMMY"; }

    public virtual string BEInitializationFailed { get => @"DUMMY_BEInitializationFailed_DUMMY"; }

    public virtual string BEBattlEyeIsElevatedAndUnavailable { get => @"DUMMY_BEBattlEyeIsElevatedAndUnavailable_DUMMY"; }

    public virtual string BEBattlEyeIsElevatedAndUnavailable2 { get => @"DUMMY_BEBattlEyeIsElevatedAndUnavailable2_DUMMY"; }


    /// <summary>
    /// Sixteen PB entries follow, each a separate key of the same literal shape. PBWorking, the
    /// shortest name among them, returns 21 characters.
    /// </summary>
    public virtual string PBUpdatingName { get => @"DUMMY_PBUpdatingName_DUMMY"; }

    public virtual string PBUpdating { get => @"DUMMY_PBUpdating_DUMMY"; }

    public virtual string PBWorking { get => @"DUMMY_PBWorking_DUMMY"; }

    /// <summary>
    /// The _Listed variant is a different key whose value is exactly 7 characters longer, the
    /// length of _Listed. A check of one literal never matches the other.
    /// </summary>
    public virtual string PBWaitingForSteamToDownloadMods { get => @"DUMMY_PBWaitingForSteamToDownloadMods_DUMMY"; }

    public virtual string PBWaitingForSteamToDownloadMods_Listed { get => @"DUMMY_PBWaitingForSteamToDownloadMods_Listed_DUMMY"; }

    public virtual string PBModsCorrupted { get => @"DUMMY_PBModsCorrupted_DUMMY"; }

    public virtual string PBModsAreUpToDate { get => @"DUMMY_PBModsAreUpToDate_DUMMY"; }

    public virtual string PBWaitingForRestartAndInstall { get => @"DUMMY_PBWaitingForRestartAndInstall_DUMMY"; }

    public virtual string PBCheckingForUpdates { get => @"DUMMY_PBCheckingForUpdates_DUMMY"; }

    public virtual string PBSyncing { get => @"DUMMY_PBSyncing_DUMMY"; }

    public virtual string PBLoadingData { get => @"DUMMY_PBLoadingData_DUMMY"; }

    /// <summary>
    /// The five client-state texts from here to PBSteamInitInProgress cover distinct states by
    /// name. Their values are pairwise different, so equality against one state's text never
    /// matches another state.
    /// </summary>
    public virtual string PBReadyToPlaySteamIsOnline { get => @"DUMMY_PBReadyToPlaySteamIsOnline_DUMMY"; }

    public virtual string PBSteamClientIsOffline { get => @"DUMMY_PBSteamClientIsOffline_DUMMY"; }

    public virtual string PBSteamClientIsNotRunning { get => @"DUMMY_PBSteamClientIsNotRunning_DUMMY"; }

    public virtual string PBSteamClientInitFailed { get => @"DUMMY_PBSteamClientInitFailed_DUMMY"; }

    public virtual string PBSteamInitInProgress { get => @"DUMMY_PBSteamInitInProgress_DUMMY"; }


    /// <summary>
    /// Two different out-of-space texts, one for a mod install and one naming a drive. Neither
    /// contains a format item, so no size or drive letter is part of the returned text.
    /// </summary>
    public virtual string NotEnoughSpaceForModInstall { get => @"DUMMY_NotEnoughSpaceForModInstall_DUMMY"; }

    public virtual string NotEnoughSpaceOnDrive { get => @"DUMMY_NotEnoughSpaceOnDrive_DUMMY"; }

    /// <summary>
    /// Four titles, one per not-ready reason in their declared order. NotReadyReason_NotReady_Title
    /// has 29 characters in its name and so returns 41.
    /// </summary>
    public virtual string NotReadyReason_NotReady_Title { get => @"DUMMY_NotReadyReason_NotReady_Title_DUMMY"; }

    public virtual string NotReadyReason_Corrupted_Title { get => @"DUMMY_NotReadyReason_Corrupted_Title_DUMMY"; }

    public virtual string NotReadyReason_BeingProcessed_Title { get => @"DUMMY_NotReadyReason_BeingProcessed_Title_DUMMY"; }

    public virtual string NotReadyReason_NotInstalled_Title { get => @"DUMMY_NotReadyReason_NotInstalled_Title_DUMMY"; }


    /// <summary>
    /// Eleven _Label_ entries. Each also has a _Tooltip_ twin below, whose value is two characters
    /// longer, since Tooltip has two more letters than Label. ModStatus_Label_OK returns 30
    /// characters and ModStatus_Tooltip_OK 32.
    /// </summary>
    public virtual string ModStatus_Label_Working { get => @"DUMMY_ModStatus_Label_Working_DUMMY"; }

    public virtual string ModStatus_Label_Downloading { get => @"DUMMY_ModStatus_Label_Downloading_DUMMY"; }

    public virtual string ModStatus_Label_Synchronizing { get => @"DUMMY_ModStatus_Label_Synchronizing_DUMMY"; }

    public virtual string ModStatus_Label_Removing { get => @"DUMMY_ModStatus_Label_Removing_DUMMY"; }

    public virtual string ModStatus_Label_UpdateQueued { get => @"DUMMY_ModStatus_Label_UpdateQueued_DUMMY"; }

    public virtual string ModStatus_Label_Corrupted { get => @"DUMMY_ModStatus_Label_Corrupted_DUMMY"; }

    public virtual string ModStatus_Label_InstallQueued { get => @"DUMMY_ModStatus_Label_InstallQueued_DUMMY"; }

    public virtual string ModStatus_Label_Listed { get => @"DUMMY_ModStatus_Label_Listed_DUMMY"; }

    public virtual string ModStatus_Label_NotReady { get => @"DUMMY_ModStatus_Label_NotReady_DUMMY"; }

    public virtual string ModStatus_Label_OK { get => @"DUMMY_ModStatus_Label_OK_DUMMY"; }
    
    public virtual string ModStatus_Label_DependenciesMissing { get => @"DUMMY_ModStatus_Label_DependenciesMissing_DUMMY"; }


    /// <summary>
    /// Thirteen tooltips: the eleven twins of the labels above, in the same order, except that
    /// WasUpdated and WasAutoincluded sit before DependenciesMissing. Those two have no _Label_
    /// twin. The nearest label texts are ModLabel_Updated and ModLabel_AutoIncluded further down,
    /// whose casing of Included differs from WasAutoincluded.
    /// </summary>
    public virtual string ModStatus_Tooltip_Working { get => @"DUMMY_ModStatus_Tooltip_Working_DUMMY"; }

    public virtual string ModStatus_Tooltip_Downloading { get => @"DUMMY_ModStatus_Tooltip_Downloading_DUMMY"; }

    public virtual string ModStatus_Tooltip_Synchronizing { get => @"DUMMY_ModStatus_Tooltip_Synchronizing_DUMMY"; }

    public virtual string ModStatus_Tooltip_Removing { get => @"DUMMY_ModStatus_Tooltip_Removing_DUMMY"; }

    public virtual string ModStatus_Tooltip_UpdateQueued { get => @"DUMMY_ModStatus_Tooltip_UpdateQueued_DUMMY"; }

    public virtual string ModStatus_Tooltip_Corrupted { get => @"DUMMY_ModStatus_Tooltip_Corrupted_DUMMY"; }

    public virtual string ModStatus_Tooltip_InstallQueued { get => @"DUMMY_ModStatus_Tooltip_InstallQueued_DUMMY"; }

    public virtual string ModStatus_Tooltip_Listed { get => @"DUMMY_ModStatus_Tooltip_Listed_DUMMY"; }

    public virtual string ModStatus_Tooltip_NotReady { get => @"DUMMY_ModStatus_Tooltip_NotReady_DUMMY"; }

    public virtual string ModStatus_Tooltip_OK { get => @"DUMMY_ModStatus_Tooltip_OK_DUMMY"; }

    public virtual string ModStatus_Tooltip_WasUpdated { get => @"DUMMY_ModStatus_Tooltip_WasUpdated_DUMMY"; }

    public virtual string ModStatus_Tooltip_WasAutoincluded { get => @"DUMMY_ModStatus_Tooltip_WasAutoincluded_DUMMY"; }
    
    public virtual string ModStatus_Tooltip_DependenciesMissing { get => @"DUMMY_ModStatus_Tooltip_DependenciesMissing_DUMMY"; }

    /// <summary>
    /// This is not the same key as ModSource_Unknown, GameType_Unknown or SBS_Label_Unknown. The
    /// four return four different texts, of 42, 29, 28 and 29 characters, so each unknown case can
    /// be changed on its own.
    /// </summary>
    public virtual string ExtensionDetail_Author_Unknown { get => @"DUMMY_ExtensionDetail_Author_Unknown_DUMMY"; }


    /// <summary>
    /// Stands outside the ModStatus_ Label and Tooltip pairs: its name has no Label or Tooltip
    /// segment, and no twin exists for it.
    /// </summary>
    public virtual string ModStatus_WhyRestart { get => @"DUMMY_ModStatus_WhyRestart_DUMMY"; }

    /// <summary>
    /// Returns 33 characters. Its name has no group prefix, so it sorts apart from the other
    /// tooltip keys.
    /// </summary>
    public virtual string IsModifiedStarTooltip { get => @"DUMMY_IsModifiedStarTooltip_DUMMY"; }

    /// <summary>
    /// The two short mod labels for updated and auto-included. The first returns 28 characters and
    /// the second 33.
    /// </summary>
    public virtual string ModLabel_Updated { get => @"DUMMY_ModLabel_Updated_DUMMY"; }

    public virtual string ModLabel_AutoIncluded { get => @"DUMMY_ModLabel_AutoIncluded_DUMMY"; }


    /// <summary>
    /// Nine short branch names, followed by nine FullName twins in the same order. The twin is
    /// always 9 characters longer, because FullName_ adds nine: Branch_Public returns 25 characters
    /// and Branch_FullName_Public 34.
    /// </summary>
    public virtual string Branch_Public { get => @"DUMMY_Branch_Public_DUMMY"; }

    public virtual string Branch_Development { get => @"DUMMY_Branch_Development_DUMMY"; }

    public virtual string Branch_ReleaseCandidate { get => @"DUMMY_Branch_ReleaseCandidate_DUMMY"; }

    public virtual string Branch_Legacy { get => @"DUMMY_Branch_Legacy_DUMMY"; }

    public virtual string Branch_Manwar { get => @"DUMMY_Branch_Manwar_DUMMY"; }

    public virtual string Branch_Profiling { get => @"DUMMY_Branch_Profiling_DUMMY"; }

    public virtual string Branch_ApexSneakPeek { get => @"DUMMY_Branch_ApexSneakPeek_DUMMY"; }

    public virtual string Branch_Staging { get => @"DUMMY_Branch_Staging_DUMMY"; }

    /// <summary>
    /// Branch_Other is the last short name, and the one to keep in step with Branch_FullName_Other
    /// when either is overridden.
    /// </summary>
    public virtual string Branch_Other { get => @"DUMMY_Branch_Other_DUMMY"; }

    /// <summary>
    /// Full-name twins of the nine short branch names, declared in the same order from Public to
    /// Other.
    /// </summary>
    public virtual string Branch_FullName_Public { get => @"DUMMY_Branch_FullName_Public_DUMMY"; }

    public virtual string Branch_FullName_Development { get => @"DUMMY_Branch_FullName_Development_DUMMY"; }

    public virtual string Branch_FullName_ReleaseCandidate { get => @"DUMMY_Branch_FullName_ReleaseCandidate_DUMMY"; }

    public virtual string Branch_FullName_Legacy { get => @"DUMMY_Branch_FullName_Legacy_DUMMY"; }

    public virtual string Branch_FullName_Manwar { get => @"DUMMY_Branch_FullName_Manwar_DUMMY"; }

    public virtual string Branch_FullName_Profiling { get => @"DUMMY_Branch_FullName_Profiling_DUMMY"; }

    public virtual string Branch_FullName_ApexSneakPeek { get => @"DUMMY_Branch_FullName_ApexSneakPeek_DUMMY"; }

    public virtual string Branch_FullName_Staging { get => @"DUMMY_Branch_FullName_Staging_DUMMY"; }

    public virtual string Branch_FullName_Other { get => @"DUMMY_Branch_FullName_Other_DUMMY"; }


    /// <summary>
    /// Three signature status names, each with a Desc twin declared a few lines below. Desc adds
    /// four characters, so ModSignatureStatus_Signed returns 37 and ModSignatureStatus_SignedDesc
    /// 41.
    /// </summary>
    public virtual string ModSignatureStatus_Signed { get => @"DUMMY_ModSignatureStatus_Signed_DUMMY"; }

    public virtual string ModSignatureStatus_NotSigned { get => @"DUMMY_ModSignatureStatus_NotSigned_DUMMY"; }

    public virtual string ModSignatureStatus_PartiallySigned { get => @"DUMMY_ModSignatureStatus_PartiallySigned_DUMMY"; }

    /// <summary>
    /// One of two ToolTip entries in this group, spelled with a capital T. It sits between the
    /// status names and their Desc twins, so the pairs are not adjacent in declaration order.
    /// </summary>
    public virtual string ModSignatureToolTip_FullySigned { get => @"DUMMY_ModSignatureToolTip_FullySigned_DUMMY"; }

    public virtual string ModSignatureStatus_SignedDesc { get => @"DUMMY_ModSignatureStatus_SignedDesc_DUMMY"; }

    public virtual string ModSignatureStatus_NotSignedDesc { get => @"DUMMY_ModSignatureStatus_NotSignedDesc_DUMMY"; }

    public virtual string ModSignatureStatus_PartiallySignedDesc { get => @"DUMMY_ModSignatureStatus_PartiallySignedDesc_DUMMY"; }

    public virtual string ModSignatureToolTip_Description { get => @"DUMMY_ModSignatureToolTip_Description_DUMMY"; }

    /// <summary>
    /// Seven corruption reasons, each followed directly by its _Sub twin. _Sub adds four
    /// characters, so ModCorruptionReason_NoModFolder returns 43 and its _Sub twin 47.
    /// </summary>
    public virtual string ModCorruptionReason_UnknownPath { get => @"DUMMY_ModCorruptionReason_UnknownPath_DUMMY"; }

    public virtual string ModCorruptionReason_UnknownPath_Sub { get => @"DUMMY_ModCorruptionReason_UnknownPath_Sub_DUMMY"; }

    public virtual string ModCorruptionReason_NoModFolder { get => @"DUMMY_ModCorruptionReason_NoModFolder_DUMMY"; }

    public virtual string ModCorruptionReason_NoModFolder_Sub { get => @"DUMMY_ModCorruptionReason_NoModFolder_Sub_DUMMY"; }

    public virtual string ModCorruptionReason_NoAddonFolder { get => @"DUMMY_ModCorruptionReason_NoAddonFolder_DUMMY"; }

    public virtual string ModCorruptionReason_NoAddonFolder_Sub { get => @"DUMMY_ModCorruptionReason_NoAddonFolder_Sub_DUMMY"; }

    public virtual string ModCorruptionReason_NoPboInAddonFolder { get => @"DUMMY_ModCorruptionReason_NoPboInAddonFolder_DUMMY"; }

    public virtual string ModCorruptionReason_NoPboInAddonFolder_Sub { get => @"DUMMY_ModCorruptionReason_NoPboInAddonFolder_Sub_DUMMY"; }

    public virtual string ModCorruptionReason_UnauthorizedAccess { get => @"DUMMY_ModCorruptionReason_UnauthorizedAccess_DUMMY"; }

    public virtual string ModCorruptionReason_UnauthorizedAccess_Sub { get => @"DUMMY_ModCorruptionReason_UnauthorizedAccess_Sub_DUMMY"; }

    public virtual string ModCorruptionReason_BlockedByUser { get => @"DUMMY_ModCorruptionReason_BlockedByUser_DUMMY"; }

    public virtual string ModCorruptionReason_BlockedByUser_Sub { get => @"DUMMY_ModCorruptionReason_BlockedByUser_Sub_DUMMY"; }

    /// <summary>
    /// The last reason pair, for an exception while checking. Its texts, like the rest, hold no
    /// exception message or path.
    /// </summary>
    public virtual string ModCorruptionReason_ExceptionOnCheck { get => @"DUMMY_ModCorruptionReason_ExceptionOnCheck_DUMMY"; }

    public virtual string ModCorruptionReason_ExceptionOnCheck_Sub { get => @"DUMMY_ModCorruptionReason_ExceptionOnCheck_Sub_DUMMY"; }

    public virtual string NoMessageFromBattlEye { get => @"DUMMY_NoMessageFromBattlEye_DUMMY"; }

    /// <summary>
    /// The button text for a client hint, a single key with no tooltip twin in this class.
    /// </summary>
    public virtual string SteamHintButtonText { get => @"DUMMY_SteamHintButtonText_DUMMY"; }


    /// <summary>
    /// Ten entries share the ModMaliciosCheck prefix, spelled as it stands. The unsubscribe and
    /// install command buttons each come as a _Title and _Description pair, whose values differ by
    /// 6 characters, because Description has eleven letters and Title five.
    /// </summary>
    public virtual string ModMaliciosCheck_WindowTitle { get => @"DUMMY_ModMaliciosCheck_WindowTitle_DUMMY"; }

    public virtual string ModMaliciosCheck_MainBody { get => @"DUMMY_ModMaliciosCheck_MainBody_DUMMY"; }

    public virtual string ModMaliciosCheck_MainBody2 { get => @"DUMMY_ModMaliciosCheck_MainBody2_DUMMY"; }

    public virtual string ModMaliciosCheck_OpenWebpageLinkText { get => @"DUMMY_ModMaliciosCheck_OpenWebpageLinkText_DUMMY"; }

    public virtual string ModMaliciosCheck_OpenFolderLinkText { get => @"DUMMY_ModMaliciosCheck_OpenFolderLinkText_DUMMY"; }

    public virtual string ModMaliciosCheck_UnsubscribeMod_CommandButton_Title { get => @"DUMMY_ModMaliciosCheck_UnsubscribeMod_CommandButton_Title_DUMMY"; }

    public virtual string ModMaliciosCheck_UnsubscribeMod_CommandButton_Description { get => @"DUMMY_ModMaliciosCheck_UnsubscribeMod_CommandButton_Description_DUMMY"; }

    public virtual string ModMaliciosCheck_InstallMod_CommandButton_Title { get => @"DUMMY_ModMaliciosCheck_InstallMod_CommandButton_Title_DUMMY"; }

    public virtual string ModMaliciosCheck_InstallMod_CommandButton_Description { get => @"DUMMY_ModMaliciosCheck_InstallMod_CommandButton_Description_DUMMY"; }

    /// <summary>
    /// The open-in-explorer tooltip ends this prefix group. It is a different key from
    /// OpenFolderLinkText above, so the link and its tooltip can differ.
    /// </summary>
    public virtual string ModMaliciosCheck_OpenInExplorerToolTip { get => @"DUMMY_ModMaliciosCheck_OpenInExplorerToolTip_DUMMY"; }


    /// <summary>
    /// Returns 33 characters. News keys are split across the class: the mark-as-read buttons sit
    /// far below, and the open-in-browser tooltip is the last member.
    /// </summary>
    public virtual string News_UnableToLoadPost { get => @"DUMMY_News_UnableToLoadPost_DUMMY"; }

    /// <summary>
    /// Heads the process-exit group. Two of its members spell the prefix UnusuaProcessExit; a text
    /// search for UnusualProcessExit does not match them, though they belong with these keys.
    /// </summary>
    public virtual string UnusualProcessExit_Caption { get => @"DUMMY_UnusualProcessExit_Caption_DUMMY"; }

    public virtual string UnusualProcessExit_Heading { get => @"DUMMY_UnusualProcessExit_Heading_DUMMY"; }

    public virtual string UnusualProcessExit_ShowMoreInfoOnWiki { get => @"DUMMY_UnusualProcessExit_ShowMoreInfoOnWiki_DUMMY"; }

    public virtual string UnusualProcessExit_Feedback_Tracker { get => @"DUMMY_UnusualProcessExit_Feedback_Tracker_DUMMY"; }

    public virtual string UnusualProcessExit_SelrovelInteractiveSupport { get => @"DUMMY_UnusualProcessExit_SelrovelInteractiveSupport_DUMMY"; }

    public virtual string UnusuaProcessExit_ShowDetailButtonText { get => @"DUMMY_UnusuaProcessExit_ShowDetailButtonText_DUMMY"; }

    public virtual string UnusuaProcessExit_Instruction { get => @"DUMMY_UnusuaProcessExit_Instruction_DUMMY"; }

    /// <summary>
    /// The text has no format item, so an exit code is not part of it. The exit code label and the
    /// code are kept apart.
    /// </summary>
    public virtual string UnusualProcessExit_ExitCodeLabel { get => @"DUMMY_UnusualProcessExit_ExitCodeLabel_DUMMY"; }


    /// <summary>
    /// Thirteen crash-report texts follow. The three SaveReportDialog_ entries (title, filter,
    /// saved message) are separate keys. The filter key's name is 35 characters long, so it returns
    /// 47.
    /// </summary>
    public virtual string CrashReport_Button_SaveReport { get => @"DUMMY_CrashReport_Button_SaveReport_DUMMY"; }

    public virtual string CrashReport_Button_TryAgain { get => @"DUMMY_CrashReport_Button_TryAgain_DUMMY"; }

    public virtual string CrashReport_WindowTitle { get => @"DUMMY_CrashReport_WindowTitle_DUMMY"; }

    public virtual string CrashReport_PreparingReport { get => @"DUMMY_CrashReport_PreparingReport_DUMMY"; }

    public virtual string CrashReport_GeneratingError { get => @"DUMMY_CrashReport_GeneratingError_DUMMY"; }

    public virtual string CrashReport_Desc { get => @"DUMMY_CrashReport_Desc_DUMMY"; }

    public virtual string CrashReport_BasicIntelLabel { get => @"DUMMY_CrashReport_BasicIntelLabel_DUMMY"; }

    public virtual string CrashReport_ShowMoreInfoOnWiki { get => @"DUMMY_CrashReport_ShowMoreInfoOnWiki_DUMMY"; }

    public virtual string CrashReport_SaveReportDialog_Title { get => @"DUMMY_CrashReport_SaveReportDialog_Title_DUMMY"; }

    public virtual string CrashReport_SaveReportDialog_Filter { get => @"DUMMY_CrashReport_SaveReportDialog_Filter_DUMMY"; }

    public virtual string CrashReport_SaveReportDialog_SavedMessage { get => @"DUMMY_CrashReport_SaveReportDialog_SavedMessage_DUMMY"; }

    /// <summary>
    /// Checkbox label and tooltip for exporting extra information form one pair. The label value is
    /// three characters longer, since CheckBoxLabel has thirteen letters and ToolTip seven, plus
    /// the shared segment.
    /// </summary>
    public virtual string CrashReport_ExportMoreInformationCheckBoxLabel { get => @"DUMMY_CrashReport_ExportMoreInformationCheckBoxLabel_DUMMY"; }

    public virtual string CrashReport_ExportMoreInformationToolTip { get => @"DUMMY_CrashReport_ExportMoreInformationToolTip_DUMMY"; }


    /// <summary>
    /// Six main-menu entries. MainMenu_Mods returns 25 characters, the shortest of them, and
    /// MainMenu_Parameters the longest at 31.
    /// </summary>
    public virtual string MainMenu_News { get => @"DUMMY_MainMenu_News_DUMMY"; }

    public virtual string MainMenu_Parameters { get => @"DUMMY_MainMenu_Parameters_DUMMY"; }

    public virtual string MainMenu_Dashboard { get => @"DUMMY_MainMenu_Dashboard_DUMMY"; }

    public virtual string MainMenu_Mods { get => @"DUMMY_MainMenu_Mods_DUMMY"; }

    public virtual string MainMenu_BattlEye { get => @"DUMMY_MainMenu_BattlEye_DUMMY"; }

    public virtual string MainMenu_Servers { get => @"DUMMY_MainMenu_Servers_DUMMY"; }


    /// <summary>
    /// Two directory-transfer texts: the in-progress label, with 46 characters, and a fatal-error
    /// message. Neither carries a file count or a path.
    /// </summary>
    public virtual string DirectoryTransfer_TransferingLabel { get => @"DUMMY_DirectoryTransfer_TransferingLabel_DUMMY"; }

    public virtual string DirectoryTransfer_UnexpectedFatalError { get => @"DUMMY_DirectoryTransfer_UnexpectedFatalError_DUMMY"; }


    /// <summary>
    /// Eleven OldString_ entries follow, declared as separate keys from the newer groups.
    /// OldString_ErrorCaption returns 34 characters and OldString_QuestionCaption 37.
    /// </summary>
    public virtual string OldString_SteamUnavailable { get => @"DUMMY_OldString_SteamUnavailable_DUMMY"; }

    public virtual string OldString_ErrorCaption { get => @"DUMMY_OldString_ErrorCaption_DUMMY"; }

    public virtual string OldString_QuestionCaption { get => @"DUMMY_OldString_QuestionCaption_DUMMY"; }

    public virtual string OldString_AddonStillDownloading { get => @"DUMMY_OldString_AddonStillDownloading_DUMMY"; }

    public virtual string OldString_UnsubscribeAddon { get => @"DUMMY_OldString_UnsubscribeAddon_DUMMY"; }

    public virtual string OldString_UnsubscribeAddonCaption { get => @"DUMMY_OldString_UnsubscribeAddonCaption_DUMMY"; }

    public virtual string OldString_OfflineModeUnsubscribe { get => @"DUMMY_OldString_OfflineModeUnsubscribe_DUMMY"; }

    public virtual string OldString_OfflineModeRepair { get => @"DUMMY_OldString_OfflineModeRepair_DUMMY"; }

    public virtual string OldString_Restart { get => @"DUMMY_OldString_Restart_DUMMY"; }

    public virtual string OldString_Arma3ExeMissing { get => @"DUMMY_OldString_Arma3ExeMissing_DUMMY"; }

    public virtual string OldString_RegistryKeyNotFound { get => @"DUMMY_OldString_RegistryKeyNotFound_DUMMY"; }


    /// <summary>
    /// Thirty-one game-type names, each with an _Abbr twin in the later block, declared in the same
    /// order. The _Abbr value is always five characters longer than its full-name counterpart,
    /// because _Abbr adds five to the embedded name: GameType_DM returns 23 characters and
    /// GameType_DM_Abbr 28.
    /// </summary>
    public virtual string GameType_Unknown { get => @"DUMMY_GameType_Unknown_DUMMY"; }

    public virtual string GameType_DM { get => @"DUMMY_GameType_DM_DUMMY"; }

    public virtual string GameType_CTF { get => @"DUMMY_GameType_CTF_DUMMY"; }

    public virtual string GameType_Coop { get => @"DUMMY_GameType_Coop_DUMMY"; }

    public virtual string GameType_CTI { get => @"DUMMY_GameType_CTI_DUMMY"; }

    public virtual string GameType_SC { get => @"DUMMY_GameType_SC_DUMMY"; }

    public virtual string GameType_TDM { get => @"DUMMY_GameType_TDM_DUMMY"; }

    public virtual string GameType_RPG { get => @"DUMMY_GameType_RPG_DUMMY"; }

    public virtual string GameType_Seize { get => @"DUMMY_GameType_Seize_DUMMY"; }

    public virtual string GameType_Defend { get => @"DUMMY_GameType_Defend_DUMMY"; }

    public virtual string GameType_Sandbox { get => @"DUMMY_GameType_Sandbox_DUMMY"; }

    public virtual string GameType_Zeus { get => @"DUMMY_GameType_Zeus_DUMMY"; }

    public virtual string GameType_EndGame { get => @"DUMMY_GameType_EndGame_DUMMY"; }

    public virtual string GameType_Support { get => @"DUMMY_GameType_Support_DUMMY"; }

    public virtual string GameType_ApexProtocol { get => @"DUMMY_GameType_ApexProtocol_DUMMY"; }

    public virtual string GameType_KingOfTheHill { get => @"DUMMY_GameType_KingOfTheHill_DUMMY"; }

    public virtual string GameType_LastManStanding { get => @"DUMMY_GameType_LastManStanding_DUMMY"; }

    public virtual string GameType_Survival { get => @"DUMMY_GameType_Survival_DUMMY"; }

    /// <summary>
    /// The ten entries from GameType_ZDM to GameType_ZvP are separate keys from DM, CTF and the
    /// rest. GameType_ZDM and GameType_DM return different texts of 24 and 23 characters.
    /// </summary>
    public virtual string GameType_ZDM { get => @"DUMMY_GameType_ZDM_DUMMY"; }

    public virtual string GameType_ZCTF { get => @"DUMMY_GameType_ZCTF_DUMMY"; }

    public virtual string GameType_ZCoop { get => @"DUMMY_GameType_ZCoop_DUMMY"; }

    public virtual string GameType_ZSC { get => @"DUMMY_GameType_ZSC_DUMMY"; }

    public virtual string GameType_ZCTI { get => @"DUMMY_GameType_ZCTI_DUMMY"; }

    public virtual string GameType_ZTDM { get => @"DUMMY_GameType_ZTDM_DUMMY"; }

    public virtual string GameType_ZRPG { get => @"DUMMY_GameType_ZRPG_DUMMY"; }

    public virtual string GameType_ZGM { get => @"DUMMY_GameType_ZGM_DUMMY"; }

    public virtual string GameType_ZvZ { get => @"DUMMY_GameType_ZvZ_DUMMY"; }

    public virtual string GameType_ZvP { get => @"DUMMY_GameType_ZvP_DUMMY"; }

    public virtual string GameType_Patrol { get => @"DUMMY_GameType_Patrol_DUMMY"; }

    public virtual string GameType_Escape { get => @"DUMMY_GameType_Escape_DUMMY"; }

    public virtual string GameType_Vanguard { get => @"DUMMY_GameType_Vanguard_DUMMY"; }



    /// <summary>
    /// Abbreviation twins of the 31 game types above, in the same order from Unknown to Vanguard.
    /// Overriding a full name does not change its abbreviation.
    /// </summary>
    public virtual string GameType_Unknown_Abbr { get => @"DUMMY_GameType_Unknown_Abbr_DUMMY"; }

    public virtual string GameType_DM_Abbr { get => @"DUMMY_GameType_DM_Abbr_DUMMY"; }

    public virtual string GameType_CTF_Abbr { get => @"DUMMY_GameType_CTF_Abbr_DUMMY"; }

    public virtual string GameType_Coop_Abbr { get => @"DUMMY_GameType_Coop_Abbr_DUMMY"; }

    public virtual string GameType_CTI_Abbr { get => @"DUMMY_GameType_CTI_Abbr_DUMMY"; }

    public virtual string GameType_SC_Abbr { get => @"DUMMY_GameType_SC_Abbr_DUMMY"; }

    public virtual string GameType_TDM_Abbr { get => @"DUMMY_GameType_TDM_Abbr_DUMMY"; }

    public virtual string GameType_RPG_Abbr { get => @"DUMMY_GameType_RPG_Abbr_DUMMY"; }

    public virtual string GameType_Seize_Abbr { get => @"DUMMY_GameType_Seize_Abbr_DUMMY"; }

    public virtual string GameType_Defend_Abbr { get => @"DUMMY_GameType_Defend_Abbr_DUMMY"; }

    public virtual string GameType_Sandbox_Abbr { get => @"DUMMY_GameType_Sandbox_Abbr_DUMMY"; }

    public virtual string GameType_Zeus_Abbr { get => @"DUMMY_GameType_Zeus_Abbr_DUMMY"; }

    public virtual string GameType_EndGame_Abbr { get => @"DUMMY_GameType_EndGame_Abbr_DUMMY"; }

    public virtual string GameType_Support_Abbr { get => @"DUMMY_GameType_Support_Abbr_DUMMY"; }

    public virtual string GameType_ApexProtocol_Abbr { get => @"DUMMY_GameType_ApexProtocol_Abbr_DUMMY"; }

    public virtual string GameType_KingOfTheHill_Abbr { get => @"DUMMY_GameType_KingOfTheHill_Abbr_DUMMY"; }

    public virtual string GameType_LastManStanding_Abbr { get => @"DUMMY_GameType_LastManStanding_Abbr_DUMMY"; }

    public virtual string GameType_Survival_Abbr { get => @"DUMMY_GameType_Survival_Abbr_DUMMY"; }

    public virtual string GameType_ZDM_Abbr { get => @"DUMMY_GameType_ZDM_Abbr_DUMMY"; }

    public virtual string GameType_ZCTF_Abbr { get => @"DUMMY_GameType_ZCTF_Abbr_DUMMY"; }

    public virtual string GameType_ZCoop_Abbr { get => @"DUMMY_GameType_ZCoop_Abbr_DUMMY"; }

    public virtual string GameType_ZSC_Abbr { get => @"DUMMY_GameType_ZSC_Abbr_DUMMY"; }

    public virtual string GameType_ZCTI_Abbr { get => @"DUMMY_GameType_ZCTI_Abbr_DUMMY"; }

    public virtual string GameType_ZTDM_Abbr { get => @"DUMMY_GameType_ZTDM_Abbr_DUMMY"; }

    public virtual string GameType_ZRPG_Abbr { get => @"DUMMY_GameType_ZRPG_Abbr_DUMMY"; }

    public virtual string GameType_ZGM_Abbr { get => @"DUMMY_GameType_ZGM_Abbr_DUMMY"; }

    public virtual string GameType_ZvZ_Abbr { get => @"DUMMY_GameType_ZvZ_Abbr_DUMMY"; }

    public virtual string GameType_ZvP_Abbr { get => @"DUMMY_GameType_ZvP_Abbr_DUMMY"; }

    public virtual string GameType_Patrol_Abbr { get => @"DUMMY_GameType_Patrol_Abbr_DUMMY"; }

    public virtual string GameType_Escape_Abbr { get => @"DUMMY_GameType_Escape_Abbr_DUMMY"; }

    public virtual string GameType_Vanguard_Abbr { get => @"DUMMY_GameType_Vanguard_Abbr_DUMMY"; }


    /// <summary>
    /// From here on, the keys start with SBS_. The segment after it (Tooltip, Label, Button,
    /// Checkbox, CheckBox, ComboBoxItem, MenuItem, TabHeader, WindowTitle, CommandButton and
    /// others) is part of the key. SBS_Checkbox_ and SBS_CheckBox_ members therefore search and
    /// sort as two separate sets.
    /// </summary>
    public virtual string SBS_Tooltip_RefreshServers { get => @"DUMMY_SBS_Tooltip_RefreshServers_DUMMY"; }

    /// <summary>
    /// Refresh and cancel-refresh tooltips are a pair with different values, so switching between
    /// them changes the text.
    /// </summary>
    public virtual string SBS_Tooltip_CancelRefreshServers { get => @"DUMMY_SBS_Tooltip_CancelRefreshServers_DUMMY"; }


    /// <summary>
    /// The tooltips below come in positive and negative pairs: add or remove a favorite, password
    /// required or not, protected or not. Each member of a pair returns its own literal, so both
    /// sides can be overridden independently.
    /// </summary>
    public virtual string SBS_Tooltip_AddToFavorites { get => @"DUMMY_SBS_Tooltip_AddToFavorites_DUMMY"; }

    public virtual string SBS_Tooltip_RemoveFromFavorites { get => @"DUMMY_SBS_Tooltip_RemoveFromFavorites_DUMMY"; }

    public virtual string SBS_Tooltip_RequiresAPassword { get => @"DUMMY_SBS_Tooltip_RequiresAPassword_DUMMY"; }

    public virtual string SBS_Tooltip_DoesNotRequireAPassword { get => @"DUMMY_SBS_Tooltip_DoesNotRequireAPassword_DUMMY"; }

    public virtual string SBS_Tooltip_IsProtectedByBattleyeAntiCheat { get => @"DUMMY_SBS_Tooltip_IsProtectedByBattleyeAntiCheat_DUMMY"; }

    public virtual string SBS_Tooltip_IsNotProtectedByBattleyeAntiCheat { get => @"DUMMY_SBS_Tooltip_IsNotProtectedByBattleyeAntiCheat_DUMMY"; }

    public virtual string SBS_Tooltip_SortList { get => @"DUMMY_SBS_Tooltip_SortList_DUMMY"; }


    /// <summary>
    /// Three long tooltip keys for hosting, direct connect and quick play. The button texts
    /// SBS_Button_NewServer and SBS_Button_DirectConnect further down are different keys.
    /// </summary>
    public virtual string SBS_Tooltip_LaunchesAGameToCreateANewLANServerHostedOnThisComputer { get => @"DUMMY_SBS_Tooltip_LaunchesAGameToCreateANewLANServerHostedOnThisComputer_DUMMY"; }

    public virtual string SBS_Tooltip_ConnectDirectlyToAServerWithIPAddress { get => @"DUMMY_SBS_Tooltip_ConnectDirectlyToAServerWithIPAddress_DUMMY"; }

    public virtual string SBS_Tooltip_LetUsFindYouAServerYouCanJoinRightAwayAndPlayQuickly { get => @"DUMMY_SBS_Tooltip_LetUsFindYouAServerYouCanJoinRightAwayAndPlayQuickly_DUMMY"; }

    public virtual string SBS_Tooltip_RecentFilters { get => @"DUMMY_SBS_Tooltip_RecentFilters_DUMMY"; }


    public virtual string SBS_Tooltip_SimplyLaunchesTheGameWithCurrentModsAndParameters { get => @"DUMMY_SBS_Tooltip_SimplyLaunchesTheGameWithCurrentModsAndParameters_DUMMY"; }


    /// <summary>
    /// The filter hint here is a different key from SBS_Hint_FilterBox further down; the two return
    /// different texts.
    /// </summary>
    public virtual string SBS_Hint_StartTypingToAddAFilterOrUseFILTERSButton { get => @"DUMMY_SBS_Hint_StartTypingToAddAFilterOrUseFILTERSButton_DUMMY"; }


    /// <summary>
    /// Field labels for server details begin here. SBS_Label_Port, at 14 characters of name, gives
    /// the shortest value in this block, 26.
    /// </summary>
    public virtual string SBS_Label_GameVersion { get => @"DUMMY_SBS_Label_GameVersion_DUMMY"; }

    public virtual string SBS_Label_Map { get => @"DUMMY_SBS_Label_Map_DUMMY"; }

    public virtual string SBS_Label_Difficulty { get => @"DUMMY_SBS_Label_Difficulty_DUMMY"; }

    public virtual string SBS_Label_AILevel { get => @"DUMMY_SBS_Label_AILevel_DUMMY"; }

    public virtual string SBS_Label_OfficialExpansions { get => @"DUMMY_SBS_Label_OfficialExpansions_DUMMY"; }

    public virtual string SBS_Label_IPAddress { get => @"DUMMY_SBS_Label_IPAddress_DUMMY"; }

    public virtual string SBS_Label_ServerType { get => @"DUMMY_SBS_Label_ServerType_DUMMY"; }

    /// <summary>
    /// SBS_Label_None returns 26 characters and is distinct from the several "no mods" keys later
    /// on.
    /// </summary>
    public virtual string SBS_Label_None { get => @"DUMMY_SBS_Label_None_DUMMY"; }

    /// <summary>
    /// The eight labels starting here come in pairs. In each pair, the first key has a
    /// five-character segment before its final word that the second lacks. SBS_Label_Zeus returns
    /// 26 characters and its longer partner 31.
    /// </summary>
    public virtual string SBS_Label_Arma3Zeus { get => @"DUMMY_SBS_Label_Arma3Zeus_DUMMY"; }

    public virtual string SBS_Label_Zeus { get => @"DUMMY_SBS_Label_Zeus_DUMMY"; }

    public virtual string SBS_Label_Arma3Karts { get => @"DUMMY_SBS_Label_Arma3Karts_DUMMY"; }

    public virtual string SBS_Label_Karts { get => @"DUMMY_SBS_Label_Karts_DUMMY"; }

    public virtual string SBS_Label_Arma3Helicopters { get => @"DUMMY_SBS_Label_Arma3Helicopters_DUMMY"; }

    public virtual string SBS_Label_Helicopters { get => @"DUMMY_SBS_Label_Helicopters_DUMMY"; }

    public virtual string SBS_Label_Arma3Marksmen { get => @"DUMMY_SBS_Label_Arma3Marksmen_DUMMY"; }

    public virtual string SBS_Label_Marksmen { get => @"DUMMY_SBS_Label_Marksmen_DUMMY"; }


    /// <summary>
    /// Five column headers: Name, Type, Mission, Players and Ping. SBS_ColumnHeader_Ping returns 33
    /// characters and is a different key from SBS_MenuItem_Ping in the sort menu.
    /// </summary>
    public virtual string SBS_ColumnHeader_Name { get => @"DUMMY_SBS_ColumnHeader_Name_DUMMY"; }

    public virtual string SBS_ColumnHeader_Type { get => @"DUMMY_SBS_ColumnHeader_Type_DUMMY"; }

    public virtual string SBS_ColumnHeader_Mission { get => @"DUMMY_SBS_ColumnHeader_Mission_DUMMY"; }

    public virtual string SBS_ColumnHeader_Players { get => @"DUMMY_SBS_ColumnHeader_Players_DUMMY"; }

    public virtual string SBS_ColumnHeader_Ping { get => @"DUMMY_SBS_ColumnHeader_Ping_DUMMY"; }


    /// <summary>
    /// Three mod-list labels, for missing, available and unrecognized mods. Each is a separate key,
    /// with no counts inside the text.
    /// </summary>
    public virtual string SBS_Label_MissingMods { get => @"DUMMY_SBS_Label_MissingMods_DUMMY"; }

    public virtual string SBS_Label_AvailableMods { get => @"DUMMY_SBS_Label_AvailableMods_DUMMY"; }

    public virtual string SBS_Label_UnrecognizedMods { get => @"DUMMY_SBS_Label_UnrecognizedMods_DUMMY"; }

    /// <summary>
    /// The button texts from More Details to Filters; SBS_Button_Join returns 27 characters.
    /// SBS_Button_Locked is one of four separate lock-related keys in this block.
    /// </summary>
    public virtual string SBS_Button_MoreDetails { get => @"DUMMY_SBS_Button_MoreDetails_DUMMY"; }

    public virtual string SBS_Button_Join { get => @"DUMMY_SBS_Button_Join_DUMMY"; }

    public virtual string SBS_Button_GetApex { get => @"DUMMY_SBS_Button_GetApex_DUMMY"; }

    public virtual string SBS_Button_GetDlcs { get => @"DUMMY_SBS_Button_GetDlcs_DUMMY"; }

    public virtual string SBS_Button_Locked { get => @"DUMMY_SBS_Button_Locked_DUMMY"; }

    public virtual string SBS_Button_Apply { get => @"DUMMY_SBS_Button_Apply_DUMMY"; }

    public virtual string SBS_Button_Filters { get => @"DUMMY_SBS_Button_Filters_DUMMY"; }


    /// <summary>
    /// Five tab headers: Internet, Favorites, Recent, Friends and Units. SBS_TabHeader_Internet
    /// returns 34 characters.
    /// </summary>
    public virtual string SBS_TabHeader_Internet { get => @"DUMMY_SBS_TabHeader_Internet_DUMMY"; }

    public virtual string SBS_TabHeader_Favorites { get => @"DUMMY_SBS_TabHeader_Favorites_DUMMY"; }

    public virtual string SBS_TabHeader_Recent { get => @"DUMMY_SBS_TabHeader_Recent_DUMMY"; }

    public virtual string SBS_TabHeader_Friends { get => @"DUMMY_SBS_TabHeader_Friends_DUMMY"; }

    public virtual string SBS_TabHeader_Units { get => @"DUMMY_SBS_TabHeader_Units_DUMMY"; }


    /// <summary>
    /// Empty-list and guidance labels, one per situation, each with its own text, so tabs can show
    /// different empty states.
    /// </summary>
    public virtual string SBS_Label_MarkYourFavoriteServerWithAStarToSaveItHere { get => @"DUMMY_SBS_Label_MarkYourFavoriteServerWithAStarToSaveItHere_DUMMY"; }

    public virtual string SBS_Label_ThereAreNoServersYet { get => @"DUMMY_SBS_Label_ThereAreNoServersYet_DUMMY"; }

    public virtual string SBS_Label_BrowseTheInternetToFindTheServerYouExactlyWant { get => @"DUMMY_SBS_Label_BrowseTheInternetToFindTheServerYouExactlyWant_DUMMY"; }

    public virtual string SBS_Label_HereAreTheServersYourSteamFriendsArePlayingOnAtTheMoment { get => @"DUMMY_SBS_Label_HereAreTheServersYourSteamFriendsArePlayingOnAtTheMoment_DUMMY"; }


    /// <summary>
    /// The retrieval-failure label and the offline label below are different keys for different
    /// failure causes.
    /// </summary>
    public virtual string SBS_Label_CannotRetrieveTheServerListCheckYourInternetConnection { get => @"DUMMY_SBS_Label_CannotRetrieveTheServerListCheckYourInternetConnection_DUMMY"; }


    public virtual string SBS_Label_NoUnitServers { get => @"DUMMY_SBS_Label_NoUnitServers_DUMMY"; }

    public virtual string SBS_Label_LookingForServers { get => @"DUMMY_SBS_Label_LookingForServers_DUMMY"; }


    public virtual string SBS_Label_SteamIsOfflineOrNotRunningListOfServersIsNotAvailable { get => @"DUMMY_SBS_Label_SteamIsOfflineOrNotRunningListOfServersIsNotAvailable_DUMMY"; }


    /// <summary>
    /// Labels for filter fields. SBS_Label_ServerName and SBS_Label_ServerNameOrAddress are
    /// separate keys with values 8 characters apart.
    /// </summary>
    public virtual string SBS_Label_GameType { get => @"DUMMY_SBS_Label_GameType_DUMMY"; }

    public virtual string SBS_Label_ServerName { get => @"DUMMY_SBS_Label_ServerName_DUMMY"; }

    public virtual string SBS_Label_ServerNameOrAddress { get => @"DUMMY_SBS_Label_ServerNameOrAddress_DUMMY"; }

    public virtual string SBS_Label_MapName { get => @"DUMMY_SBS_Label_MapName_DUMMY"; }

    public virtual string SBS_Label_MissionName { get => @"DUMMY_SBS_Label_MissionName_DUMMY"; }

    public virtual string SBS_Label_Battleye { get => @"DUMMY_SBS_Label_Battleye_DUMMY"; }

    public virtual string SBS_Label_MaxPing { get => @"DUMMY_SBS_Label_MaxPing_DUMMY"; }

    public virtual string SBS_Label_Players { get => @"DUMMY_SBS_Label_Players_DUMMY"; }


    /// <summary>
    /// Nine checkbox labels spelled with a lowercase b. SBS_Checkbox_HideFullServers returns 40
    /// characters. The three CheckBox entries with a capital B further down form a different set.
    /// </summary>
    public virtual string SBS_Checkbox_ShowOnlyServersICanJoinRightAway { get => @"DUMMY_SBS_Checkbox_ShowOnlyServersICanJoinRightAway_DUMMY"; }

    public virtual string SBS_Checkbox_OfficialServersOnly { get => @"DUMMY_SBS_Checkbox_OfficialServersOnly_DUMMY"; }

    public virtual string SBS_Checkbox_NoPasswordRequired { get => @"DUMMY_SBS_Checkbox_NoPasswordRequired_DUMMY"; }

    public virtual string SBS_Checkbox_HideFullServers { get => @"DUMMY_SBS_Checkbox_HideFullServers_DUMMY"; }

    public virtual string SBS_Checkbox_HideEmptyServers { get => @"DUMMY_SBS_Checkbox_HideEmptyServers_DUMMY"; }

    public virtual string SBS_Checkbox_HideMonetizedServers { get => @"DUMMY_SBS_Checkbox_HideMonetizedServers_DUMMY"; }

    public virtual string SBS_Checkbox_HideLockedServers { get => @"DUMMY_SBS_Checkbox_HideLockedServers_DUMMY"; }

    public virtual string SBS_Checkbox_HideModdedServers { get => @"DUMMY_SBS_Checkbox_HideModdedServers_DUMMY"; }

    public virtual string SBS_Checkbox_HideVanillaServers { get => @"DUMMY_SBS_Checkbox_HideVanillaServers_DUMMY"; }


    /// <summary>
    /// Labels for flight model, third-person view and crosshair. Their choice texts are the
    /// ComboBoxItem entries that follow, not further keys here.
    /// </summary>
    public virtual string SBS_Label_FlightModel { get => @"DUMMY_SBS_Label_FlightModel_DUMMY"; }

    public virtual string SBS_Label_3RdPersonView { get => @"DUMMY_SBS_Label_3RdPersonView_DUMMY"; }

    public virtual string SBS_Label_WeaponCrosshair { get => @"DUMMY_SBS_Label_WeaponCrosshair_DUMMY"; }


    public virtual string SBS_Label_ServerState { get => @"DUMMY_SBS_Label_ServerState_DUMMY"; }


    /// <summary>
    /// One of three keys spelled CheckBox with a capital B, along with the premium-content one
    /// below and the analytics checkbox later.
    /// </summary>
    public virtual string SBS_CheckBox_ServerIsDedicated { get => @"DUMMY_SBS_CheckBox_ServerIsDedicated_DUMMY"; }

    public virtual string SBS_CheckBox_HideServersUsingUnownedPremiumContent { get => @"DUMMY_SBS_CheckBox_HideServersUsingUnownedPremiumContent_DUMMY"; }

    /// <summary>
    /// Combo box item texts. SBS_ComboBoxItem_Any returns 32 characters and
    /// SBS_ComboBoxItem_Any_NoParent 41, the nine extra being the _NoParent suffix.
    /// </summary>
    public virtual string SBS_ComboBoxItem_Enabled { get => @"DUMMY_SBS_ComboBoxItem_Enabled_DUMMY"; }

    public virtual string SBS_ComboBoxItem_Disabled { get => @"DUMMY_SBS_ComboBoxItem_Disabled_DUMMY"; }

    public virtual string SBS_ComboBoxItem_FlightModelStandard { get => @"DUMMY_SBS_ComboBoxItem_FlightModelStandard_DUMMY"; }

    public virtual string SBS_ComboBoxItem_FlightModelAdvanced { get => @"DUMMY_SBS_ComboBoxItem_FlightModelAdvanced_DUMMY"; }

    public virtual string SBS_ComboBoxItem_Any { get => @"DUMMY_SBS_ComboBoxItem_Any_DUMMY"; }

    public virtual string SBS_ComboBoxItem_Any_NoParent { get => @"DUMMY_SBS_ComboBoxItem_Any_NoParent_DUMMY"; }


    public virtual string SBS_Label_Servers { get => @"DUMMY_SBS_Label_Servers_DUMMY"; }


    /// <summary>
    /// Nine difficulty labels. SBS_Label_Custom and SBS_Label_CustomDifficulty are different keys,
    /// 28 and 38 characters, so both can appear without clashing.
    /// </summary>
    public virtual string SBS_Label_Novice { get => @"DUMMY_SBS_Label_Novice_DUMMY"; }

    public virtual string SBS_Label_Normal { get => @"DUMMY_SBS_Label_Normal_DUMMY"; }

    public virtual string SBS_Label_Expert { get => @"DUMMY_SBS_Label_Expert_DUMMY"; }

    public virtual string SBS_Label_Custom { get => @"DUMMY_SBS_Label_Custom_DUMMY"; }

    public virtual string SBS_Label_Recruit { get => @"DUMMY_SBS_Label_Recruit_DUMMY"; }

    public virtual string SBS_Label_Regular { get => @"DUMMY_SBS_Label_Regular_DUMMY"; }

    public virtual string SBS_Label_Veteran { get => @"DUMMY_SBS_Label_Veteran_DUMMY"; }

    public virtual string SBS_Label_CustomDifficulty { get => @"DUMMY_SBS_Label_CustomDifficulty_DUMMY"; }

    public virtual string SBS_Label_Elite { get => @"DUMMY_SBS_Label_Elite_DUMMY"; }



    public virtual string SBS_Label_NoMods { get => @"DUMMY_SBS_Label_NoMods_DUMMY"; }



    /// <summary>
    /// The sort menu: one group header, then ten sort keys from DefaultSort to FreeSlots.
    /// SBS_MenuItem_GameType is a separate key from SBS_Label_GameType.
    /// </summary>
    public virtual string SBS_MenuItemGroupHeader_SortBy { get => @"DUMMY_SBS_MenuItemGroupHeader_SortBy_DUMMY"; }

    public virtual string SBS_MenuItem_DefaultSort { get => @"DUMMY_SBS_MenuItem_DefaultSort_DUMMY"; }

    public virtual string SBS_MenuItem_Ping { get => @"DUMMY_SBS_MenuItem_Ping_DUMMY"; }

    public virtual string SBS_MenuItem_ServerName { get => @"DUMMY_SBS_MenuItem_ServerName_DUMMY"; }

    public virtual string SBS_MenuItem_ServerState { get => @"DUMMY_SBS_MenuItem_ServerState_DUMMY"; }

    public virtual string SBS_MenuItem_GameType { get => @"DUMMY_SBS_MenuItem_GameType_DUMMY"; }

    public virtual string SBS_MenuItem_MissionName { get => @"DUMMY_SBS_MenuItem_MissionName_DUMMY"; }

    public virtual string SBS_MenuItem_RelativeFullness { get => @"DUMMY_SBS_MenuItem_RelativeFullness_DUMMY"; }

    public virtual string SBS_MenuItem_MaxPlayers { get => @"DUMMY_SBS_MenuItem_MaxPlayers_DUMMY"; }

    public virtual string SBS_MenuItem_CurrentPlayers { get => @"DUMMY_SBS_MenuItem_CurrentPlayers_DUMMY"; }

    public virtual string SBS_MenuItem_FreeSlots { get => @"DUMMY_SBS_MenuItem_FreeSlots_DUMMY"; }


    /// <summary>
    /// Sort-order header and its two choices: SBS_MenuItem_Ascending returns 34 characters and
    /// SBS_MenuItem_Descending 35.
    /// </summary>
    public virtual string SBS_MenuItemGroupHeader_SortOrder { get => @"DUMMY_SBS_MenuItemGroupHeader_SortOrder_DUMMY"; }

    public virtual string SBS_MenuItem_Ascending { get => @"DUMMY_SBS_MenuItem_Ascending_DUMMY"; }

    public virtual string SBS_MenuItem_Descending { get => @"DUMMY_SBS_MenuItem_Descending_DUMMY"; }


    /// <summary>
    /// Eleven server-state labels, from Unknown to MissionAborted. SBS_Label_Unknown and
    /// SBS_Label_Undefined are separate keys, 29 and 31 characters long.
    /// </summary>
    public virtual string SBS_Label_Unknown { get => @"DUMMY_SBS_Label_Unknown_DUMMY"; }

    public virtual string SBS_Label_Undefined { get => @"DUMMY_SBS_Label_Undefined_DUMMY"; }

    public virtual string SBS_Label_SelectingMission { get => @"DUMMY_SBS_Label_SelectingMission_DUMMY"; }

    public virtual string SBS_Label_EditingMission { get => @"DUMMY_SBS_Label_EditingMission_DUMMY"; }

    public virtual string SBS_Label_AssigningRoles { get => @"DUMMY_SBS_Label_AssigningRoles_DUMMY"; }

    public virtual string SBS_Label_SendingMission { get => @"DUMMY_SBS_Label_SendingMission_DUMMY"; }

    public virtual string SBS_Label_LoadingGame { get => @"DUMMY_SBS_Label_LoadingGame_DUMMY"; }

    public virtual string SBS_Label_Briefing { get => @"DUMMY_SBS_Label_Briefing_DUMMY"; }

    public virtual string SBS_Label_Playing { get => @"DUMMY_SBS_Label_Playing_DUMMY"; }

    public virtual string SBS_Label_Debriefing { get => @"DUMMY_SBS_Label_Debriefing_DUMMY"; }

    public virtual string SBS_Label_MissionAborted { get => @"DUMMY_SBS_Label_MissionAborted_DUMMY"; }



    /// <summary>
    /// Direct-connect dialog texts: window title, port label and optional-password label.
    /// SBS_Label_Port returns 26 characters.
    /// </summary>
    public virtual string SBS_WindowTitle_ConnectToTheServer { get => @"DUMMY_SBS_WindowTitle_ConnectToTheServer_DUMMY"; }

    public virtual string SBS_Label_Port { get => @"DUMMY_SBS_Label_Port_DUMMY"; }

    public virtual string SBS_Label_PasswordIfRequired { get => @"DUMMY_SBS_Label_PasswordIfRequired_DUMMY"; }

    /// <summary>
    /// The password window title here and SBS_Label_PasswordRequired further down are different
    /// keys that return different texts.
    /// </summary>
    public virtual string SBS_WindowTitle_PasswordRequired { get => @"DUMMY_SBS_WindowTitle_PasswordRequired_DUMMY"; }

    public virtual string SBS_Label_ThisServerRequiresAPasswordToJoin { get => @"DUMMY_SBS_Label_ThisServerRequiresAPasswordToJoin_DUMMY"; }

    public virtual string SBS_Label_Password { get => @"DUMMY_SBS_Label_Password_DUMMY"; }

    public virtual string SBS_Button_Connect { get => @"DUMMY_SBS_Button_Connect_DUMMY"; }

    /// <summary>
    /// The texts of a required-setting prompt: window title, two lines of message and two buttons.
    /// Each line is its own key, so the class supplies no joined message.
    /// </summary>
    public virtual string SBS_WindowTitle_BattleyeAntiCheatRequired { get => @"DUMMY_SBS_WindowTitle_BattleyeAntiCheatRequired_DUMMY"; }

    public virtual string SBS_Label_TheServerYouWantToJoinRequiresBattleyeToBeEnabled { get => @"DUMMY_SBS_Label_TheServerYouWantToJoinRequiresBattleyeToBeEnabled_DUMMY"; }

    public virtual string SBS_Label_DoYouWantToEnableItAutomatically { get => @"DUMMY_SBS_Label_DoYouWantToEnableItAutomatically_DUMMY"; }

    public virtual string SBS_Button_EnableBattleyeAndJoin { get => @"DUMMY_SBS_Button_EnableBattleyeAndJoin_DUMMY"; }

    public virtual string SBS_Button_CancelJoining { get => @"DUMMY_SBS_Button_CancelJoining_DUMMY"; }

    /// <summary>
    /// The file-patching window. The message for the setting having to be disabled is declared
    /// right below; the one for it having to be enabled appears much later as a separate key.
    /// </summary>
    public virtual string SBS_WindowTitle_FilePatchingRequired { get => @"DUMMY_SBS_WindowTitle_FilePatchingRequired_DUMMY"; }

    public virtual string SBS_Label_TheServerYouWantToJoinRequiresFilePatchingToBeDisabled { get => @"DUMMY_SBS_Label_TheServerYouWantToJoinRequiresFilePatchingToBeDisabled_DUMMY"; }

    public virtual string SBS_Label_AllowFilePatchingAndJoin { get => @"DUMMY_SBS_Label_AllowFilePatchingAndJoin_DUMMY"; }

    /// <summary>
    /// The longest tooltip key in this block. Its value follows the same rule and is its name's
    /// length plus 12.
    /// </summary>
    public virtual string SBS_Tooltip_ArmaDLCIsMissingYouCanStillJoinTheServerButYouMightExperienceLimitedAccessToSomeAssetsEGVehiclesOrWeapons { get => @"DUMMY_SBS_Tooltip_ArmaDLCIsMissingYouCanStillJoinTheServerButYouMightExperienceLimitedAccessToSomeAssetsEGVehiclesOrWeapons_DUMMY"; }

    public virtual string SBS_WindowTitle_Mods { get => @"DUMMY_SBS_WindowTitle_Mods_DUMMY"; }

    public virtual string SBS_Label_ThisServerUsesTheFollowingMods { get => @"DUMMY_SBS_Label_ThisServerUsesTheFollowingMods_DUMMY"; }

    /// <summary>
    /// Command button titles. SetupModsAndJoin, JoinOnly and Locked each have a _Description twin
    /// declared much later, which is 12 characters longer.
    /// </summary>
    public virtual string SBS_CommandButton_SetupSteamWorkshopMods { get => @"DUMMY_SBS_CommandButton_SetupSteamWorkshopMods_DUMMY"; }

    public virtual string SBS_CommandButton_SetupModsAndJoin { get => @"DUMMY_SBS_CommandButton_SetupModsAndJoin_DUMMY"; }

    public virtual string SBS_CommandButton_JoinOnly { get => @"DUMMY_SBS_CommandButton_JoinOnly_DUMMY"; }

    public virtual string SBS_CommandButton_Locked { get => @"DUMMY_SBS_CommandButton_Locked_DUMMY"; }

    public virtual string SBS_CommandButton_ModsAlreadyInYourListWillBeLoadedMissingModsWillBeSubscribedFirst { get => @"DUMMY_SBS_CommandButton_ModsAlreadyInYourListWillBeLoadedMissingModsWillBeSubscribedFirst_DUMMY"; }

    public virtual string SBS_CommandButton_OnlySubscribeMissingSteamWorkshopMods { get => @"DUMMY_SBS_CommandButton_OnlySubscribeMissingSteamWorkshopMods_DUMMY"; }

    public virtual string SBS_CommandButton_ModsWillNotBeLoadedAfterSubscription { get => @"DUMMY_SBS_CommandButton_ModsWillNotBeLoadedAfterSubscription_DUMMY"; }

    public virtual string SBS_CommandButton_ChangeModsInYourLibrary { get => @"DUMMY_SBS_CommandButton_ChangeModsInYourLibrary_DUMMY"; }

    public virtual string SBS_CommandButton_SwitchToTheLibraryToManuallyLoadOrUnloadModsWeCantProperlyIdentifyHere { get => @"DUMMY_SBS_CommandButton_SwitchToTheLibraryToManuallyLoadOrUnloadModsWeCantProperlyIdentifyHere_DUMMY"; }

    /// <summary>
    /// Five different keys in this class speak of mods not being required: this one,
    /// SBS_Label_TheServerDoesntRequireAnyMods, SBS_Label_NoModsRequired,
    /// SBS_Tooltip_Status_NoModsRequired and SBS_Label_NoMods. Each returns its own text.
    /// </summary>
    public virtual string SBS_Label_ThisServerDoesntRequireAnyMods { get => @"DUMMY_SBS_Label_ThisServerDoesntRequireAnyMods_DUMMY"; }

    public virtual string SBS_Label_ServerRequiresTheExactVersionOfMods { get => @"DUMMY_SBS_Label_ServerRequiresTheExactVersionOfMods_DUMMY"; }

    public virtual string SBS_Label_ServerMayAllowAdditionalMods { get => @"DUMMY_SBS_Label_ServerMayAllowAdditionalMods_DUMMY"; }

    public virtual string SBS_Label_WeWereUnableToSetupSomeModsManualChangeMightBeRequired { get => @"DUMMY_SBS_Label_WeWereUnableToSetupSomeModsManualChangeMightBeRequired_DUMMY"; }

    /// <summary>
    /// Restart window title, message and two buttons. SBS_Button_Cancel is distinct from
    /// SBS_Button_CancelJoining above.
    /// </summary>
    public virtual string SBS_WindowTitle_RestartGame { get => @"DUMMY_SBS_WindowTitle_RestartGame_DUMMY"; }

    public virtual string SBS_Label_TheAlreadyRunningGameNeedsToBeRestartedInOrderToLoadRequiredModsOnlyAndUnloadTheRest { get => @"DUMMY_SBS_Label_TheAlreadyRunningGameNeedsToBeRestartedInOrderToLoadRequiredModsOnlyAndUnloadTheRest_DUMMY"; }

    public virtual string SBS_Button_RestartGameAndJoin { get => @"DUMMY_SBS_Button_RestartGameAndJoin_DUMMY"; }

    public virtual string SBS_Button_Cancel { get => @"DUMMY_SBS_Button_Cancel_DUMMY"; }

    /// <summary>
    /// Three server flags: Dedicated, Monetized and Official. SBS_Label_Dedicated is a different
    /// key from SBS_CheckBox_ServerIsDedicated.
    /// </summary>
    public virtual string SBS_Label_Dedicated { get => @"DUMMY_SBS_Label_Dedicated_DUMMY"; }

    public virtual string SBS_Label_Monetized { get => @"DUMMY_SBS_Label_Monetized_DUMMY"; }

    public virtual string SBS_Label_Official { get => @"DUMMY_SBS_Label_Official_DUMMY"; }

    public virtual string SBS_Label_TheServerYouWantToJoinRequiresFilePatchingToBeEnabled { get => @"DUMMY_SBS_Label_TheServerYouWantToJoinRequiresFilePatchingToBeEnabled_DUMMY"; }

    /// <summary>
    /// Mod match states. SBS_Label_Subscribed is a different key from
    /// SBS_ActionQueue_State_Subscribed further down.
    /// </summary>
    public virtual string SBS_Label_Subscribed { get => @"DUMMY_SBS_Label_Subscribed_DUMMY"; }

    public virtual string SBS_Label_DataDoesNotMatch { get => @"DUMMY_SBS_Label_DataDoesNotMatch_DUMMY"; }

    public virtual string SBS_Label_Unsubscribed { get => @"DUMMY_SBS_Label_Unsubscribed_DUMMY"; }

    public virtual string SBS_Label_Unidentified { get => @"DUMMY_SBS_Label_Unidentified_DUMMY"; }



    /// <summary>
    /// Returns 33 characters. There is no format item, so no progress value is part of it.
    /// </summary>
    public virtual string SBS_Label_Calculating { get => @"DUMMY_SBS_Label_Calculating_DUMMY"; }


    /// <summary>
    /// Required and Additional tab headers, followed by labels describing each side.
    /// </summary>
    public virtual string SBS_TabHeader_Required { get => @"DUMMY_SBS_TabHeader_Required_DUMMY"; }

    public virtual string SBS_TabHeader_Additional { get => @"DUMMY_SBS_TabHeader_Additional_DUMMY"; }

    public virtual string SBS_Label_TheServerDoesntRequireAnyMods { get => @"DUMMY_SBS_Label_TheServerDoesntRequireAnyMods_DUMMY"; }

    public virtual string SBS_Label_TheModsRequiredByTheServer { get => @"DUMMY_SBS_Label_TheModsRequiredByTheServer_DUMMY"; }

    public virtual string SBS_Label_TheModsYouHaveCurrentlyLoaded { get => @"DUMMY_SBS_Label_TheModsYouHaveCurrentlyLoaded_DUMMY"; }

    public virtual string SBS_Label_ThisServerDoesntAllowAdditionalMods { get => @"DUMMY_SBS_Label_ThisServerDoesntAllowAdditionalMods_DUMMY"; }

    public virtual string SBS_Label_ThisServerAllowsAdditionalMods { get => @"DUMMY_SBS_Label_ThisServerAllowsAdditionalMods_DUMMY"; }

    /// <summary>
    /// The analytics checkbox label, plus a long explanation and a learn-more label as separate
    /// keys.
    /// </summary>
    public virtual string SBS_CheckBox_EnableAnalytics { get => @"DUMMY_SBS_CheckBox_EnableAnalytics_DUMMY"; }

    public virtual string SBS_Label_CollectingBasicAndAnonymousInformationAboutTheGameSuchAsGameSettingsEnabledModsFavoriteScenariosAndMoreHelpsUsUnderstandHowArma3IsBeingPlayed { get => @"DUMMY_SBS_Label_CollectingBasicAndAnonymousInformationAboutTheGameSuchAsGameSettingsEnabledModsFavoriteScenariosAndMoreHelpsUsUnderstandHowArma3IsBeingPlayed_DUMMY"; }

    public virtual string SBS_Label_LearnMoreAboutArma3Analytics { get => @"DUMMY_SBS_Label_LearnMoreAboutArma3Analytics_DUMMY"; }

    /// <summary>
    /// The labels from here to the sort label each have a single key and no twin.
    /// </summary>
    public virtual string SBS_Label_MightBeChangedForTheNextGame { get => @"DUMMY_SBS_Label_MightBeChangedForTheNextGame_DUMMY"; }

    public virtual string SBS_Label_YoursGameVersion { get => @"DUMMY_SBS_Label_YoursGameVersion_DUMMY"; }

    public virtual string SBS_Label_Mods { get => @"DUMMY_SBS_Label_Mods_DUMMY"; }

    /// <summary>
    /// The button texts for direct connect and new server, distinct from the long tooltip keys
    /// earlier.
    /// </summary>
    public virtual string SBS_Button_DirectConnect { get => @"DUMMY_SBS_Button_DirectConnect_DUMMY"; }

    public virtual string SBS_Button_NewServer { get => @"DUMMY_SBS_Button_NewServer_DUMMY"; }

    public virtual string SBS_TabHeader_Basic { get => @"DUMMY_SBS_TabHeader_Basic_DUMMY"; }

    public virtual string SBS_TabHeader_Advanced { get => @"DUMMY_SBS_TabHeader_Advanced_DUMMY"; }

    public virtual string SBS_Label_Sort { get => @"DUMMY_SBS_Label_Sort_DUMMY"; }

    /// <summary>
    /// Signature labels for mismatch and recognized signature. They return 41 and 38 characters.
    /// </summary>
    public virtual string SBS_Label_SignatureDoesNotMatch { get => @"DUMMY_SBS_Label_SignatureDoesNotMatch_DUMMY"; }

    public virtual string SBS_Label_RecognizedSignature { get => @"DUMMY_SBS_Label_RecognizedSignature_DUMMY"; }

    /// <summary>
    /// Three block-info texts, each holding no mod names.
    /// </summary>
    public virtual string SBS_BlockInfo_ServerRequiresYouToUseExactlyTheSameMods { get => @"DUMMY_SBS_BlockInfo_ServerRequiresYouToUseExactlyTheSameMods_DUMMY"; }

    public virtual string SBS_BlockInfo_ServerRequiresModSignaturesToBeVerified { get => @"DUMMY_SBS_BlockInfo_ServerRequiresModSignaturesToBeVerified_DUMMY"; }

    public virtual string SBS_BlockInfo_SetupFinished { get => @"DUMMY_SBS_BlockInfo_SetupFinished_DUMMY"; }

    public virtual string SBS_Label_SteamClientIsNotOnline { get => @"DUMMY_SBS_Label_SteamClientIsNotOnline_DUMMY"; }

    /// <summary>
    /// Two truncation labels, one for mods and one for signatures. Neither contains a count.
    /// </summary>
    public virtual string SBS_Label_ProtocolModsTruncated { get => @"DUMMY_SBS_Label_ProtocolModsTruncated_DUMMY"; }

    public virtual string SBS_Label_ProtocolSignaturesTruncated { get => @"DUMMY_SBS_Label_ProtocolSignaturesTruncated_DUMMY"; }

    /// <summary>
    /// SBS_Label_Loaded returns 28 characters and SBS_Label_NotLoaded 31.
    /// </summary>
    public virtual string SBS_Label_Loaded { get => @"DUMMY_SBS_Label_Loaded_DUMMY"; }

    public virtual string SBS_Label_NotLoaded { get => @"DUMMY_SBS_Label_NotLoaded_DUMMY"; }

    /// <summary>
    /// Nine status tooltips, from VersionMismatch to NoModsRequired, each a separate key under
    /// SBS_Tooltip_Status_.
    /// </summary>
    public virtual string SBS_Tooltip_Status_VersionMismatch { get => @"DUMMY_SBS_Tooltip_Status_VersionMismatch_DUMMY"; }

    public virtual string SBS_Tooltip_Status_FilePatchingMismatch { get => @"DUMMY_SBS_Tooltip_Status_FilePatchingMismatch_DUMMY"; }

    public virtual string SBS_Tooltip_Status_PartialDataMatch { get => @"DUMMY_SBS_Tooltip_Status_PartialDataMatch_DUMMY"; }

    public virtual string SBS_Tooltip_Status_PartialDataMismatch { get => @"DUMMY_SBS_Tooltip_Status_PartialDataMismatch_DUMMY"; }

    public virtual string SBS_Tooltip_Status_AdditionalDataForPartialData { get => @"DUMMY_SBS_Tooltip_Status_AdditionalDataForPartialData_DUMMY"; }

    public virtual string SBS_Tooltip_Status_DataMatchForSameData { get => @"DUMMY_SBS_Tooltip_Status_DataMatchForSameData_DUMMY"; }

    public virtual string SBS_Tooltip_Status_DataMismatchForSameData { get => @"DUMMY_SBS_Tooltip_Status_DataMismatchForSameData_DUMMY"; }

    public virtual string SBS_Tooltip_Status_UnknownState { get => @"DUMMY_SBS_Tooltip_Status_UnknownState_DUMMY"; }

    public virtual string SBS_Tooltip_Status_NoModsRequired { get => @"DUMMY_SBS_Tooltip_Status_NoModsRequired_DUMMY"; }

    public virtual string SBS_Label_HashMatch { get => @"DUMMY_SBS_Label_HashMatch_DUMMY"; }

    public virtual string SBS_Label_StatusNotAllowed { get => @"DUMMY_SBS_Label_StatusNotAllowed_DUMMY"; }

    /// <summary>
    /// One of four lock-related keys: SBS_Button_ServerIsLocked, SBS_Button_Locked,
    /// SBS_CommandButton_Locked and SBS_Tooltip_ServerLocked, with values of 37, 29, 36 and 36
    /// characters.
    /// </summary>
    public virtual string SBS_Button_ServerIsLocked { get => @"DUMMY_SBS_Button_ServerIsLocked_DUMMY"; }

    /// <summary>
    /// _Description twins of three command buttons declared earlier. Each is exactly 12 characters
    /// longer than its title, the length of _Description.
    /// </summary>
    public virtual string SBS_CommandButton_SetupModsAndJoin_Description { get => @"DUMMY_SBS_CommandButton_SetupModsAndJoin_Description_DUMMY"; }

    public virtual string SBS_CommandButton_JoinOnly_Description { get => @"DUMMY_SBS_CommandButton_JoinOnly_Description_DUMMY"; }

    public virtual string SBS_CommandButton_Locked_Description { get => @"DUMMY_SBS_CommandButton_Locked_Description_DUMMY"; }


 
    public virtual string SBS_Tooltip_ServerInUnit { get => @"DUMMY_SBS_Tooltip_ServerInUnit_DUMMY"; }

    public virtual string SBS_Tooltip_ServerLocked { get => @"DUMMY_SBS_Tooltip_ServerLocked_DUMMY"; }


    /// <summary>
    /// Missing-content warnings. The WithApex variant is a separate key, 8 characters longer.
    /// </summary>
    public virtual string SBS_Label_SomeDlcsAreMissingWarning { get => @"DUMMY_SBS_Label_SomeDlcsAreMissingWarning_DUMMY"; }

    public virtual string SBS_Label_SomeDlcsAreMissingWarningWithApex { get => @"DUMMY_SBS_Label_SomeDlcsAreMissingWarningWithApex_DUMMY"; }

    public virtual string SBS_Label_SomeApexRequired { get => @"DUMMY_SBS_Label_SomeApexRequired_DUMMY"; }

    public virtual string SBS_Label_RequiredApexContent { get => @"DUMMY_SBS_Label_RequiredApexContent_DUMMY"; }


    /// <summary>
    /// Two positive and negative pairs for the mods window: protected or not, and passworded or
    /// not.
    /// </summary>
    public virtual string SBS_ModWin_LabelProtected { get => @"DUMMY_SBS_ModWin_LabelProtected_DUMMY"; }

    public virtual string SBS_ModWin_LabelNotProtected { get => @"DUMMY_SBS_ModWin_LabelNotProtected_DUMMY"; }

    public virtual string SBS_ModWin_LabelPassworded { get => @"DUMMY_SBS_ModWin_LabelPassworded_DUMMY"; }

    public virtual string SBS_ModWin_LabelNotPassworded { get => @"DUMMY_SBS_ModWin_LabelNotPassworded_DUMMY"; }



    public virtual string SBS_ModWin_Label_TheseModsHaveToBeDownloaded { get => @"DUMMY_SBS_ModWin_Label_TheseModsHaveToBeDownloaded_DUMMY"; }



    /// <summary>
    /// Five action-queue states: Subscribed, Waiting, Downloading, Downloaded and Installed.
    /// SBS_ActionQueue_State_Waiting returns 41 characters.
    /// </summary>
    public virtual string SBS_ActionQueue_State_Subscribed { get => @"DUMMY_SBS_ActionQueue_State_Subscribed_DUMMY"; }

    public virtual string SBS_ActionQueue_State_Waiting { get => @"DUMMY_SBS_ActionQueue_State_Waiting_DUMMY"; }

    public virtual string SBS_ActionQueue_State_Downloading { get => @"DUMMY_SBS_ActionQueue_State_Downloading_DUMMY"; }

    public virtual string SBS_ActionQueue_State_Downloaded { get => @"DUMMY_SBS_ActionQueue_State_Downloaded_DUMMY"; }

    public virtual string SBS_ActionQueue_State_Installed { get => @"DUMMY_SBS_ActionQueue_State_Installed_DUMMY"; }

    public virtual string SBS_Label_BattlEyeProtected { get => @"DUMMY_SBS_Label_BattlEyeProtected_DUMMY"; }

    public virtual string SBS_Label_PasswordRequired { get => @"DUMMY_SBS_Label_PasswordRequired_DUMMY"; }



    /// <summary>
    /// SBS_Button_ShowMore and SBS_Button_ShowLess both return 31 characters and differ in content;
    /// SBS_Button_Refresh returns 30.
    /// </summary>
    public virtual string SBS_Button_ShowMore { get => @"DUMMY_SBS_Button_ShowMore_DUMMY"; }

    public virtual string SBS_Button_Refresh { get => @"DUMMY_SBS_Button_Refresh_DUMMY"; }

    public virtual string SBS_Button_ShowLess { get => @"DUMMY_SBS_Button_ShowLess_DUMMY"; }



    public virtual string SBS_Tooltip_SteamWorkshopEnabled { get => @"DUMMY_SBS_Tooltip_SteamWorkshopEnabled_DUMMY"; }


    /// <summary>
    /// Group headers for the server detail view. RequiredMods and AdditionalMods each have an
    /// empty-group label right after them; NotAllowedMods has none.
    /// </summary>
    public virtual string SBS_GroupHeader_DlcsUsedByServer { get => @"DUMMY_SBS_GroupHeader_DlcsUsedByServer_DUMMY"; }



    public virtual string SBS_GroupHeader_RequiredMods { get => @"DUMMY_SBS_GroupHeader_RequiredMods_DUMMY"; }

    public virtual string SBS_Label_NoModsRequired { get => @"DUMMY_SBS_Label_NoModsRequired_DUMMY"; }



    public virtual string SBS_GroupHeader_AdditionalMods { get => @"DUMMY_SBS_GroupHeader_AdditionalMods_DUMMY"; }

    public virtual string SBS_Label_NoModsHere { get => @"DUMMY_SBS_Label_NoModsHere_DUMMY"; }

    public virtual string SBS_GroupHeader_NotAllowedMods { get => @"DUMMY_SBS_GroupHeader_NotAllowedMods_DUMMY"; }


    /// <summary>
    /// SBS_Button_LoadAll returns 30 characters and SBS_Button_IgnoreAll 32.
    /// </summary>
    public virtual string SBS_Button_LoadAll { get => @"DUMMY_SBS_Button_LoadAll_DUMMY"; }

    public virtual string SBS_Button_IgnoreAll { get => @"DUMMY_SBS_Button_IgnoreAll_DUMMY"; }


    /// <summary>
    /// The copy-to-clipboard menu item returns 50 characters. The copied message and its header are
    /// two further separate keys, and none of the three holds the server info itself.
    /// </summary>
    public virtual string SBS_MenuItem_CopyServerInfoToClipboard { get => @"DUMMY_SBS_MenuItem_CopyServerInfoToClipboard_DUMMY"; }

    public virtual string SBS_Message_ServerInfoCopied { get => @"DUMMY_SBS_Message_ServerInfoCopied_DUMMY"; }

    public virtual string SBS_Message_ServerInfoCopiedHeader { get => @"DUMMY_SBS_Message_ServerInfoCopiedHeader_DUMMY"; }


    /// <summary>
    /// The server browser's filter hint returns 30 characters and is separate from the hint near
    /// the top of this block.
    /// </summary>
    public virtual string SBS_Hint_FilterBox { get => @"DUMMY_SBS_Hint_FilterBox_DUMMY"; }


    /// <summary>
    /// News buttons sit here, apart from the other News_ keys near the top and at the end of the
    /// class.
    /// </summary>
    public virtual string News_Button_MarkAllAsRead { get => @"DUMMY_News_Button_MarkAllAsRead_DUMMY"; }

    public virtual string News_Button_Read { get => @"DUMMY_News_Button_Read_DUMMY"; }


    /// <summary>
    /// The Units group begins here. Units_FindUnit returns 26 characters and Units_SlotAvailable
    /// 31.
    /// </summary>
    public virtual string Units_FindUnit { get => @"DUMMY_Units_FindUnit_DUMMY"; }

    public virtual string Units_SlotAvailable { get => @"DUMMY_Units_SlotAvailable_DUMMY"; }


    public virtual string Units_ShowServers { get => @"DUMMY_Units_ShowServers_DUMMY"; }


    public virtual string Units_ShowWebsite { get => @"DUMMY_Units_ShowWebsite_DUMMY"; }


    public virtual string Units_ShowUnitPage { get => @"DUMMY_Units_ShowUnitPage_DUMMY"; }

    public virtual string Units_PreselectUnitCheckTooltip { get => @"DUMMY_Units_PreselectUnitCheckTooltip_DUMMY"; }

    /// <summary>
    /// Header and sub-line for a load failure, following the same split as the corruption reasons.
    /// </summary>
    public virtual string Units_UnableToLoadErrorHeader { get => @"DUMMY_Units_UnableToLoadErrorHeader_DUMMY"; }

    public virtual string Units_UnableToLoadErrorSub { get => @"DUMMY_Units_UnableToLoadErrorSub_DUMMY"; }


    public virtual string Units_UseSameUnitCheckBox { get => @"DUMMY_Units_UseSameUnitCheckBox_DUMMY"; }

    public virtual string Units_PlayWithoutUnit { get => @"DUMMY_Units_PlayWithoutUnit_DUMMY"; }

    public virtual string Units_NoUnitMenuItem { get => @"DUMMY_Units_NoUnitMenuItem_DUMMY"; }


    /// <summary>
    /// Four texts for the not-connected state: header, description, button and link.
    /// </summary>
    public virtual string Units_NotConnectedHeader { get => @"DUMMY_Units_NotConnectedHeader_DUMMY"; }

    public virtual string Units_NotConnectedDescription { get => @"DUMMY_Units_NotConnectedDescription_DUMMY"; }

    public virtual string Units_NotConnectedButtonText { get => @"DUMMY_Units_NotConnectedButtonText_DUMMY"; }

    public virtual string Units_NotConnectedLinkText { get => @"DUMMY_Units_NotConnectedLinkText_DUMMY"; }


    /// <summary>
    /// Dashboard texts. Dashboard_MyUnits returns 29 characters. The two Acquiring entries are
    /// progress texts with no count inside.
    /// </summary>
    public virtual string Dashboard_ShowOnWebGenericTooltip { get => @"DUMMY_Dashboard_ShowOnWebGenericTooltip_DUMMY"; }


    public virtual string Dashboard_LatestReports { get => @"DUMMY_Dashboard_LatestReports_DUMMY"; }

    public virtual string Dashboard_MyUnits { get => @"DUMMY_Dashboard_MyUnits_DUMMY"; }

    public virtual string Dashboard_StayInTouch { get => @"DUMMY_Dashboard_StayInTouch_DUMMY"; }

    public virtual string Dashboard_AcquiringLatestReports { get => @"DUMMY_Dashboard_AcquiringLatestReports_DUMMY"; }

    public virtual string Dashboard_AcquiringUnitsData { get => @"DUMMY_Dashboard_AcquiringUnitsData_DUMMY"; }


    /// <summary>
    /// The full install message and its BeforeName and AfterName parts are three separate texts.
    /// The class does not join the parts, and none of them has a format item for the name.
    /// </summary>
    public virtual string Notification_Message_ModWasInstalled { get => @"DUMMY_Notification_Message_ModWasInstalled_DUMMY"; }

    public virtual string Notification_Message_ModWasInstalled_BeforeName { get => @"DUMMY_Notification_Message_ModWasInstalled_BeforeName_DUMMY"; }

    public virtual string Notification_Message_ModWasInstalled_AfterName { get => @"DUMMY_Notification_Message_ModWasInstalled_AfterName_DUMMY"; }


    /// <summary>
    /// The load-mod action link and four navigation tooltips. Notification_Tooltip_Next returns 37
    /// characters.
    /// </summary>
    public virtual string Notification_ActionLink_LoadMod { get => @"DUMMY_Notification_ActionLink_LoadMod_DUMMY"; }

    public virtual string Notification_Tooltip_Previous { get => @"DUMMY_Notification_Tooltip_Previous_DUMMY"; }

    public virtual string Notification_Tooltip_Next { get => @"DUMMY_Notification_Tooltip_Next_DUMMY"; }

    public virtual string Notification_Tooltip_Close { get => @"DUMMY_Notification_Tooltip_Close_DUMMY"; }

    public virtual string Notification_Tooltip_CloseAll { get => @"DUMMY_Notification_Tooltip_CloseAll_DUMMY"; }


    /// <summary>
    /// Mod buttons for repair, open folder, copy as local mod and copy to folder. Mod_Button_Repair
    /// returns 29 characters.
    /// </summary>
    public virtual string Mod_Button_Repair { get => @"DUMMY_Mod_Button_Repair_DUMMY"; }

    public virtual string Mod_Button_OpenFolderInWindowExplorer { get => @"DUMMY_Mod_Button_OpenFolderInWindowExplorer_DUMMY"; }


    public virtual string Mod_Button_CopyAsLocalMod { get => @"DUMMY_Mod_Button_CopyAsLocalMod_DUMMY"; }

    public virtual string Mod_Button_CopyToFolder { get => @"DUMMY_Mod_Button_CopyToFolder_DUMMY"; }

    public virtual string Mod_Tooltip_MoreOptionsButtons { get => @"DUMMY_Mod_Tooltip_MoreOptionsButtons_DUMMY"; }


    /// <summary>
    /// Returns 36 characters; it is the only Generic_Button_ key.
    /// </summary>
    public virtual string Generic_Button_CloseGame { get => @"DUMMY_Generic_Button_CloseGame_DUMMY"; }


    public virtual string Parameters_Tooltip_CommandLineTooltip { get => @"DUMMY_Parameters_Tooltip_CommandLineTooltip_DUMMY"; }

    /// <summary>
    /// Returns 37 characters, and is the one file-dialog filter key outside the Parameter_ and
    /// CrashReport_ groups.
    /// </summary>
    public virtual string FileDialog_AllFilesFilter { get => @"DUMMY_FileDialog_AllFilesFilter_DUMMY"; }


    /// <summary>
    /// Parameters page texts: two tabs, the active-count tooltip, favorite controls, the filter
    /// hint and restore buttons.
    /// </summary>
    public virtual string Parameters_Tab_Favorites { get => @"DUMMY_Parameters_Tab_Favorites_DUMMY"; }

    public virtual string Parameters_Tab_AllParameters { get => @"DUMMY_Parameters_Tab_AllParameters_DUMMY"; }

    /// <summary>
    /// Holds no format item, so an active-parameter count is not part of the returned text.
    /// </summary>
    public virtual string Parameters_Tooltip_NumberOfActiveParameters { get => @"DUMMY_Parameters_Tooltip_NumberOfActiveParameters_DUMMY"; }


    public virtual string Parameters_Tooltip_AddFavorite { get => @"DUMMY_Parameters_Tooltip_AddFavorite_DUMMY"; }

    public virtual string Parameters_Tooltip_RemoveFavorite { get => @"DUMMY_Parameters_Tooltip_RemoveFavorite_DUMMY"; }

    public virtual string Parameters_Hint_FilterBox { get => @"DUMMY_Parameters_Hint_FilterBox_DUMMY"; }

    public virtual string Parameters_Button_RestoreDefaults { get => @"DUMMY_Parameters_Button_RestoreDefaults_DUMMY"; }


    public virtual string Parameters_Label_NoFavoriteParameters { get => @"DUMMY_Parameters_Label_NoFavoriteParameters_DUMMY"; }

    public virtual string Parameters_Button_RestoreFavs { get => @"DUMMY_Parameters_Button_RestoreFavs_DUMMY"; }


    /// <summary>
    /// Six parameter group display names, from Basic to Compatibility.
    /// Parameter_Group_Basic_DisplayName returns 45 characters.
    /// </summary>
    public virtual string Parameter_Group_Basic_DisplayName { get => @"DUMMY_Parameter_Group_Basic_DisplayName_DUMMY"; }

    public virtual string Parameter_Group_Advanced_DisplayName { get => @"DUMMY_Parameter_Group_Advanced_DisplayName_DUMMY"; }

    public virtual string Parameter_Group_Client_DisplayName { get => @"DUMMY_Parameter_Group_Client_DisplayName_DUMMY"; }

    public virtual string Parameter_Group_Host_DisplayName { get => @"DUMMY_Parameter_Group_Host_DisplayName_DUMMY"; }

    public virtual string Parameter_Group_Author_DisplayName { get => @"DUMMY_Parameter_Group_Author_DisplayName_DUMMY"; }

    public virtual string Parameter_Group_Compatibility_DisplayName { get => @"DUMMY_Parameter_Group_Compatibility_DisplayName_DUMMY"; }



    public virtual string Parameters_Label_CancelSearch { get => @"DUMMY_Parameters_Label_CancelSearch_DUMMY"; }

    public virtual string Parameters_Button_CancelSearch { get => @"DUMMY_Parameters_Button_CancelSearch_DUMMY"; }



    /// <summary>
    /// From here, each parameter gets a _DisplayName and then a _Description. Both suffixes have
    /// eleven characters, so the two texts of one parameter have the same length: 42 each for
    /// Parameter_Nosplash_.
    /// </summary>
    public virtual string Parameter_Platform_DisplayName { get => @"DUMMY_Parameter_Platform_DisplayName_DUMMY"; }

    public virtual string Parameter_Platform_Description { get => @"DUMMY_Parameter_Platform_Description_DUMMY"; }

    public virtual string Parameter_Mod_DisplayName { get => @"DUMMY_Parameter_Mod_DisplayName_DUMMY"; }

    public virtual string Parameter_Mod_Description { get => @"DUMMY_Parameter_Mod_Description_DUMMY"; }

    public virtual string Parameter_Skipintro_DisplayName { get => @"DUMMY_Parameter_Skipintro_DisplayName_DUMMY"; }

    public virtual string Parameter_Skipintro_Description { get => @"DUMMY_Parameter_Skipintro_Description_DUMMY"; }

    public virtual string Parameter_Nosplash_DisplayName { get => @"DUMMY_Parameter_Nosplash_DisplayName_DUMMY"; }

    public virtual string Parameter_Nosplash_Description { get => @"DUMMY_Parameter_Nosplash_Description_DUMMY"; }

    public virtual string Parameter_Window_DisplayName { get => @"DUMMY_Parameter_Window_DisplayName_DUMMY"; }

    public virtual string Parameter_Window_Description { get => @"DUMMY_Parameter_Window_Description_DUMMY"; }

    public virtual string Parameter_Name_DisplayName { get => @"DUMMY_Parameter_Name_DisplayName_DUMMY"; }

    public virtual string Parameter_Name_Description { get => @"DUMMY_Parameter_Name_Description_DUMMY"; }

    public virtual string Parameter_Unit_DisplayName { get => @"DUMMY_Parameter_Unit_DisplayName_DUMMY"; }

    public virtual string Parameter_Unit_Description { get => @"DUMMY_Parameter_Unit_Description_DUMMY"; }

    public virtual string Parameter_Mission_DisplayName { get => @"DUMMY_Parameter_Mission_DisplayName_DUMMY"; }

    public virtual string Parameter_Mission_Description { get => @"DUMMY_Parameter_Mission_Description_DUMMY"; }

    /// <summary>
    /// One of three parameter file-filter keys, for Mission, Par and Cfg. It returns 47 characters.
    /// </summary>
    public virtual string Parameter_Mission_MissionFileFilter { get => @"DUMMY_Parameter_Mission_MissionFileFilter_DUMMY"; }

    public virtual string Parameter_CommandLine_DisplayName { get => @"DUMMY_Parameter_CommandLine_DisplayName_DUMMY"; }

    public virtual string Parameter_CommandLine_Description { get => @"DUMMY_Parameter_CommandLine_Description_DUMMY"; }


    /// <summary>
    /// The CommandLine parameter is the only one with an extra _Note entry besides its two usual
    /// texts.
    /// </summary>
    public virtual string Parameter_CommandLine_Note { get => @"DUMMY_Parameter_CommandLine_Note_DUMMY"; }


    public virtual string Parameter_Par_DisplayName { get => @"DUMMY_Parameter_Par_DisplayName_DUMMY"; }

    public virtual string Parameter_Par_Description { get => @"DUMMY_Parameter_Par_Description_DUMMY"; }

    public virtual string Parameter_Par_ParameterFileFilter { get => @"DUMMY_Parameter_Par_ParameterFileFilter_DUMMY"; }

    public virtual string Parameter_Checksignatures_DisplayName { get => @"DUMMY_Parameter_Checksignatures_DisplayName_DUMMY"; }

    public virtual string Parameter_Checksignatures_Description { get => @"DUMMY_Parameter_Checksignatures_Description_DUMMY"; }

    public virtual string Parameter_Cpucount_DisplayName { get => @"DUMMY_Parameter_Cpucount_DisplayName_DUMMY"; }

    public virtual string Parameter_Cpucount_Description { get => @"DUMMY_Parameter_Cpucount_Description_DUMMY"; }

    public virtual string Parameter_Exthreads_DisplayName { get => @"DUMMY_Parameter_Exthreads_DisplayName_DUMMY"; }

    public virtual string Parameter_Exthreads_Description { get => @"DUMMY_Parameter_Exthreads_Description_DUMMY"; }

    /// <summary>
    /// Malloc and Maxmem are the only parameters with 64-suffixed variants. The DisplayName64 value
    /// is two characters longer: 42 against 40 here.
    /// </summary>
    public virtual string Parameter_Malloc_DisplayName { get => @"DUMMY_Parameter_Malloc_DisplayName_DUMMY"; }

    public virtual string Parameter_Malloc_DisplayName64 { get => @"DUMMY_Parameter_Malloc_DisplayName64_DUMMY"; }

    public virtual string Parameter_Malloc_Description { get => @"DUMMY_Parameter_Malloc_Description_DUMMY"; }

    public virtual string Parameter_Enableht_DisplayName { get => @"DUMMY_Parameter_Enableht_DisplayName_DUMMY"; }

    public virtual string Parameter_Enableht_Description { get => @"DUMMY_Parameter_Enableht_Description_DUMMY"; }

    /// <summary>
    /// Maxmem has four entries, since its description also has a 64 variant.
    /// Parameter_Maxmem_Description64 returns 42 characters.
    /// </summary>
    public virtual string Parameter_Maxmem_DisplayName { get => @"DUMMY_Parameter_Maxmem_DisplayName_DUMMY"; }

    public virtual string Parameter_Maxmem_DisplayName64 { get => @"DUMMY_Parameter_Maxmem_DisplayName64_DUMMY"; }

    public virtual string Parameter_Maxmem_Description { get => @"DUMMY_Parameter_Maxmem_Description_DUMMY"; }

    public virtual string Parameter_Maxmem_Description64 { get => @"DUMMY_Parameter_Maxmem_Description64_DUMMY"; }

    public virtual string Parameter_Maxvram_DisplayName { get => @"DUMMY_Parameter_Maxvram_DisplayName_DUMMY"; }

    public virtual string Parameter_Maxvram_Description { get => @"DUMMY_Parameter_Maxvram_Description_DUMMY"; }

    public virtual string Parameter_Filepatching_DisplayName { get => @"DUMMY_Parameter_Filepatching_DisplayName_DUMMY"; }

    public virtual string Parameter_Filepatching_Description { get => @"DUMMY_Parameter_Filepatching_Description_DUMMY"; }

    public virtual string Parameter_Nologs_DisplayName { get => @"DUMMY_Parameter_Nologs_DisplayName_DUMMY"; }

    public virtual string Parameter_Nologs_Description { get => @"DUMMY_Parameter_Nologs_Description_DUMMY"; }

    public virtual string Parameter_World_DisplayName { get => @"DUMMY_Parameter_World_DisplayName_DUMMY"; }

    public virtual string Parameter_World_Description { get => @"DUMMY_Parameter_World_Description_DUMMY"; }

    public virtual string Parameter_Profiles_DisplayName { get => @"DUMMY_Parameter_Profiles_DisplayName_DUMMY"; }

    public virtual string Parameter_Profiles_Description { get => @"DUMMY_Parameter_Profiles_Description_DUMMY"; }

    public virtual string Parameter_Connect_DisplayName { get => @"DUMMY_Parameter_Connect_DisplayName_DUMMY"; }

    public virtual string Parameter_Connect_Description { get => @"DUMMY_Parameter_Connect_Description_DUMMY"; }

    public virtual string Parameter_Port_DisplayName { get => @"DUMMY_Parameter_Port_DisplayName_DUMMY"; }

    public virtual string Parameter_Port_Description { get => @"DUMMY_Parameter_Port_Description_DUMMY"; }

    public virtual string Parameter_Password_DisplayName { get => @"DUMMY_Parameter_Password_DisplayName_DUMMY"; }

    public virtual string Parameter_Password_Description { get => @"DUMMY_Parameter_Password_Description_DUMMY"; }

    public virtual string Parameter_Host_DisplayName { get => @"DUMMY_Parameter_Host_DisplayName_DUMMY"; }

    public virtual string Parameter_Host_Description { get => @"DUMMY_Parameter_Host_Description_DUMMY"; }

    public virtual string Parameter_Server_DisplayName { get => @"DUMMY_Parameter_Server_DisplayName_DUMMY"; }

    public virtual string Parameter_Server_Description { get => @"DUMMY_Parameter_Server_Description_DUMMY"; }

    public virtual string Parameter_Servermod_DisplayName { get => @"DUMMY_Parameter_Servermod_DisplayName_DUMMY"; }

    public virtual string Parameter_Servermod_Description { get => @"DUMMY_Parameter_Servermod_Description_DUMMY"; }

    public virtual string Parameter_ServerPort_DisplayName { get => @"DUMMY_Parameter_ServerPort_DisplayName_DUMMY"; }

    public virtual string Parameter_ServerPort_Description { get => @"DUMMY_Parameter_ServerPort_Description_DUMMY"; }

    public virtual string Parameter_Pid_DisplayName { get => @"DUMMY_Parameter_Pid_DisplayName_DUMMY"; }

    public virtual string Parameter_Pid_Description { get => @"DUMMY_Parameter_Pid_Description_DUMMY"; }

    public virtual string Parameter_Ranking_DisplayName { get => @"DUMMY_Parameter_Ranking_DisplayName_DUMMY"; }

    public virtual string Parameter_Ranking_Description { get => @"DUMMY_Parameter_Ranking_Description_DUMMY"; }

    public virtual string Parameter_Netlog_DisplayName { get => @"DUMMY_Parameter_Netlog_DisplayName_DUMMY"; }

    public virtual string Parameter_Netlog_Description { get => @"DUMMY_Parameter_Netlog_Description_DUMMY"; }

    public virtual string Parameter_Cfg_DisplayName { get => @"DUMMY_Parameter_Cfg_DisplayName_DUMMY"; }

    public virtual string Parameter_Cfg_Description { get => @"DUMMY_Parameter_Cfg_Description_DUMMY"; }

    public virtual string Parameter_Cfg_ConfigFileFilter { get => @"DUMMY_Parameter_Cfg_ConfigFileFilter_DUMMY"; }

    public virtual string Parameter_Config_DisplayName { get => @"DUMMY_Parameter_Config_DisplayName_DUMMY"; }

    public virtual string Parameter_Config_Description { get => @"DUMMY_Parameter_Config_Description_DUMMY"; }

    public virtual string Parameter_Bepath_DisplayName { get => @"DUMMY_Parameter_Bepath_DisplayName_DUMMY"; }

    public virtual string Parameter_Bepath_Description { get => @"DUMMY_Parameter_Bepath_Description_DUMMY"; }

    public virtual string Parameter_Ip_DisplayName { get => @"DUMMY_Parameter_Ip_DisplayName_DUMMY"; }

    public virtual string Parameter_Ip_Description { get => @"DUMMY_Parameter_Ip_Description_DUMMY"; }

    public virtual string Parameter_Client_DisplayName { get => @"DUMMY_Parameter_Client_DisplayName_DUMMY"; }

    public virtual string Parameter_Client_Description { get => @"DUMMY_Parameter_Client_Description_DUMMY"; }

    public virtual string Parameter_Loadmissiontomemory_DisplayName { get => @"DUMMY_Parameter_Loadmissiontomemory_DisplayName_DUMMY"; }

    public virtual string Parameter_Loadmissiontomemory_Description { get => @"DUMMY_Parameter_Loadmissiontomemory_Description_DUMMY"; }

    public virtual string Parameter_Buldozer_DisplayName { get => @"DUMMY_Parameter_Buldozer_DisplayName_DUMMY"; }

    public virtual string Parameter_Buldozer_Description { get => @"DUMMY_Parameter_Buldozer_Description_DUMMY"; }

    public virtual string Parameter_Init_DisplayName { get => @"DUMMY_Parameter_Init_DisplayName_DUMMY"; }

    public virtual string Parameter_Init_Description { get => @"DUMMY_Parameter_Init_Description_DUMMY"; }

    public virtual string Parameter_Donothing_DisplayName { get => @"DUMMY_Parameter_Donothing_DisplayName_DUMMY"; }

    public virtual string Parameter_Donothing_Description { get => @"DUMMY_Parameter_Donothing_Description_DUMMY"; }

    public virtual string Parameter_Nopause_DisplayName { get => @"DUMMY_Parameter_Nopause_DisplayName_DUMMY"; }

    public virtual string Parameter_Nopause_Description { get => @"DUMMY_Parameter_Nopause_Description_DUMMY"; }

    public virtual string Parameter_Nosound_DisplayName { get => @"DUMMY_Parameter_Nosound_DisplayName_DUMMY"; }

    public virtual string Parameter_Nosound_Description { get => @"DUMMY_Parameter_Nosound_Description_DUMMY"; }

    public virtual string Parameter_Noland_DisplayName { get => @"DUMMY_Parameter_Noland_DisplayName_DUMMY"; }

    public virtual string Parameter_Noland_Description { get => @"DUMMY_Parameter_Noland_Description_DUMMY"; }

    public virtual string Parameter_Showscripterrors_DisplayName { get => @"DUMMY_Parameter_Showscripterrors_DisplayName_DUMMY"; }

    public virtual string Parameter_Showscripterrors_Description { get => @"DUMMY_Parameter_Showscripterrors_Description_DUMMY"; }

    public virtual string Parameter_Autotest_DisplayName { get => @"DUMMY_Parameter_Autotest_DisplayName_DUMMY"; }

    public virtual string Parameter_Autotest_Description { get => @"DUMMY_Parameter_Autotest_Description_DUMMY"; }

    public virtual string Parameter_Beta_DisplayName { get => @"DUMMY_Parameter_Beta_DisplayName_DUMMY"; }

    public virtual string Parameter_Beta_Description { get => @"DUMMY_Parameter_Beta_Description_DUMMY"; }

    public virtual string Parameter_Nocb_DisplayName { get => @"DUMMY_Parameter_Nocb_DisplayName_DUMMY"; }

    public virtual string Parameter_Nocb_Description { get => @"DUMMY_Parameter_Nocb_Description_DUMMY"; }

    /// <summary>
    /// HugePages is the last display-name and description pair in the parameter block.
    /// </summary>
    public virtual string Parameter_HugePages_DisplayName { get => @"DUMMY_Parameter_HugePages_DisplayName_DUMMY"; }

    public virtual string Parameter_HugePages_Description { get => @"DUMMY_Parameter_HugePages_Description_DUMMY"; }


    /// <summary>
    /// Extension info texts. ExtensionInfo_32bit and ExtensionInfo_64bit return 31 characters each.
    /// The Flag entries are declared 64 first, then 32, the reverse of the other pairs.
    /// </summary>
    public virtual string ExtensionInfo_32bit { get => @"DUMMY_ExtensionInfo_32bit_DUMMY"; }

    public virtual string ExtensionInfo_64bit { get => @"DUMMY_ExtensionInfo_64bit_DUMMY"; }

    public virtual string ExtensionInfo_None { get => @"DUMMY_ExtensionInfo_None_DUMMY"; }

    public virtual string ExtensionInfo_Default32bit { get => @"DUMMY_ExtensionInfo_Default32bit_DUMMY"; }

    public virtual string ExtensionInfo_Default64bit { get => @"DUMMY_ExtensionInfo_Default64bit_DUMMY"; }

    public virtual string ExtensionInfo_ExtensionsLabel { get => @"DUMMY_ExtensionInfo_ExtensionsLabel_DUMMY"; }

    public virtual string ExtensionInfo_Flag64bitOnly { get => @"DUMMY_ExtensionInfo_Flag64bitOnly_DUMMY"; }

    public virtual string ExtensionInfo_Flag32bitOnly { get => @"DUMMY_ExtensionInfo_Flag32bitOnly_DUMMY"; }

    /// <summary>
    /// Five tooltips: one for having no extensions, then Ok and Corrupted variants for 32-bit and
    /// 64-bit.
    /// </summary>
    public virtual string ExtensionInfo_ToolTip_NoExtensions { get => @"DUMMY_ExtensionInfo_ToolTip_NoExtensions_DUMMY"; }

    public virtual string ExtensionInfo_ToolTip_Contain32bitOk { get => @"DUMMY_ExtensionInfo_ToolTip_Contain32bitOk_DUMMY"; }

    public virtual string ExtensionInfo_ToolTip_Contain32bitCorrupted { get => @"DUMMY_ExtensionInfo_ToolTip_Contain32bitCorrupted_DUMMY"; }

    public virtual string ExtensionInfo_ToolTip_Contain64bitOk { get => @"DUMMY_ExtensionInfo_ToolTip_Contain64bitOk_DUMMY"; }

    public virtual string ExtensionInfo_ToolTip_Contain64bitCorrupted { get => @"DUMMY_ExtensionInfo_ToolTip_Contain64bitCorrupted_DUMMY"; }

    public virtual string ExtensionInfo_CorruptedGameExtensionsLabel { get => @"DUMMY_ExtensionInfo_CorruptedGameExtensionsLabel_DUMMY"; }

    /// <summary>
    /// Belongs by name with the Parameter_Platform_ pair near the start of the parameter block,
    /// though it is declared here. Its name writes 32BitOS with a capital B.
    /// </summary>
    public virtual string Parameter_Platform_SubNote_When32BitOS { get => @"DUMMY_Parameter_Platform_SubNote_When32BitOS_DUMMY"; }


    /// <summary>
    /// Five bitness-mismatch instructions. BitnessMismatch_Instruction_No64bitOs returns 49
    /// characters.
    /// </summary>
    public virtual string BitnessMismatch_Instruction_No64bitOs { get => @"DUMMY_BitnessMismatch_Instruction_No64bitOs_DUMMY"; }

    public virtual string BitnessMismatch_Instruction_ModsExclusivelyNotCompatible { get => @"DUMMY_BitnessMismatch_Instruction_ModsExclusivelyNotCompatible_DUMMY"; }

    public virtual string BitnessMismatch_Instruction_YouCanSwitchTo32bit { get => @"DUMMY_BitnessMismatch_Instruction_YouCanSwitchTo32bit_DUMMY"; }

    public virtual string BitnessMismatch_Instruction_YouCanSwitchTo64bit { get => @"DUMMY_BitnessMismatch_Instruction_YouCanSwitchTo64bit_DUMMY"; }

    public virtual string BitnessMismatch_Instruction_64bitGameNotAvailable { get => @"DUMMY_BitnessMismatch_Instruction_64bitGameNotAvailable_DUMMY"; }


    /// <summary>
    /// Four memory-allocator messages. HasToBe32bit and HasToBe64bit both return 40 characters and
    /// differ only in two digits.
    /// </summary>
    public virtual string MemoryAllocator_HasToBe32bit { get => @"DUMMY_MemoryAllocator_HasToBe32bit_DUMMY"; }

    public virtual string MemoryAllocator_HasToBe64bit { get => @"DUMMY_MemoryAllocator_HasToBe64bit_DUMMY"; }

    public virtual string MemoryAllocator_NotValidAllocatorDll { get => @"DUMMY_MemoryAllocator_NotValidAllocatorDll_DUMMY"; }

    public virtual string MemoryAllocator_InvalidAllocatorMessage { get => @"DUMMY_MemoryAllocator_InvalidAllocatorMessage_DUMMY"; }


    /// <summary>
    /// Generic_OpenWebPageButton_Tooltip returns 45 characters. The last member,
    /// News_OpensPostInBrowser_Tooltip, returns 43.
    /// </summary>
    public virtual string Generic_OpenWebPageButton_Tooltip { get => @"DUMMY_Generic_OpenWebPageButton_Tooltip_DUMMY"; }

    public virtual string News_OpensPostInBrowser_Tooltip { get => @"DUMMY_News_OpensPostInBrowser_Tooltip_DUMMY"; }
  }
}
