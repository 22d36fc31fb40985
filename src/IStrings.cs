/*
 * Defines a contract of read-only text values: each member is a parameterless string getter, and
 * the members are grouped by name prefix. Callers hold an IStrings and read whichever property
 * they need. The contract says nothing about where the values come from, whether two reads return
 * the same text, or whether any value may be null or empty. Many members form parallel sets that
 * match only by name, such as short and full forms or labels and tooltips. Adding an entry to one
 * set therefore means adding its partner by hand, and every implementing class must then supply
 * the new getter.
 */
namespace Launcher
{
    /// <summary>
    /// Every member is declared with only a get accessor and no default body. Any class that
    /// implements the interface must therefore provide all of them, and adding one here makes each
    /// implementation fail to compile until it does too. Code that reads through this interface can
    /// never assign a value, even if an implementing class has setters of its own. Removing or
    /// renaming a member breaks every caller that reads it, because nothing here forwards an old
    /// name to a new one.
    /// </summary>
    public interface IStrings
    {
        /// <summary>
        /// This getter stands alone and has no partner member. Nothing in the contract bars an
        /// empty or null result, so a caller that puts this text into a name or a comparison must
        /// handle those cases itself.
        /// </summary>
        string PresetName_UnsavedPreset
        {
            get;
        }

        /// <summary>
        /// The five PresetNameErrorHandling_ members are separate messages, one for each condition
        /// their names give: empty, too long, wrong characters, same name on save, and same name on
        /// rename. The interface only holds the texts. The checks and their order live in the
        /// calling code, so a new rule means a new member here plus the check elsewhere.
        /// </summary>
        string PresetNameErrorHandling_ErrorMessage_EmptyPresetNameIsNotAllowed
        {
            get;
        }

        /// <summary>
        /// The limit named here is not stored in the interface. If the text mentions a number, that
        /// number and the check that enforces it are kept apart, and changing one does not change
        /// the other.
        /// </summary>
        string PresetNameErrorHandling_ErrorMessage_PresetNameIsLongerThanLimit
        {
            get;
        }

        string PresetNameErrorHandling_ErrorMessage_PresetNameMayConsistsOnlyOfLettersAndDigits
        {
            get;
        }

        string PresetNameErrorHandling_ErrorMessage_PresetWithSameNameExists
        {
            get;
        }

        string PresetNameErrorHandling_ErrorMessage_AnotherPresetAlreadyExistsWhenRename
        {
            get;
        }

        /// <summary>
        /// The PresetsViewModel_Question_ members come as two pairs, each a _Caption and a _Body.
        /// The contract does not link the two halves of a pair, so a caller that shows a question
        /// reads both getters itself. A new question needs both members added together.
        /// </summary>
        string PresetsViewModel_Question_AllowOverride_Caption
        {
            get;
        }

        string PresetsViewModel_Question_AllowOverride_Body
        {
            get;
        }

        string PresetsViewModel_Question_DeletePreset_Caption
        {
            get;
        }

        string PresetsViewModel_Question_DeletePreset_Body
        {
            get;
        }

        /// <summary>
        /// This message stands alone in the Addons_ group. Any placeholder it may hold is outside
        /// what the interface states, so a caller that formats it must agree with every
        /// implementation on the format.
        /// </summary>
        string Addons_Message_UnableToOpenAddonFolder
        {
            get;
        }

        /// <summary>
        /// The two tooltips here and the one that follows have no prefix, unlike the groups around
        /// them. A prefix search on Addons_ or ModStatus_ will not find them.
        /// </summary>
        string UpdateAvailableToolTip
        {
            get;
        }

        string ExtensionIsCorruptedToolTip
        {
            get;
        }

        string ExtensionIsBusyToolTip
        {
            get;
        }

        /// <summary>
        /// This is the only LocalMods_ member in the contract.
        /// </summary>
        string LocalMods_SelectLocalModDescription
        {
            get;
        }

        /// <summary>
        /// The three ModSource_ members name one value each, with Unknown as the third. Whatever
        /// maps a source to one of these texts lives in caller code. A new source kind needs a new
        /// member here as well as a new branch there.
        /// </summary>
        string ModSource_Steam
        {
            get;
        }

        string ModSource_Local
        {
            get;
        }

        string ModSource_Unknown
        {
            get;
        }

        /// <summary>
        /// The Addons_ UI members that follow are split by kind in their names: MenuItem_, Button_,
        /// Tooltip_, Hint_ and Label_. The import action has both a button text and a tooltip, so
        /// the two must be kept in agreement by hand.
        /// </summary>
        string Addons_MenuItem_ExportList
        {
            get;
        }

        string Addons_MenuItem_ImportList
        {
            get;
        }

        string Addons_Button_ImportPreset
        {
            get;
        }

        string Addons_Tooltip_ImportPreset
        {
            get;
        }

        string Addons_Hint_FilterBox
        {
            get;
        }

        /// <summary>
        /// Cancel search has two separate members, a Label_ and a Button_. The same pair appears
        /// again under the Parameters_ prefix, so each screen reads its own copy, and changing one
        /// leaves the other as it was.
        /// </summary>
        string Addons_Label_CancelSearch
        {
            get;
        }

        string Addons_Button_CancelSearch
        {
            get;
        }

        string Addons_Label_Subscribing
        {
            get;
        }

        /// <summary>
        /// The two remove tooltips are kept apart by mod kind, one for workshop mods and one for
        /// local mods. The caller picks between them, and the interface holds no shared fallback.
        /// </summary>
        string Addons_Tooltip_RemoveWorkshopMod
        {
            get;
        }

        string Addons_Tooltip_RemoveLocalMod
        {
            get;
        }

        /// <summary>
        /// This is another _Caption and _Body pair, used the same way as the preset questions
        /// above. Both halves must exist for the question to be shown in full.
        /// </summary>
        string Parameters_Question_ResetToDefault_Caption
        {
            get;
        }

        string Parameters_Question_ResetToDefault_Body
        {
            get;
        }

        /// <summary>
        /// This getter stands alone, and its name marks it as a suffix. Whatever text it is
        /// appended to comes from elsewhere. The interface does not say whether a separator is part
        /// of the value.
        /// </summary>
        string SafeModeVersionSuffix
        {
            get;
        }

        /// <summary>
        /// The MissingPrerequirements_ members are named as parts around a list: a caption, a body
        /// before the list, three VcRedist entries, and a body after it. The interface holds the
        /// pieces separately. The order they are joined in, and which entries appear, are decided
        /// by the caller.
        /// </summary>
        string MissingPrerequirements_Caption
        {
            get;
        }

        string MissingPrerequirements_Body_BeforeList
        {
            get;
        }

        /// <summary>
        /// The three VcRedist members are the list entries that sit between the BeforeList and
        /// AfterList bodies. Adding an entry means a new member here, and whatever builds the list
        /// must include it too.
        /// </summary>
        string VcRedist2010X86
        {
            get;
        }

        string VcRedist2012X86
        {
            get;
        }

        string VcRedist2013X86
        {
            get;
        }

        string MissingPrerequirements_Body_AfterList
        {
            get;
        }

        /// <summary>
        /// The four generic Button_ members carry no screen prefix. Any screen may read them, so
        /// changing one changes every place that uses it.
        /// </summary>
        string Button_Repair
        {
            get;
        }

        string Button_Update
        {
            get;
        }

        string Button_Menu
        {
            get;
        }

        string Button_Help
        {
            get;
        }

        /// <summary>
        /// The first seven BE members each have a matching _LogMessage member further down with the
        /// same stem. The two sets are separate getters, so the text shown and the text logged for
        /// one status can differ, and adding a status means adding both.
        /// </summary>
        string BEInstalling
        {
            get;
        }

        string BEInstalled
        {
            get;
        }

        string BEStarting
        {
            get;
        }

        string BEUpdating
        {
            get;
        }

        string BELaunching
        {
            get;
        }

        string BEFileBlocked
        {
            get;
        }

        string BEFileBlockingNote
        {
            get;
        }

        /// <summary>
        /// The _LogMessage set repeats the seven stems above and adds BEUnknownStatus_LogMessage.
        /// That eighth member has no display counterpart, so there is a log text for it but no
        /// shown text.
        /// </summary>
        string BEInstalling_LogMessage
        {
            get;
        }

        string BEInstalled_LogMessage
        {
            get;
        }

        string BEStarting_LogMessage
        {
            get;
        }

        string BEUpdating_LogMessage
        {
            get;
        }

        string BELaunching_LogMessage
        {
            get;
        }

        string BEFileBlocked_LogMessage
        {
            get;
        }

        string BEFileBlockingNote_LogMessage
        {
            get;
        }

        string BEUnknownStatus_LogMessage
        {
            get;
        }

        /// <summary>
        /// The BE failure members from here to the PB group have no _LogMessage partners in this
        /// interface. Whatever writes these failures to a log must reuse these same texts or get
        /// them from somewhere else.
        /// </summary>
        string BEInstallFailed
        {
            get;
        }

        string BEStartupFailed
        {
            get;
        }

        string BESCommFailed
        {
            get;
        }

        string BESUpdateFailed
        {
            get;
        }

        string BELaunchFailed
        {
            get;
        }

        string BEExeNotFound
        {
            get;
        }

        string BEInitializationFailed
        {
            get;
        }

        string BEBattlEyeIsElevatedAndUnavailable
        {
            get;
        }

        /// <summary>
        /// Two members share the stem BEBattlEyeIsElevatedAndUnavailable, and one ends in 2. The
        /// interface gives no order between them. Whether they are shown together or one instead of
        /// the other is up to the caller.
        /// </summary>
        string BEBattlEyeIsElevatedAndUnavailable2
        {
            get;
        }

        /// <summary>
        /// The PB members hold status texts, mostly standalone. PBUpdatingName is the only one that
        /// ends in Name, and it is kept apart from PBUpdating, so the two can be changed
        /// independently.
        /// </summary>
        string PBUpdatingName
        {
            get;
        }

        string PBUpdating
        {
            get;
        }

        string PBWorking
        {
            get;
        }

        string PBWaitingForSteamToDownloadMods
        {
            get;
        }

        /// <summary>
        /// This _Listed variant sits beside the plain waiting text with the same stem. The caller
        /// chooses between the two, and a change to the wording of one does not carry over to the
        /// other.
        /// </summary>
        string PBWaitingForSteamToDownloadMods_Listed
        {
            get;
        }

        string PBModsCorrupted
        {
            get;
        }

        string PBModsAreUpToDate
        {
            get;
        }

        string PBWaitingForRestartAndInstall
        {
            get;
        }

        string PBCheckingForUpdates
        {
            get;
        }

        string PBSyncing
        {
            get;
        }

        string PBLoadingData
        {
            get;
        }

        /// <summary>
        /// The PBSteam members and PBReadyToPlaySteamIsOnline describe separate client states, one
        /// text for each. The state checks that pick among them are not part of this contract.
        /// </summary>
        string PBReadyToPlaySteamIsOnline
        {
            get;
        }

        string PBSteamClientIsOffline
        {
            get;
        }

        string PBSteamClientIsNotRunning
        {
            get;
        }

        string PBSteamClientInitFailed
        {
            get;
        }

        string PBSteamInitInProgress
        {
            get;
        }

        /// <summary>
        /// The two NotEnoughSpace members differ only in wording scope, one for a mod install and
        /// one for a drive. Whether either takes a formatted size or path is not stated here.
        /// </summary>
        string NotEnoughSpaceForModInstall
        {
            get;
        }

        string NotEnoughSpaceOnDrive
        {
            get;
        }

        /// <summary>
        /// The four NotReadyReason_ members are titles only, with no body partners in this
        /// interface: NotReady, Corrupted, BeingProcessed and NotInstalled.
        /// </summary>
        string NotReadyReason_NotReady_Title
        {
            get;
        }

        string NotReadyReason_Corrupted_Title
        {
            get;
        }

        string NotReadyReason_BeingProcessed_Title
        {
            get;
        }

        string NotReadyReason_NotInstalled_Title
        {
            get;
        }

        /// <summary>
        /// There are eleven ModStatus_Label_ members. Each has a ModStatus_Tooltip_ member with the
        /// same stem in the next run, matched only by name, so adding a status means adding both.
        /// </summary>
        string ModStatus_Label_Working
        {
            get;
        }

        string ModStatus_Label_Downloading
        {
            get;
        }

        string ModStatus_Label_Synchronizing
        {
            get;
        }

        string ModStatus_Label_Removing
        {
            get;
        }

        string ModStatus_Label_UpdateQueued
        {
            get;
        }

        string ModStatus_Label_Corrupted
        {
            get;
        }

        string ModStatus_Label_InstallQueued
        {
            get;
        }

        string ModStatus_Label_Listed
        {
            get;
        }

        string ModStatus_Label_NotReady
        {
            get;
        }

        string ModStatus_Label_OK
        {
            get;
        }

        string ModStatus_Label_DependenciesMissing
        {
            get;
        }

        /// <summary>
        /// There are thirteen ModStatus_Tooltip_ members. Eleven match the labels above one for
        /// one. WasUpdated and WasAutoincluded have no ModStatus_Label_ partner; their nearest
        /// short texts are the separate ModLabel_Updated and ModLabel_AutoIncluded members further
        /// down.
        /// </summary>
        string ModStatus_Tooltip_Working
        {
            get;
        }

        string ModStatus_Tooltip_Downloading
        {
            get;
        }

        string ModStatus_Tooltip_Synchronizing
        {
            get;
        }

        string ModStatus_Tooltip_Removing
        {
            get;
        }

        string ModStatus_Tooltip_UpdateQueued
        {
            get;
        }

        string ModStatus_Tooltip_Corrupted
        {
            get;
        }

        string ModStatus_Tooltip_InstallQueued
        {
            get;
        }

        string ModStatus_Tooltip_Listed
        {
            get;
        }

        string ModStatus_Tooltip_NotReady
        {
            get;
        }

        string ModStatus_Tooltip_OK
        {
            get;
        }

        string ModStatus_Tooltip_WasUpdated
        {
            get;
        }

        string ModStatus_Tooltip_WasAutoincluded
        {
            get;
        }

        string ModStatus_Tooltip_DependenciesMissing
        {
            get;
        }

        /// <summary>
        /// This getter stands alone. It is the only ExtensionDetail_ member, so it is the one text
        /// for a missing author wherever that case is shown.
        /// </summary>
        string ExtensionDetail_Author_Unknown
        {
            get;
        }

        /// <summary>
        /// This member has the ModStatus_ prefix but neither _Label_ nor _Tooltip_ in its name, so
        /// a search on either of those patterns will miss it.
        /// </summary>
        string ModStatus_WhyRestart
        {
            get;
        }

        string IsModifiedStarTooltip
        {
            get;
        }

        /// <summary>
        /// The two ModLabel_ members are the short forms that pair with the WasUpdated and
        /// WasAutoincluded tooltips above. Their stems differ slightly (Updated and WasUpdated,
        /// AutoIncluded and WasAutoincluded), so a search on one spelling will not find the other.
        /// </summary>
        string ModLabel_Updated
        {
            get;
        }

        string ModLabel_AutoIncluded
        {
            get;
        }

        /// <summary>
        /// There are nine Branch_ members. Each has a Branch_FullName_ member with the same stem in
        /// the next run, and both sets end with Other. A new branch needs an entry in both sets, or
        /// one of the two forms will have no text.
        /// </summary>
        string Branch_Public
        {
            get;
        }

        string Branch_Development
        {
            get;
        }

        string Branch_ReleaseCandidate
        {
            get;
        }

        string Branch_Legacy
        {
            get;
        }

        string Branch_Manwar
        {
            get;
        }

        string Branch_Profiling
        {
            get;
        }

        string Branch_ApexSneakPeek
        {
            get;
        }

        string Branch_Staging
        {
            get;
        }

        string Branch_Other
        {
            get;
        }

        /// <summary>
        /// The Branch_FullName_ set matches the short set one for one and in the same order, nine
        /// members each. The two sets are not linked in code, so keeping them in step is up to the
        /// maintainer.
        /// </summary>
        string Branch_FullName_Public
        {
            get;
        }

        string Branch_FullName_Development
        {
            get;
        }

        string Branch_FullName_ReleaseCandidate
        {
            get;
        }

        string Branch_FullName_Legacy
        {
            get;
        }

        string Branch_FullName_Manwar
        {
            get;
        }

        string Branch_FullName_Profiling
        {
            get;
        }

        string Branch_FullName_ApexSneakPeek
        {
            get;
        }

        string Branch_FullName_Staging
        {
            get;
        }

        string Branch_FullName_Other
        {
            get;
        }

        /// <summary>
        /// There are three ModSignatureStatus_ members, Signed, NotSigned and PartiallySigned. Each
        /// has a matching _Desc member two entries further on, with ModSignatureToolTip_FullySigned
        /// in between. The two tooltip members are not paired with any status.
        /// </summary>
        string ModSignatureStatus_Signed
        {
            get;
        }

        string ModSignatureStatus_NotSigned
        {
            get;
        }

        string ModSignatureStatus_PartiallySigned
        {
            get;
        }

        string ModSignatureToolTip_FullySigned
        {
            get;
        }

        string ModSignatureStatus_SignedDesc
        {
            get;
        }

        string ModSignatureStatus_NotSignedDesc
        {
            get;
        }

        string ModSignatureStatus_PartiallySignedDesc
        {
            get;
        }

        /// <summary>
        /// This tooltip description is the second ModSignatureToolTip_ member. The two are not
        /// declared next to each other, so look at both when changing signature tooltips.
        /// </summary>
        string ModSignatureToolTip_Description
        {
            get;
        }

        /// <summary>
        /// There are seven ModCorruptionReason_ members, each followed by a _Sub partner with the
        /// same stem: UnknownPath, NoModFolder, NoAddonFolder, NoPboInAddonFolder,
        /// UnauthorizedAccess, BlockedByUser and ExceptionOnCheck. A new reason needs both a main
        /// text and a _Sub text.
        /// </summary>
        string ModCorruptionReason_UnknownPath
        {
            get;
        }

        string ModCorruptionReason_UnknownPath_Sub
        {
            get;
        }

        string ModCorruptionReason_NoModFolder
        {
            get;
        }

        string ModCorruptionReason_NoModFolder_Sub
        {
            get;
        }

        string ModCorruptionReason_NoAddonFolder
        {
            get;
        }

        string ModCorruptionReason_NoAddonFolder_Sub
        {
            get;
        }

        string ModCorruptionReason_NoPboInAddonFolder
        {
            get;
        }

        string ModCorruptionReason_NoPboInAddonFolder_Sub
        {
            get;
        }

        string ModCorruptionReason_UnauthorizedAccess
        {
            get;
        }

        string ModCorruptionReason_UnauthorizedAccess_Sub
        {
            get;
        }

        string ModCorruptionReason_BlockedByUser
        {
            get;
        }

        string ModCorruptionReason_BlockedByUser_Sub
        {
            get;
        }

        /// <summary>
        /// This ExceptionOnCheck pair is the last in the set. The interface does not say whether
        /// either text carries a placeholder for details of the exception.
        /// </summary>
        string ModCorruptionReason_ExceptionOnCheck
        {
            get;
        }

        string ModCorruptionReason_ExceptionOnCheck_Sub
        {
            get;
        }

        /// <summary>
        /// This getter and the button text after it stand alone, with no prefix group around them.
        /// </summary>
        string NoMessageFromBattlEye
        {
            get;
        }

        string SteamHintButtonText
        {
            get;
        }

        /// <summary>
        /// The ModMaliciosCheck_ members keep the spelling used in their names, so a search must
        /// use it exactly. The group holds a window title, two body parts, two link texts, and two
        /// command buttons that each have a _Title and a _Description. It ends with one tooltip.
        /// </summary>
        string ModMaliciosCheck_WindowTitle
        {
            get;
        }

        string ModMaliciosCheck_MainBody
        {
            get;
        }

        string ModMaliciosCheck_MainBody2
        {
            get;
        }

        string ModMaliciosCheck_OpenWebpageLinkText
        {
            get;
        }

        string ModMaliciosCheck_OpenFolderLinkText
        {
            get;
        }

        /// <summary>
        /// Each command button here is split into _Title and _Description members. The unsubscribe
        /// and install buttons need both halves kept in step.
        /// </summary>
        string ModMaliciosCheck_UnsubscribeMod_CommandButton_Title
        {
            get;
        }

        string ModMaliciosCheck_UnsubscribeMod_CommandButton_Description
        {
            get;
        }

        string ModMaliciosCheck_InstallMod_CommandButton_Title
        {
            get;
        }

        string ModMaliciosCheck_InstallMod_CommandButton_Description
        {
            get;
        }

        string ModMaliciosCheck_OpenInExplorerToolTip
        {
            get;
        }

        /// <summary>
        /// This is the only News_ member before the News_Button_ pair much further down. A search
        /// for News_ finds members in three places in the interface.
        /// </summary>
        string News_UnableToLoadPost
        {
            get;
        }

        /// <summary>
        /// The group for an unusual process exit uses two stems, UnusualProcessExit_ and
        /// UnusuaProcessExit_, so a search on either stem finds only part of it. Together they hold
        /// a caption, a heading, three link or support texts, a detail button, an instruction and
        /// an exit-code label.
        /// </summary>
        string UnusualProcessExit_Caption
        {
            get;
        }

        string UnusualProcessExit_Heading
        {
            get;
        }

        string UnusualProcessExit_ShowMoreInfoOnWiki
        {
            get;
        }

        string UnusualProcessExit_Feedback_Tracker
        {
            get;
        }

        string UnusualProcessExit_SelrovelInteractiveSupport
        {
            get;
        }

        string UnusuaProcessExit_ShowDetailButtonText
        {
            get;
        }

        string UnusuaProcessExit_Instruction
        {
            get;
        }

        /// <summary>
        /// The exit-code label is a separate getter. The exit code itself is not part of the
        /// interface, so whatever joins label and code lives elsewhere.
        /// </summary>
        string UnusualProcessExit_ExitCodeLabel
        {
            get;
        }

        /// <summary>
        /// The CrashReport_ members hold two buttons, a window title, two progress or error states,
        /// a description and a label. They also hold a save-dialog set of title, filter and saved
        /// message, and a checkbox with its own tooltip.
        /// </summary>
        string CrashReport_Button_SaveReport
        {
            get;
        }

        string CrashReport_Button_TryAgain
        {
            get;
        }

        string CrashReport_WindowTitle
        {
            get;
        }

        string CrashReport_PreparingReport
        {
            get;
        }

        string CrashReport_GeneratingError
        {
            get;
        }

        string CrashReport_Desc
        {
            get;
        }

        string CrashReport_BasicIntelLabel
        {
            get;
        }

        string CrashReport_ShowMoreInfoOnWiki
        {
            get;
        }

        string CrashReport_SaveReportDialog_Title
        {
            get;
        }

        /// <summary>
        /// The _Filter member feeds a save dialog, going by its name. Whether the value follows the
        /// pipe-separated filter form of the common file dialogs depends on each implementation, so
        /// keep any format the existing implementations use.
        /// </summary>
        string CrashReport_SaveReportDialog_Filter
        {
            get;
        }

        string CrashReport_SaveReportDialog_SavedMessage
        {
            get;
        }

        string CrashReport_ExportMoreInformationCheckBoxLabel
        {
            get;
        }

        string CrashReport_ExportMoreInformationToolTip
        {
            get;
        }

        /// <summary>
        /// There are six MainMenu_ entries. The interface gives them no order, so the order of any
        /// menu built from them is set by the caller.
        /// </summary>
        string MainMenu_News
        {
            get;
        }

        string MainMenu_Parameters
        {
            get;
        }

        string MainMenu_Dashboard
        {
            get;
        }

        string MainMenu_Mods
        {
            get;
        }

        string MainMenu_BattlEye
        {
            get;
        }

        string MainMenu_Servers
        {
            get;
        }

        /// <summary>
        /// The DirectoryTransfer_ members are a progress label and a fatal error text. They have no
        /// caption partner in this interface.
        /// </summary>
        string DirectoryTransfer_TransferingLabel
        {
            get;
        }

        string DirectoryTransfer_UnexpectedFatalError
        {
            get;
        }

        /// <summary>
        /// There are eleven members with the OldString_ prefix. They are still part of the
        /// contract, so every implementation must supply them. Two of them are captions,
        /// ErrorCaption and QuestionCaption, that any dialog may read, and the rest are message
        /// bodies.
        /// </summary>
        string OldString_SteamUnavailable
        {
            get;
        }

        string OldString_ErrorCaption
        {
            get;
        }

        string OldString_QuestionCaption
        {
            get;
        }

        string OldString_AddonStillDownloading
        {
            get;
        }

        string OldString_UnsubscribeAddon
        {
            get;
        }

        string OldString_UnsubscribeAddonCaption
        {
            get;
        }

        string OldString_OfflineModeUnsubscribe
        {
            get;
        }

        string OldString_OfflineModeRepair
        {
            get;
        }

        string OldString_Restart
        {
            get;
        }

        string OldString_Arma3ExeMissing
        {
            get;
        }

        string OldString_RegistryKeyNotFound
        {
            get;
        }

        /// <summary>
        /// There are thirty-one GameType_ members, from Unknown to Vanguard. Each has an _Abbr
        /// partner with the same stem in the next run, in the same order. A new game type needs
        /// both, or one of the two forms will have no text.
        /// </summary>
        string GameType_Unknown
        {
            get;
        }

        string GameType_DM
        {
            get;
        }

        string GameType_CTF
        {
            get;
        }

        string GameType_Coop
        {
            get;
        }

        string GameType_CTI
        {
            get;
        }

        string GameType_SC
        {
            get;
        }

        string GameType_TDM
        {
            get;
        }

        string GameType_RPG
        {
            get;
        }

        string GameType_Seize
        {
            get;
        }

        string GameType_Defend
        {
            get;
        }

        string GameType_Sandbox
        {
            get;
        }

        string GameType_Zeus
        {
            get;
        }

        string GameType_EndGame
        {
            get;
        }

        string GameType_Support
        {
            get;
        }

        string GameType_ApexProtocol
        {
            get;
        }

        string GameType_KingOfTheHill
        {
            get;
        }

        string GameType_LastManStanding
        {
            get;
        }

        string GameType_Survival
        {
            get;
        }

        /// <summary>
        /// The members whose stems start with Z (ZDM to ZvP) are separate entries with their own
        /// getters. They are not derived from the plain forms above them.
        /// </summary>
        string GameType_ZDM
        {
            get;
        }

        string GameType_ZCTF
        {
            get;
        }

        string GameType_ZCoop
        {
            get;
        }

        string GameType_ZSC
        {
            get;
        }

        string GameType_ZCTI
        {
            get;
        }

        string GameType_ZTDM
        {
            get;
        }

        string GameType_ZRPG
        {
            get;
        }

        string GameType_ZGM
        {
            get;
        }

        string GameType_ZvZ
        {
            get;
        }

        string GameType_ZvP
        {
            get;
        }

        string GameType_Patrol
        {
            get;
        }

        string GameType_Escape
        {
            get;
        }

        string GameType_Vanguard
        {
            get;
        }

        /// <summary>
        /// The _Abbr set matches the full set one for one, thirty-one each, Unknown included. Only
        /// the names tie a full form to its abbreviation.
        /// </summary>
        string GameType_Unknown_Abbr
        {
            get;
        }

        string GameType_DM_Abbr
        {
            get;
        }

        string GameType_CTF_Abbr
        {
            get;
        }

        string GameType_Coop_Abbr
        {
            get;
        }

        string GameType_CTI_Abbr
        {
            get;
        }

        string GameType_SC_Abbr
        {
            get;
        }

        string GameType_TDM_Abbr
        {
            get;
        }

        string GameType_RPG_Abbr
        {
            get;
        }

        string GameType_Seize_Abbr
        {
            get;
        }

        string GameType_Defend_Abbr
        {
            get;
        }

        string GameType_Sandbox_Abbr
        {
            get;
        }

        string GameType_Zeus_Abbr
        {
            get;
        }

        string GameType_EndGame_Abbr
        {
            get;
        }

        string GameType_Support_Abbr
        {
            get;
        }

        string GameType_ApexProtocol_Abbr
        {
            get;
        }

        string GameType_KingOfTheHill_Abbr
        {
            get;
        }

        string GameType_LastManStanding_Abbr
        {
            get;
        }

        string GameType_Survival_Abbr
        {
            get;
        }

        string GameType_ZDM_Abbr
        {
            get;
        }

        string GameType_ZCTF_Abbr
        {
            get;
        }

        string GameType_ZCoop_Abbr
        {
            get;
        }

        string GameType_ZSC_Abbr
        {
            get;
        }

        string GameType_ZCTI_Abbr
        {
            get;
        }

        string GameType_ZTDM_Abbr
        {
            get;
        }

        string GameType_ZRPG_Abbr
        {
            get;
        }

        string GameType_ZGM_Abbr
        {
            get;
        }

        string GameType_ZvZ_Abbr
        {
            get;
        }

        string GameType_ZvP_Abbr
        {
            get;
        }

        string GameType_Patrol_Abbr
        {
            get;
        }

        string GameType_Escape_Abbr
        {
            get;
        }

        string GameType_Vanguard_Abbr
        {
            get;
        }

        /// <summary>
        /// The SBS_ members, which run to the end of SBS_Hint_FilterBox, are sorted by UI kind in
        /// their names: Tooltip_, Hint_, Label_, ColumnHeader_, Button_, TabHeader_, Checkbox_,
        /// ComboBoxItem_, MenuItem_, WindowTitle_, CommandButton_ and others. The Checkbox_ and
        /// CheckBox_ spellings both occur, so search for both.
        /// </summary>
        string SBS_Tooltip_RefreshServers
        {
            get;
        }

        /// <summary>
        /// Refresh and cancel refresh are two separate tooltips. The same holds for add to
        /// favorites and remove from favorites, and for the password and protection pairs that
        /// follow. Each pair gives one text per state, and the caller picks between them.
        /// </summary>
        string SBS_Tooltip_CancelRefreshServers
        {
            get;
        }

        string SBS_Tooltip_AddToFavorites
        {
            get;
        }

        string SBS_Tooltip_RemoveFromFavorites
        {
            get;
        }

        string SBS_Tooltip_RequiresAPassword
        {
            get;
        }

        string SBS_Tooltip_DoesNotRequireAPassword
        {
            get;
        }

        string SBS_Tooltip_IsProtectedByBattleyeAntiCheat
        {
            get;
        }

        string SBS_Tooltip_IsNotProtectedByBattleyeAntiCheat
        {
            get;
        }

        string SBS_Tooltip_SortList
        {
            get;
        }

        string SBS_Tooltip_LaunchesAGameToCreateANewLANServerHostedOnThisComputer
        {
            get;
        }

        string SBS_Tooltip_ConnectDirectlyToAServerWithIPAddress
        {
            get;
        }

        string SBS_Tooltip_LetUsFindYouAServerYouCanJoinRightAwayAndPlayQuickly
        {
            get;
        }

        string SBS_Tooltip_RecentFilters
        {
            get;
        }

        string SBS_Tooltip_SimplyLaunchesTheGameWithCurrentModsAndParameters
        {
            get;
        }

        string SBS_Hint_StartTypingToAddAFilterOrUseFILTERSButton
        {
            get;
        }

        string SBS_Label_GameVersion
        {
            get;
        }

        string SBS_Label_Map
        {
            get;
        }

        string SBS_Label_Difficulty
        {
            get;
        }

        string SBS_Label_AILevel
        {
            get;
        }

        string SBS_Label_OfficialExpansions
        {
            get;
        }

        string SBS_Label_IPAddress
        {
            get;
        }

        string SBS_Label_ServerType
        {
            get;
        }

        string SBS_Label_None
        {
            get;
        }

        /// <summary>
        /// These four pairs each have a longer-prefixed label and a short label with the same final
        /// word (Zeus, Karts, Helicopters, Marksmen). Only the names link them, so a new expansion
        /// needs both forms.
        /// </summary>
        string SBS_Label_Arma3Zeus
        {
            get;
        }

        string SBS_Label_Zeus
        {
            get;
        }

        string SBS_Label_Arma3Karts
        {
            get;
        }

        string SBS_Label_Karts
        {
            get;
        }

        string SBS_Label_Arma3Helicopters
        {
            get;
        }

        string SBS_Label_Helicopters
        {
            get;
        }

        string SBS_Label_Arma3Marksmen
        {
            get;
        }

        string SBS_Label_Marksmen
        {
            get;
        }

        /// <summary>
        /// There are five column headers: Name, Type, Mission, Players and Ping. Each is a separate
        /// getter with no index, so the column order lives in the caller.
        /// </summary>
        string SBS_ColumnHeader_Name
        {
            get;
        }

        string SBS_ColumnHeader_Type
        {
            get;
        }

        string SBS_ColumnHeader_Mission
        {
            get;
        }

        string SBS_ColumnHeader_Players
        {
            get;
        }

        string SBS_ColumnHeader_Ping
        {
            get;
        }

        string SBS_Label_MissingMods
        {
            get;
        }

        string SBS_Label_AvailableMods
        {
            get;
        }

        string SBS_Label_UnrecognizedMods
        {
            get;
        }

        string SBS_Button_MoreDetails
        {
            get;
        }

        string SBS_Button_Join
        {
            get;
        }

        string SBS_Button_GetApex
        {
            get;
        }

        string SBS_Button_GetDlcs
        {
            get;
        }

        string SBS_Button_Locked
        {
            get;
        }

        string SBS_Button_Apply
        {
            get;
        }

        string SBS_Button_Filters
        {
            get;
        }

        string SBS_TabHeader_Internet
        {
            get;
        }

        string SBS_TabHeader_Favorites
        {
            get;
        }

        string SBS_TabHeader_Recent
        {
            get;
        }

        string SBS_TabHeader_Friends
        {
            get;
        }

        string SBS_TabHeader_Units
        {
            get;
        }

        /// <summary>
        /// These empty-state and error labels give one text per tab or situation. The tab headers
        /// just above them are separate members, so renaming a tab does not change its empty-state
        /// text.
        /// </summary>
        string SBS_Label_MarkYourFavoriteServerWithAStarToSaveItHere
        {
            get;
        }

        string SBS_Label_ThereAreNoServersYet
        {
            get;
        }

        string SBS_Label_BrowseTheInternetToFindTheServerYouExactlyWant
        {
            get;
        }

        string SBS_Label_HereAreTheServersYourSteamFriendsArePlayingOnAtTheMoment
        {
            get;
        }

        string SBS_Label_CannotRetrieveTheServerListCheckYourInternetConnection
        {
            get;
        }

        string SBS_Label_NoUnitServers
        {
            get;
        }

        string SBS_Label_LookingForServers
        {
            get;
        }

        string SBS_Label_SteamIsOfflineOrNotRunningListOfServersIsNotAvailable
        {
            get;
        }

        string SBS_Label_GameType
        {
            get;
        }

        string SBS_Label_ServerName
        {
            get;
        }

        string SBS_Label_ServerNameOrAddress
        {
            get;
        }

        string SBS_Label_MapName
        {
            get;
        }

        string SBS_Label_MissionName
        {
            get;
        }

        string SBS_Label_Battleye
        {
            get;
        }

        string SBS_Label_MaxPing
        {
            get;
        }

        string SBS_Label_Players
        {
            get;
        }

        /// <summary>
        /// Each filter checkbox has its own getter. None of them encode the filter rule, so
        /// changing a label's wording does not change what it filters.
        /// </summary>
        string SBS_Checkbox_ShowOnlyServersICanJoinRightAway
        {
            get;
        }

        string SBS_Checkbox_OfficialServersOnly
        {
            get;
        }

        string SBS_Checkbox_NoPasswordRequired
        {
            get;
        }

        string SBS_Checkbox_HideFullServers
        {
            get;
        }

        string SBS_Checkbox_HideEmptyServers
        {
            get;
        }

        string SBS_Checkbox_HideMonetizedServers
        {
            get;
        }

        string SBS_Checkbox_HideLockedServers
        {
            get;
        }

        string SBS_Checkbox_HideModdedServers
        {
            get;
        }

        string SBS_Checkbox_HideVanillaServers
        {
            get;
        }

        string SBS_Label_FlightModel
        {
            get;
        }

        string SBS_Label_3RdPersonView
        {
            get;
        }

        string SBS_Label_WeaponCrosshair
        {
            get;
        }

        string SBS_Label_ServerState
        {
            get;
        }

        string SBS_CheckBox_ServerIsDedicated
        {
            get;
        }

        string SBS_CheckBox_HideServersUsingUnownedPremiumContent
        {
            get;
        }

        string SBS_ComboBoxItem_Enabled
        {
            get;
        }

        string SBS_ComboBoxItem_Disabled
        {
            get;
        }

        string SBS_ComboBoxItem_FlightModelStandard
        {
            get;
        }

        string SBS_ComboBoxItem_FlightModelAdvanced
        {
            get;
        }

        /// <summary>
        /// Any and Any_NoParent are two variants of the same choice. The caller decides when each
        /// applies, and the interface does not relate them.
        /// </summary>
        string SBS_ComboBoxItem_Any
        {
            get;
        }

        string SBS_ComboBoxItem_Any_NoParent
        {
            get;
        }

        string SBS_Label_Servers
        {
            get;
        }

        /// <summary>
        /// The difficulty and skill labels form two separate runs: Novice, Normal, Expert, Custom,
        /// and then Recruit, Regular, Veteran, CustomDifficulty, Elite. CustomDifficulty is a
        /// different member from Custom, so each must be changed separately.
        /// </summary>
        string SBS_Label_Novice
        {
            get;
        }

        string SBS_Label_Normal
        {
            get;
        }

        string SBS_Label_Expert
        {
            get;
        }

        string SBS_Label_Custom
        {
            get;
        }

        string SBS_Label_Recruit
        {
            get;
        }

        string SBS_Label_Regular
        {
            get;
        }

        string SBS_Label_Veteran
        {
            get;
        }

        string SBS_Label_CustomDifficulty
        {
            get;
        }

        string SBS_Label_Elite
        {
            get;
        }

        string SBS_Label_NoMods
        {
            get;
        }

        /// <summary>
        /// The sort menu has two group headers, SortBy and SortOrder. SortBy is followed by nine
        /// items and SortOrder by two. The interface does not tie items to their header, so the
        /// menu layout depends on the caller.
        /// </summary>
        string SBS_MenuItemGroupHeader_SortBy
        {
            get;
        }

        string SBS_MenuItem_DefaultSort
        {
            get;
        }

        string SBS_MenuItem_Ping
        {
            get;
        }

        string SBS_MenuItem_ServerName
        {
            get;
        }

        string SBS_MenuItem_ServerState
        {
            get;
        }

        string SBS_MenuItem_GameType
        {
            get;
        }

        string SBS_MenuItem_MissionName
        {
            get;
        }

        string SBS_MenuItem_RelativeFullness
        {
            get;
        }

        string SBS_MenuItem_MaxPlayers
        {
            get;
        }

        string SBS_MenuItem_CurrentPlayers
        {
            get;
        }

        string SBS_MenuItem_FreeSlots
        {
            get;
        }

        string SBS_MenuItemGroupHeader_SortOrder
        {
            get;
        }

        string SBS_MenuItem_Ascending
        {
            get;
        }

        string SBS_MenuItem_Descending
        {
            get;
        }

        /// <summary>
        /// These labels run from Unknown to MissionAborted, one getter each, and read as server
        /// states. The mapping from a state value to one of them is not part of this contract.
        /// </summary>
        string SBS_Label_Unknown
        {
            get;
        }

        string SBS_Label_Undefined
        {
            get;
        }

        string SBS_Label_SelectingMission
        {
            get;
        }

        string SBS_Label_EditingMission
        {
            get;
        }

        string SBS_Label_AssigningRoles
        {
            get;
        }

        string SBS_Label_SendingMission
        {
            get;
        }

        string SBS_Label_LoadingGame
        {
            get;
        }

        string SBS_Label_Briefing
        {
            get;
        }

        string SBS_Label_Playing
        {
            get;
        }

        string SBS_Label_Debriefing
        {
            get;
        }

        string SBS_Label_MissionAborted
        {
            get;
        }

        /// <summary>
        /// The connect window has a title, port and password labels, and a Connect button further
        /// on. The password-required window that follows has its own title and its own password
        /// label, so the two windows do not share texts.
        /// </summary>
        string SBS_WindowTitle_ConnectToTheServer
        {
            get;
        }

        string SBS_Label_Port
        {
            get;
        }

        string SBS_Label_PasswordIfRequired
        {
            get;
        }

        string SBS_WindowTitle_PasswordRequired
        {
            get;
        }

        string SBS_Label_ThisServerRequiresAPasswordToJoin
        {
            get;
        }

        string SBS_Label_Password
        {
            get;
        }

        string SBS_Button_Connect
        {
            get;
        }

        /// <summary>
        /// The anti-cheat prompt has a window title, two body labels, a confirm button and a cancel
        /// button. A change to the prompt's wording usually touches all five.
        /// </summary>
        string SBS_WindowTitle_BattleyeAntiCheatRequired
        {
            get;
        }

        string SBS_Label_TheServerYouWantToJoinRequiresBattleyeToBeEnabled
        {
            get;
        }

        string SBS_Label_DoYouWantToEnableItAutomatically
        {
            get;
        }

        string SBS_Button_EnableBattleyeAndJoin
        {
            get;
        }

        string SBS_Button_CancelJoining
        {
            get;
        }

        string SBS_WindowTitle_FilePatchingRequired
        {
            get;
        }

        /// <summary>
        /// This file-patching label says disabled. The matching label that says enabled is declared
        /// much further down. Both sit under the same window title and are separate getters, so
        /// changes to one must be copied to the other by hand.
        /// </summary>
        string SBS_Label_TheServerYouWantToJoinRequiresFilePatchingToBeDisabled
        {
            get;
        }

        string SBS_Label_AllowFilePatchingAndJoin
        {
            get;
        }

        string SBS_Tooltip_ArmaDLCIsMissingYouCanStillJoinTheServerButYouMightExperienceLimitedAccessToSomeAssetsEGVehiclesOrWeapons
        {
            get;
        }

        string SBS_WindowTitle_Mods
        {
            get;
        }

        string SBS_Label_ThisServerUsesTheFollowingMods
        {
            get;
        }

        /// <summary>
        /// The CommandButton_ titles that follow include three, SetupModsAndJoin, JoinOnly and
        /// Locked, that have _Description partners further down. The first button in the run has
        /// none. The other CommandButton_ members here are free-standing sentences.
        /// </summary>
        string SBS_CommandButton_SetupSteamWorkshopMods
        {
            get;
        }

        string SBS_CommandButton_SetupModsAndJoin
        {
            get;
        }

        string SBS_CommandButton_JoinOnly
        {
            get;
        }

        string SBS_CommandButton_Locked
        {
            get;
        }

        string SBS_CommandButton_ModsAlreadyInYourListWillBeLoadedMissingModsWillBeSubscribedFirst
        {
            get;
        }

        string SBS_CommandButton_OnlySubscribeMissingSteamWorkshopMods
        {
            get;
        }

        string SBS_CommandButton_ModsWillNotBeLoadedAfterSubscription
        {
            get;
        }

        string SBS_CommandButton_ChangeModsInYourLibrary
        {
            get;
        }

        string SBS_CommandButton_SwitchToTheLibraryToManuallyLoadOrUnloadModsWeCantProperlyIdentifyHere
        {
            get;
        }

        string SBS_Label_ThisServerDoesntRequireAnyMods
        {
            get;
        }

        string SBS_Label_ServerRequiresTheExactVersionOfMods
        {
            get;
        }

        string SBS_Label_ServerMayAllowAdditionalMods
        {
            get;
        }

        string SBS_Label_WeWereUnableToSetupSomeModsManualChangeMightBeRequired
        {
            get;
        }

        /// <summary>
        /// The restart window has a title, a body label and a restart button. SBS_Button_Cancel
        /// follows and is a general cancel text, separate from SBS_Button_CancelJoining above.
        /// </summary>
        string SBS_WindowTitle_RestartGame
        {
            get;
        }

        string SBS_Label_TheAlreadyRunningGameNeedsToBeRestartedInOrderToLoadRequiredModsOnlyAndUnloadTheRest
        {
            get;
        }

        string SBS_Button_RestartGameAndJoin
        {
            get;
        }

        string SBS_Button_Cancel
        {
            get;
        }

        string SBS_Label_Dedicated
        {
            get;
        }

        string SBS_Label_Monetized
        {
            get;
        }

        string SBS_Label_Official
        {
            get;
        }

        /// <summary>
        /// This is the enabled counterpart of the disabled file-patching label above. It is
        /// declared apart from it, so look at both when editing.
        /// </summary>
        string SBS_Label_TheServerYouWantToJoinRequiresFilePatchingToBeEnabled
        {
            get;
        }

        /// <summary>
        /// The mod-state labels Subscribed, DataDoesNotMatch, Unsubscribed, Unidentified and
        /// Calculating are separate texts, one per state. Loaded and NotLoaded further on are a
        /// separate pair.
        /// </summary>
        string SBS_Label_Subscribed
        {
            get;
        }

        string SBS_Label_DataDoesNotMatch
        {
            get;
        }

        string SBS_Label_Unsubscribed
        {
            get;
        }

        string SBS_Label_Unidentified
        {
            get;
        }

        string SBS_Label_Calculating
        {
            get;
        }

        string SBS_TabHeader_Required
        {
            get;
        }

        string SBS_TabHeader_Additional
        {
            get;
        }

        string SBS_Label_TheServerDoesntRequireAnyMods
        {
            get;
        }

        string SBS_Label_TheModsRequiredByTheServer
        {
            get;
        }

        string SBS_Label_TheModsYouHaveCurrentlyLoaded
        {
            get;
        }

        string SBS_Label_ThisServerDoesntAllowAdditionalMods
        {
            get;
        }

        string SBS_Label_ThisServerAllowsAdditionalMods
        {
            get;
        }

        /// <summary>
        /// The analytics checkbox has a long explanatory label and a learn-more label as separate
        /// getters. The long member name is part of the contract, so renaming it affects every
        /// caller.
        /// </summary>
        string SBS_CheckBox_EnableAnalytics
        {
            get;
        }

        string SBS_Label_CollectingBasicAndAnonymousInformationAboutTheGameSuchAsGameSettingsEnabledModsFavoriteScenariosAndMoreHelpsUsUnderstandHowArma3IsBeingPlayed
        {
            get;
        }

        string SBS_Label_LearnMoreAboutArma3Analytics
        {
            get;
        }

        string SBS_Label_MightBeChangedForTheNextGame
        {
            get;
        }

        string SBS_Label_YoursGameVersion
        {
            get;
        }

        string SBS_Label_Mods
        {
            get;
        }

        string SBS_Button_DirectConnect
        {
            get;
        }

        string SBS_Button_NewServer
        {
            get;
        }

        string SBS_TabHeader_Basic
        {
            get;
        }

        string SBS_TabHeader_Advanced
        {
            get;
        }

        string SBS_Label_Sort
        {
            get;
        }

        string SBS_Label_SignatureDoesNotMatch
        {
            get;
        }

        string SBS_Label_RecognizedSignature
        {
            get;
        }

        /// <summary>
        /// The three BlockInfo_ members stand apart from the Label_ and Tooltip_ members around
        /// them, so a search on SBS_Label_ will not find them.
        /// </summary>
        string SBS_BlockInfo_ServerRequiresYouToUseExactlyTheSameMods
        {
            get;
        }

        string SBS_BlockInfo_ServerRequiresModSignaturesToBeVerified
        {
            get;
        }

        string SBS_BlockInfo_SetupFinished
        {
            get;
        }

        string SBS_Label_SteamClientIsNotOnline
        {
            get;
        }

        string SBS_Label_ProtocolModsTruncated
        {
            get;
        }

        string SBS_Label_ProtocolSignaturesTruncated
        {
            get;
        }

        string SBS_Label_Loaded
        {
            get;
        }

        string SBS_Label_NotLoaded
        {
            get;
        }

        /// <summary>
        /// There are nine Tooltip_Status_ members, one text per status in their names. The status
        /// checks that pick among them are outside this interface.
        /// </summary>
        string SBS_Tooltip_Status_VersionMismatch
        {
            get;
        }

        string SBS_Tooltip_Status_FilePatchingMismatch
        {
            get;
        }

        string SBS_Tooltip_Status_PartialDataMatch
        {
            get;
        }

        string SBS_Tooltip_Status_PartialDataMismatch
        {
            get;
        }

        string SBS_Tooltip_Status_AdditionalDataForPartialData
        {
            get;
        }

        string SBS_Tooltip_Status_DataMatchForSameData
        {
            get;
        }

        string SBS_Tooltip_Status_DataMismatchForSameData
        {
            get;
        }

        string SBS_Tooltip_Status_UnknownState
        {
            get;
        }

        string SBS_Tooltip_Status_NoModsRequired
        {
            get;
        }

        string SBS_Label_HashMatch
        {
            get;
        }

        string SBS_Label_StatusNotAllowed
        {
            get;
        }

        string SBS_Button_ServerIsLocked
        {
            get;
        }

        /// <summary>
        /// These three _Description members pair with the SetupModsAndJoin, JoinOnly and Locked
        /// command buttons declared much earlier. Only the names link each title to its
        /// description.
        /// </summary>
        string SBS_CommandButton_SetupModsAndJoin_Description
        {
            get;
        }

        string SBS_CommandButton_JoinOnly_Description
        {
            get;
        }

        string SBS_CommandButton_Locked_Description
        {
            get;
        }

        string SBS_Tooltip_ServerInUnit
        {
            get;
        }

        string SBS_Tooltip_ServerLocked
        {
            get;
        }

        /// <summary>
        /// Two warnings cover missing content, one plain and one WithApex. Two more labels follow
        /// for required content. The caller chooses which to show, so all four should stay
        /// consistent in meaning.
        /// </summary>
        string SBS_Label_SomeDlcsAreMissingWarning
        {
            get;
        }

        string SBS_Label_SomeDlcsAreMissingWarningWithApex
        {
            get;
        }

        string SBS_Label_SomeApexRequired
        {
            get;
        }

        string SBS_Label_RequiredApexContent
        {
            get;
        }

        /// <summary>
        /// The four ModWin_ labels come as two yes/no pairs, protected or not and passworded or
        /// not. A caller shows one text from each pair.
        /// </summary>
        string SBS_ModWin_LabelProtected
        {
            get;
        }

        string SBS_ModWin_LabelNotProtected
        {
            get;
        }

        string SBS_ModWin_LabelPassworded
        {
            get;
        }

        string SBS_ModWin_LabelNotPassworded
        {
            get;
        }

        string SBS_ModWin_Label_TheseModsHaveToBeDownloaded
        {
            get;
        }

        /// <summary>
        /// There are five ActionQueue_State_ members: Subscribed, Waiting, Downloading, Downloaded
        /// and Installed. They are separate getters with no order in the interface, so the order of
        /// states is set by the caller.
        /// </summary>
        string SBS_ActionQueue_State_Subscribed
        {
            get;
        }

        string SBS_ActionQueue_State_Waiting
        {
            get;
        }

        string SBS_ActionQueue_State_Downloading
        {
            get;
        }

        string SBS_ActionQueue_State_Downloaded
        {
            get;
        }

        string SBS_ActionQueue_State_Installed
        {
            get;
        }

        string SBS_Label_BattlEyeProtected
        {
            get;
        }

        string SBS_Label_PasswordRequired
        {
            get;
        }

        /// <summary>
        /// ShowMore and ShowLess are the two texts of one toggle, declared with Refresh between
        /// them. Keep both in step when editing.
        /// </summary>
        string SBS_Button_ShowMore
        {
            get;
        }

        string SBS_Button_Refresh
        {
            get;
        }

        string SBS_Button_ShowLess
        {
            get;
        }

        string SBS_Tooltip_SteamWorkshopEnabled
        {
            get;
        }

        /// <summary>
        /// The GroupHeader_ members each have a following empty-state label, such as NoModsRequired
        /// or NoModsHere. The NotAllowedMods header has no such label in this interface.
        /// </summary>
        string SBS_GroupHeader_DlcsUsedByServer
        {
            get;
        }

        string SBS_GroupHeader_RequiredMods
        {
            get;
        }

        string SBS_Label_NoModsRequired
        {
            get;
        }

        string SBS_GroupHeader_AdditionalMods
        {
            get;
        }

        string SBS_Label_NoModsHere
        {
            get;
        }

        string SBS_GroupHeader_NotAllowedMods
        {
            get;
        }

        string SBS_Button_LoadAll
        {
            get;
        }

        string SBS_Button_IgnoreAll
        {
            get;
        }

        string SBS_MenuItem_CopyServerInfoToClipboard
        {
            get;
        }

        /// <summary>
        /// The copied message has a separate header member. Whatever shows the message reads both
        /// getters.
        /// </summary>
        string SBS_Message_ServerInfoCopied
        {
            get;
        }

        string SBS_Message_ServerInfoCopiedHeader
        {
            get;
        }

        string SBS_Hint_FilterBox
        {
            get;
        }

        /// <summary>
        /// These two News_ buttons are separate from News_UnableToLoadPost earlier and from the
        /// tooltip at the end of the interface.
        /// </summary>
        string News_Button_MarkAllAsRead
        {
            get;
        }

        string News_Button_Read
        {
            get;
        }

        /// <summary>
        /// The Units_ members include an error header with a matching _Sub body, and a
        /// not-connected set of header, description, button text and link text. Each part is its
        /// own getter.
        /// </summary>
        string Units_FindUnit
        {
            get;
        }

        string Units_SlotAvailable
        {
            get;
        }

        string Units_ShowServers
        {
            get;
        }

        string Units_ShowWebsite
        {
            get;
        }

        string Units_ShowUnitPage
        {
            get;
        }

        string Units_PreselectUnitCheckTooltip
        {
            get;
        }

        string Units_UnableToLoadErrorHeader
        {
            get;
        }

        string Units_UnableToLoadErrorSub
        {
            get;
        }

        string Units_UseSameUnitCheckBox
        {
            get;
        }

        string Units_PlayWithoutUnit
        {
            get;
        }

        string Units_NoUnitMenuItem
        {
            get;
        }

        string Units_NotConnectedHeader
        {
            get;
        }

        string Units_NotConnectedDescription
        {
            get;
        }

        string Units_NotConnectedButtonText
        {
            get;
        }

        string Units_NotConnectedLinkText
        {
            get;
        }

        /// <summary>
        /// The Dashboard_ members are a generic tooltip, three section headings and two progress
        /// texts, one for reports and one for units data.
        /// </summary>
        string Dashboard_ShowOnWebGenericTooltip
        {
            get;
        }

        string Dashboard_LatestReports
        {
            get;
        }

        string Dashboard_MyUnits
        {
            get;
        }

        string Dashboard_StayInTouch
        {
            get;
        }

        string Dashboard_AcquiringLatestReports
        {
            get;
        }

        string Dashboard_AcquiringUnitsData
        {
            get;
        }

        /// <summary>
        /// There are two forms of the installed-mod notice. One is a whole message. The other comes
        /// as _BeforeName and _AfterName pieces with the mod's name placed between them by the
        /// caller. A wording change must be made in both forms.
        /// </summary>
        string Notification_Message_ModWasInstalled
        {
            get;
        }

        string Notification_Message_ModWasInstalled_BeforeName
        {
            get;
        }

        string Notification_Message_ModWasInstalled_AfterName
        {
            get;
        }

        string Notification_ActionLink_LoadMod
        {
            get;
        }

        /// <summary>
        /// The notification tooltips Previous, Next, Close and CloseAll are separate from the
        /// notification messages above them.
        /// </summary>
        string Notification_Tooltip_Previous
        {
            get;
        }

        string Notification_Tooltip_Next
        {
            get;
        }

        string Notification_Tooltip_Close
        {
            get;
        }

        string Notification_Tooltip_CloseAll
        {
            get;
        }

        /// <summary>
        /// The Mod_Button_ members and the Mod_Tooltip_ after them use the singular prefix Mod_,
        /// not ModStatus_ or ModLabel_, so each is found by its own search.
        /// </summary>
        string Mod_Button_Repair
        {
            get;
        }

        string Mod_Button_OpenFolderInWindowExplorer
        {
            get;
        }

        string Mod_Button_CopyAsLocalMod
        {
            get;
        }

        string Mod_Button_CopyToFolder
        {
            get;
        }

        string Mod_Tooltip_MoreOptionsButtons
        {
            get;
        }

        string Generic_Button_CloseGame
        {
            get;
        }

        string Parameters_Tooltip_CommandLineTooltip
        {
            get;
        }

        /// <summary>
        /// This filter text has the FileDialog_ prefix and no screen prefix. Any file dialog may
        /// read it, so changing it changes every place that uses it.
        /// </summary>
        string FileDialog_AllFilesFilter
        {
            get;
        }

        string Parameters_Tab_Favorites
        {
            get;
        }

        string Parameters_Tab_AllParameters
        {
            get;
        }

        /// <summary>
        /// The active-parameters tooltip is a single getter. Whether it carries a placeholder for
        /// the count is not stated here.
        /// </summary>
        string Parameters_Tooltip_NumberOfActiveParameters
        {
            get;
        }

        string Parameters_Tooltip_AddFavorite
        {
            get;
        }

        string Parameters_Tooltip_RemoveFavorite
        {
            get;
        }

        string Parameters_Hint_FilterBox
        {
            get;
        }

        string Parameters_Button_RestoreDefaults
        {
            get;
        }

        string Parameters_Label_NoFavoriteParameters
        {
            get;
        }

        string Parameters_Button_RestoreFavs
        {
            get;
        }

        /// <summary>
        /// There are six Parameter_Group_ members, each a _DisplayName with no _Description
        /// partner: Basic, Advanced, Client, Host, Author and Compatibility.
        /// </summary>
        string Parameter_Group_Basic_DisplayName
        {
            get;
        }

        string Parameter_Group_Advanced_DisplayName
        {
            get;
        }

        string Parameter_Group_Client_DisplayName
        {
            get;
        }

        string Parameter_Group_Host_DisplayName
        {
            get;
        }

        string Parameter_Group_Author_DisplayName
        {
            get;
        }

        string Parameter_Group_Compatibility_DisplayName
        {
            get;
        }

        string Parameters_Label_CancelSearch
        {
            get;
        }

        string Parameters_Button_CancelSearch
        {
            get;
        }

        /// <summary>
        /// From here on, most Parameter_ entries are a _DisplayName and _Description pair with the
        /// same stem. A new parameter needs both members, and extra suffixes appear on only some of
        /// them.
        /// </summary>
        string Parameter_Platform_DisplayName
        {
            get;
        }

        string Parameter_Platform_Description
        {
            get;
        }

        string Parameter_Mod_DisplayName
        {
            get;
        }

        string Parameter_Mod_Description
        {
            get;
        }

        string Parameter_Skipintro_DisplayName
        {
            get;
        }

        string Parameter_Skipintro_Description
        {
            get;
        }

        string Parameter_Nosplash_DisplayName
        {
            get;
        }

        string Parameter_Nosplash_Description
        {
            get;
        }

        string Parameter_Window_DisplayName
        {
            get;
        }

        string Parameter_Window_Description
        {
            get;
        }

        string Parameter_Name_DisplayName
        {
            get;
        }

        string Parameter_Name_Description
        {
            get;
        }

        string Parameter_Unit_DisplayName
        {
            get;
        }

        string Parameter_Unit_Description
        {
            get;
        }

        string Parameter_Mission_DisplayName
        {
            get;
        }

        string Parameter_Mission_Description
        {
            get;
        }

        /// <summary>
        /// Mission is one of three parameters with a third member, a file filter. The other two are
        /// Par_ParameterFileFilter and Cfg_ConfigFileFilter.
        /// </summary>
        string Parameter_Mission_MissionFileFilter
        {
            get;
        }

        string Parameter_CommandLine_DisplayName
        {
            get;
        }

        string Parameter_CommandLine_Description
        {
            get;
        }

        /// <summary>
        /// CommandLine is the only parameter with a _Note member beside its pair.
        /// </summary>
        string Parameter_CommandLine_Note
        {
            get;
        }

        string Parameter_Par_DisplayName
        {
            get;
        }

        string Parameter_Par_Description
        {
            get;
        }

        string Parameter_Par_ParameterFileFilter
        {
            get;
        }

        string Parameter_Checksignatures_DisplayName
        {
            get;
        }

        string Parameter_Checksignatures_Description
        {
            get;
        }

        string Parameter_Cpucount_DisplayName
        {
            get;
        }

        string Parameter_Cpucount_Description
        {
            get;
        }

        string Parameter_Exthreads_DisplayName
        {
            get;
        }

        string Parameter_Exthreads_Description
        {
            get;
        }

        string Parameter_Malloc_DisplayName
        {
            get;
        }

        /// <summary>
        /// Malloc has a 64-bit display name but no 64-bit description. Maxmem below has both, so
        /// the two parameters do not follow the same pattern.
        /// </summary>
        string Parameter_Malloc_DisplayName64
        {
            get;
        }

        string Parameter_Malloc_Description
        {
            get;
        }

        string Parameter_Enableht_DisplayName
        {
            get;
        }

        string Parameter_Enableht_Description
        {
            get;
        }

        string Parameter_Maxmem_DisplayName
        {
            get;
        }

        /// <summary>
        /// Maxmem has the full set of four members: DisplayName, DisplayName64, Description and
        /// Description64.
        /// </summary>
        string Parameter_Maxmem_DisplayName64
        {
            get;
        }

        string Parameter_Maxmem_Description
        {
            get;
        }

        string Parameter_Maxmem_Description64
        {
            get;
        }

        string Parameter_Maxvram_DisplayName
        {
            get;
        }

        string Parameter_Maxvram_Description
        {
            get;
        }

        string Parameter_Filepatching_DisplayName
        {
            get;
        }

        string Parameter_Filepatching_Description
        {
            get;
        }

        string Parameter_Nologs_DisplayName
        {
            get;
        }

        string Parameter_Nologs_Description
        {
            get;
        }

        string Parameter_World_DisplayName
        {
            get;
        }

        string Parameter_World_Description
        {
            get;
        }

        string Parameter_Profiles_DisplayName
        {
            get;
        }

        string Parameter_Profiles_Description
        {
            get;
        }

        string Parameter_Connect_DisplayName
        {
            get;
        }

        string Parameter_Connect_Description
        {
            get;
        }

        string Parameter_Port_DisplayName
        {
            get;
        }

        string Parameter_Port_Description
        {
            get;
        }

        string Parameter_Password_DisplayName
        {
            get;
        }

        string Parameter_Password_Description
        {
            get;
        }

        string Parameter_Host_DisplayName
        {
            get;
        }

        string Parameter_Host_Description
        {
            get;
        }

        string Parameter_Server_DisplayName
        {
            get;
        }

        string Parameter_Server_Description
        {
            get;
        }

        string Parameter_Servermod_DisplayName
        {
            get;
        }

        string Parameter_Servermod_Description
        {
            get;
        }

        string Parameter_ServerPort_DisplayName
        {
            get;
        }

        string Parameter_ServerPort_Description
        {
            get;
        }

        string Parameter_Pid_DisplayName
        {
            get;
        }

        string Parameter_Pid_Description
        {
            get;
        }

        string Parameter_Ranking_DisplayName
        {
            get;
        }

        string Parameter_Ranking_Description
        {
            get;
        }

        string Parameter_Netlog_DisplayName
        {
            get;
        }

        string Parameter_Netlog_Description
        {
            get;
        }

        string Parameter_Cfg_DisplayName
        {
            get;
        }

        string Parameter_Cfg_Description
        {
            get;
        }

        /// <summary>
        /// This is the third filter member in the Parameter_ run. It follows the same three-member
        /// pattern as Mission and Par.
        /// </summary>
        string Parameter_Cfg_ConfigFileFilter
        {
            get;
        }

        string Parameter_Config_DisplayName
        {
            get;
        }

        string Parameter_Config_Description
        {
            get;
        }

        string Parameter_Bepath_DisplayName
        {
            get;
        }

        string Parameter_Bepath_Description
        {
            get;
        }

        string Parameter_Ip_DisplayName
        {
            get;
        }

        string Parameter_Ip_Description
        {
            get;
        }

        string Parameter_Client_DisplayName
        {
            get;
        }

        string Parameter_Client_Description
        {
            get;
        }

        string Parameter_Loadmissiontomemory_DisplayName
        {
            get;
        }

        string Parameter_Loadmissiontomemory_Description
        {
            get;
        }

        string Parameter_Buldozer_DisplayName
        {
            get;
        }

        string Parameter_Buldozer_Description
        {
            get;
        }

        string Parameter_Init_DisplayName
        {
            get;
        }

        string Parameter_Init_Description
        {
            get;
        }

        string Parameter_Donothing_DisplayName
        {
            get;
        }

        string Parameter_Donothing_Description
        {
            get;
        }

        string Parameter_Nopause_DisplayName
        {
            get;
        }

        string Parameter_Nopause_Description
        {
            get;
        }

        string Parameter_Nosound_DisplayName
        {
            get;
        }

        string Parameter_Nosound_Description
        {
            get;
        }

        string Parameter_Noland_DisplayName
        {
            get;
        }

        string Parameter_Noland_Description
        {
            get;
        }

        string Parameter_Showscripterrors_DisplayName
        {
            get;
        }

        string Parameter_Showscripterrors_Description
        {
            get;
        }

        string Parameter_Autotest_DisplayName
        {
            get;
        }

        string Parameter_Autotest_Description
        {
            get;
        }

        string Parameter_Beta_DisplayName
        {
            get;
        }

        string Parameter_Beta_Description
        {
            get;
        }

        string Parameter_Nocb_DisplayName
        {
            get;
        }

        string Parameter_Nocb_Description
        {
            get;
        }

        string Parameter_HugePages_DisplayName
        {
            get;
        }

        string Parameter_HugePages_Description
        {
            get;
        }

        /// <summary>
        /// The ExtensionInfo_ members name the bitness choices 32bit, 64bit, None, Default32bit and
        /// Default64bit. These are followed by a label, two only-one-bitness flags, four tooltips
        /// and a label for corrupted game extensions.
        /// </summary>
        string ExtensionInfo_32bit
        {
            get;
        }

        string ExtensionInfo_64bit
        {
            get;
        }

        string ExtensionInfo_None
        {
            get;
        }

        string ExtensionInfo_Default32bit
        {
            get;
        }

        string ExtensionInfo_Default64bit
        {
            get;
        }

        string ExtensionInfo_ExtensionsLabel
        {
            get;
        }

        string ExtensionInfo_Flag64bitOnly
        {
            get;
        }

        string ExtensionInfo_Flag32bitOnly
        {
            get;
        }

        /// <summary>
        /// The tooltips here cover no extensions, and then OK and Corrupted for 32-bit and for
        /// 64-bit. That makes four combinations plus the empty case, each a separate getter.
        /// </summary>
        string ExtensionInfo_ToolTip_NoExtensions
        {
            get;
        }

        string ExtensionInfo_ToolTip_Contain32bitOk
        {
            get;
        }

        string ExtensionInfo_ToolTip_Contain32bitCorrupted
        {
            get;
        }

        string ExtensionInfo_ToolTip_Contain64bitOk
        {
            get;
        }

        string ExtensionInfo_ToolTip_Contain64bitCorrupted
        {
            get;
        }

        string ExtensionInfo_CorruptedGameExtensionsLabel
        {
            get;
        }

        /// <summary>
        /// This sub-note belongs to the Platform parameter by name, but it is declared far from
        /// that parameter's pair. Look for it when editing Platform texts.
        /// </summary>
        string Parameter_Platform_SubNote_When32BitOS
        {
            get;
        }

        /// <summary>
        /// There are five BitnessMismatch_Instruction_ members, each a separate case. Two of them
        /// are the switch-to-32bit and switch-to-64bit forms. The caller decides which cases apply.
        /// </summary>
        string BitnessMismatch_Instruction_No64bitOs
        {
            get;
        }

        string BitnessMismatch_Instruction_ModsExclusivelyNotCompatible
        {
            get;
        }

        string BitnessMismatch_Instruction_YouCanSwitchTo32bit
        {
            get;
        }

        string BitnessMismatch_Instruction_YouCanSwitchTo64bit
        {
            get;
        }

        string BitnessMismatch_Instruction_64bitGameNotAvailable
        {
            get;
        }

        /// <summary>
        /// The four MemoryAllocator_ members cover the two wrong bitness cases, a DLL that is not a
        /// valid allocator, and a general invalid-allocator message.
        /// </summary>
        string MemoryAllocator_HasToBe32bit
        {
            get;
        }

        string MemoryAllocator_HasToBe64bit
        {
            get;
        }

        string MemoryAllocator_NotValidAllocatorDll
        {
            get;
        }

        string MemoryAllocator_InvalidAllocatorMessage
        {
            get;
        }

        /// <summary>
        /// This tooltip has the Generic_ prefix, and any screen may read it. The tooltip after it
        /// is a separate member for news posts.
        /// </summary>
        string Generic_OpenWebPageButton_Tooltip
        {
            get;
        }

        /// <summary>
        /// This is the last member of the contract. It is separate from the generic web-page
        /// tooltip above, so the two can differ.
        /// </summary>
        string News_OpensPostInBrowser_Tooltip
        {
            get;
        }
    }
}
