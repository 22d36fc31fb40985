/*
 * Exposes a long list of named UI strings through one static class, so callers can write
 * Strings.Button_Help instead of holding an IStrings object themselves. Each static property reads
 * the IStrings object currently held in _instance and returns that object's member of the same
 * name, with no caching, fallback or formatting in between. _instance starts as a new
 * ResourceDictionaryStrings and can be replaced at any time through Instance; every later read
 * then goes to the replacement. Separately, SetDecorator stores a function that GetResource wraps
 * around a key lookup in the running WPF application's resources, so that function can rewrite
 * each looked-up string.
 */
namespace Launcher
{
	/// <summary>
	/// Provides access to strings used in the application while taking the detail settings into the account.
	/// </summary>
	public static class Strings
	{
		/// <summary>Gets or sets the instance of the <see cref="IStrings"/> made available to the application.</summary>
		public static IStrings Instance
		{
			// Returns whatever was last assigned, including null. Reading Instance itself never
			// dereferences the field, so unlike the forwarding properties below it does not throw
			// when no provider is set.
			get
			{
				// The same static field that every forwarding property reads, so the object
				// returned here is the one that produces the strings on the next property call.
				return _instance;
			}

			// There is no null check. Assigning null is accepted, and the failure only appears
			// later as a NullReferenceException on the first forwarding read, for example
			// Strings.Button_Help after Instance = null. A new object takes effect on the very
			// next read of any property; strings already returned to callers keep their old text.
			set
			{
				// A single store into a static field, so the replacement is shared by every caller
				// in the process; there is no per-window or per-call copy of the provider.
				_instance = value;
			}
		}

		/// <summary>
		/// Every property from here down has this shape: read _instance at the moment of the call
		/// and return its member of the same name, unchanged. Worked example: with Instance set to
		/// an object whose PresetName_UnsavedPreset returns "Unsaved", this returns "Unsaved";
		/// after Instance is set to another object returning "Other", the very next call returns
		/// "Other". A null from the provider comes back as null, since nothing here substitutes a
		/// default.
		/// </summary>
		public static string PresetName_UnsavedPreset { get { return _instance.PresetName_UnsavedPreset; } }
		/// <summary>
		/// The five PresetNameErrorHandling_ErrorMessage_ members that follow are independent
		/// reads; nothing in this class picks one of them for a given input or inserts values into
		/// the text, so any formatting is left to the caller.
		/// </summary>
		public static string PresetNameErrorHandling_ErrorMessage_EmptyPresetNameIsNotAllowed { get { return _instance.PresetNameErrorHandling_ErrorMessage_EmptyPresetNameIsNotAllowed; } }
		public static string PresetNameErrorHandling_ErrorMessage_PresetNameIsLongerThanLimit { get { return _instance.PresetNameErrorHandling_ErrorMessage_PresetNameIsLongerThanLimit; } }
		public static string PresetNameErrorHandling_ErrorMessage_PresetNameMayConsistsOnlyOfLettersAndDigits { get { return _instance.PresetNameErrorHandling_ErrorMessage_PresetNameMayConsistsOnlyOfLettersAndDigits; } }
		/// <summary>
		/// This member and the next one are separate provider members, so they may hold different
		/// text even though both sit in the same group; each is fetched on its own.
		/// </summary>
		public static string PresetNameErrorHandling_ErrorMessage_PresetWithSameNameExists { get { return _instance.PresetNameErrorHandling_ErrorMessage_PresetWithSameNameExists; } }
		public static string PresetNameErrorHandling_ErrorMessage_AnotherPresetAlreadyExistsWhenRename { get { return _instance.PresetNameErrorHandling_ErrorMessage_AnotherPresetAlreadyExistsWhenRename; } }
		/// <summary>
		/// The PresetsViewModel_Question_ members come in Caption and Body pairs (AllowOverride,
		/// then DeletePreset). Both halves of a pair come from the same provider only if Instance
		/// is not reassigned between the two reads, since each read looks _instance up afresh.
		/// </summary>
		public static string PresetsViewModel_Question_AllowOverride_Caption { get { return _instance.PresetsViewModel_Question_AllowOverride_Caption; } }
		public static string PresetsViewModel_Question_AllowOverride_Body { get { return _instance.PresetsViewModel_Question_AllowOverride_Body; } }
		/// <summary>
		/// Second Caption/Body pair; like the first, the two halves are never combined here, so a
		/// dialog that needs both makes two calls.
		/// </summary>
		public static string PresetsViewModel_Question_DeletePreset_Caption { get { return _instance.PresetsViewModel_Question_DeletePreset_Caption; } }
		public static string PresetsViewModel_Question_DeletePreset_Body { get { return _instance.PresetsViewModel_Question_DeletePreset_Body; } }
		/// <summary>
		/// Forwarded as-is; if the provider returns null or an empty string for this member, that
		/// is exactly what the caller receives, because no fallback text exists in this class.
		/// </summary>
		public static string Addons_Message_UnableToOpenAddonFolder { get { return _instance.Addons_Message_UnableToOpenAddonFolder; } }
		/// <summary>
		/// The three tooltip members here take no arguments, so they can only return fixed text;
		/// any item-specific detail has to be added by whoever shows the tooltip.
		/// </summary>
		public static string UpdateAvailableToolTip { get { return _instance.UpdateAvailableToolTip; } }
		public static string ExtensionIsCorruptedToolTip { get { return _instance.ExtensionIsCorruptedToolTip; } }
		public static string ExtensionIsBusyToolTip { get { return _instance.ExtensionIsBusyToolTip; } }
		/// <summary>
		/// A single description string with no parameters, read through _instance like every other
		/// member.
		/// </summary>
		public static string LocalMods_SelectLocalModDescription { get { return _instance.LocalMods_SelectLocalModDescription; } }
		/// <summary>
		/// ModSource_Steam, ModSource_Local and ModSource_Unknown are three separate labels;
		/// choosing which one to show for a given source is not done anywhere in this class.
		/// </summary>
		public static string ModSource_Steam { get { return _instance.ModSource_Steam; } }
		public static string ModSource_Local { get { return _instance.ModSource_Local; } }
		public static string ModSource_Unknown { get { return _instance.ModSource_Unknown; } }
		/// <summary>
		/// The Addons_ members run from here to Addons_Tooltip_RemoveLocalMod. Segments such as
		/// MenuItem, Button, Tooltip, Hint or Label are only part of the member name; they do not
		/// change how the value is fetched, which is the same forwarding read in every case.
		/// </summary>
		public static string Addons_MenuItem_ExportList { get { return _instance.Addons_MenuItem_ExportList; } }
		public static string Addons_MenuItem_ImportList { get { return _instance.Addons_MenuItem_ImportList; } }
		public static string Addons_Button_ImportPreset { get { return _instance.Addons_Button_ImportPreset; } }
		public static string Addons_Tooltip_ImportPreset { get { return _instance.Addons_Tooltip_ImportPreset; } }
		/// <summary>
		/// Addons_Hint_FilterBox is one of several filter-box hints in this class
		/// (SBS_Hint_FilterBox and Parameters_Hint_FilterBox appear further down); each is a
		/// distinct provider member and can carry different text.
		/// </summary>
		public static string Addons_Hint_FilterBox { get { return _instance.Addons_Hint_FilterBox; } }
		/// <summary>
		/// Label and Button variants of CancelSearch are two members, so changing one string in the
		/// provider does not change the other.
		/// </summary>
		public static string Addons_Label_CancelSearch { get { return _instance.Addons_Label_CancelSearch; } }
		public static string Addons_Button_CancelSearch { get { return _instance.Addons_Button_CancelSearch; } }
		public static string Addons_Label_Subscribing { get { return _instance.Addons_Label_Subscribing; } }
		/// <summary>
		/// The RemoveWorkshopMod and RemoveLocalMod tooltips are separate; this class does not
		/// decide which of the two applies to a given mod.
		/// </summary>
		public static string Addons_Tooltip_RemoveWorkshopMod { get { return _instance.Addons_Tooltip_RemoveWorkshopMod; } }
		public static string Addons_Tooltip_RemoveLocalMod { get { return _instance.Addons_Tooltip_RemoveLocalMod; } }
		/// <summary>
		/// Another Caption/Body pair; as with the presets questions, a caller showing both makes
		/// two independent reads through _instance.
		/// </summary>
		public static string Parameters_Question_ResetToDefault_Caption { get { return _instance.Parameters_Question_ResetToDefault_Caption; } }
		public static string Parameters_Question_ResetToDefault_Body { get { return _instance.Parameters_Question_ResetToDefault_Body; } }
		/// <summary>
		/// Returned exactly as the provider stores it; this property does not append it to any
		/// version text or add separators around it.
		/// </summary>
		public static string SafeModeVersionSuffix { get { return _instance.SafeModeVersionSuffix; } }
		/// <summary>
		/// The members from here to MissingPrerequirements_Body_AfterList are six separate strings:
		/// a caption, a text before a list, three VcRedist item names and a text after the list.
		/// This class never joins them, so the caller decides the order and separators.
		/// </summary>
		public static string MissingPrerequirements_Caption { get { return _instance.MissingPrerequirements_Caption; } }
		public static string MissingPrerequirements_Body_BeforeList { get { return _instance.MissingPrerequirements_Body_BeforeList; } }
		/// <summary>
		/// The three VcRedist members differ only in the number in their names; each is a separate
		/// provider member rather than one string with a placeholder.
		/// </summary>
		public static string VcRedist2010X86 { get { return _instance.VcRedist2010X86; } }
		public static string VcRedist2012X86 { get { return _instance.VcRedist2012X86; } }
		public static string VcRedist2013X86 { get { return _instance.VcRedist2013X86; } }
		/// <summary>
		/// Closes the set opened by MissingPrerequirements_Body_BeforeList; it is returned alone,
		/// without the list or the leading text.
		/// </summary>
		public static string MissingPrerequirements_Body_AfterList { get { return _instance.MissingPrerequirements_Body_AfterList; } }
		/// <summary>
		/// Four generic Button_ captions, fetched one by one like everything else; none is shared
		/// with the more specific button members further down, such as Mod_Button_Repair.
		/// </summary>
		public static string Button_Repair { get { return _instance.Button_Repair; } }
		public static string Button_Update { get { return _instance.Button_Update; } }
		public static string Button_Menu { get { return _instance.Button_Menu; } }
		public static string Button_Help { get { return _instance.Button_Help; } }
		/// <summary>
		/// Seven status texts follow (BEInstalling through BEFileBlockingNote). Each has a matching
		/// _LogMessage member in the next block, in the same order, so the displayed text and the
		/// logged text can differ.
		/// </summary>
		public static string BEInstalling { get { return _instance.BEInstalling; } }
		public static string BEInstalled { get { return _instance.BEInstalled; } }
		public static string BEStarting { get { return _instance.BEStarting; } }
		public static string BEUpdating { get { return _instance.BEUpdating; } }
		public static string BELaunching { get { return _instance.BELaunching; } }
		/// <summary>
		/// BEFileBlocked and BEFileBlockingNote are distinct members; the note is not appended to
		/// the blocked text by this class.
		/// </summary>
		public static string BEFileBlocked { get { return _instance.BEFileBlocked; } }
		public static string BEFileBlockingNote { get { return _instance.BEFileBlockingNote; } }
		/// <summary>
		/// The _LogMessage block mirrors the seven status members above, member for member and in
		/// the same order, and then adds one extra member at its end.
		/// </summary>
		public static string BEInstalling_LogMessage { get { return _instance.BEInstalling_LogMessage; } }
		public static string BEInstalled_LogMessage { get { return _instance.BEInstalled_LogMessage; } }
		public static string BEStarting_LogMessage { get { return _instance.BEStarting_LogMessage; } }
		public static string BEUpdating_LogMessage { get { return _instance.BEUpdating_LogMessage; } }
		public static string BELaunching_LogMessage { get { return _instance.BELaunching_LogMessage; } }
		public static string BEFileBlocked_LogMessage { get { return _instance.BEFileBlocked_LogMessage; } }
		public static string BEFileBlockingNote_LogMessage { get { return _instance.BEFileBlockingNote_LogMessage; } }
		/// <summary>
		/// The only _LogMessage member here without a non-log counterpart above; there is no
		/// BEUnknownStatus property for display.
		/// </summary>
		public static string BEUnknownStatus_LogMessage { get { return _instance.BEUnknownStatus_LogMessage; } }
		/// <summary>
		/// Nine failure texts run from here to BEBattlEyeIsElevatedAndUnavailable2. None of them
		/// has a _LogMessage counterpart, unlike the status members above.
		/// </summary>
		public static string BEInstallFailed { get { return _instance.BEInstallFailed; } }
		public static string BEStartupFailed { get { return _instance.BEStartupFailed; } }
		public static string BESCommFailed { get { return _instance.BESCommFailed; } }
		public static string BESUpdateFailed { get { return _instance.BESUpdateFailed; } }
		public static string BELaunchFailed { get { return _instance.BELaunchFailed; } }
		/// <summary>
		/// Like its neighbours, a fixed string with no path or file name filled in by this class.
		/// </summary>
		public static string BEExeNotFound { get { return _instance.BEExeNotFound; } }
		public static string BEInitializationFailed { get { return _instance.BEInitializationFailed; } }
		/// <summary>
		/// This member and the one with the 2 suffix are two independent provider members, not one
		/// string split in two by this class; a caller wanting both reads each.
		/// </summary>
		public static string BEBattlEyeIsElevatedAndUnavailable { get { return _instance.BEBattlEyeIsElevatedAndUnavailable; } }
		public static string BEBattlEyeIsElevatedAndUnavailable2 { get { return _instance.BEBattlEyeIsElevatedAndUnavailable2; } }
		/// <summary>
		/// The PB members run from here to PBSteamInitInProgress, sixteen in all. PBUpdatingName
		/// and PBUpdating are separate reads even though their names share a stem.
		/// </summary>
		public static string PBUpdatingName { get { return _instance.PBUpdatingName; } }
		public static string PBUpdating { get { return _instance.PBUpdating; } }
		public static string PBWorking { get { return _instance.PBWorking; } }
		/// <summary>
		/// The plain member and its _Listed variant on the next line are two provider entries; this
		/// class does not choose between them.
		/// </summary>
		public static string PBWaitingForSteamToDownloadMods { get { return _instance.PBWaitingForSteamToDownloadMods; } }
		public static string PBWaitingForSteamToDownloadMods_Listed { get { return _instance.PBWaitingForSteamToDownloadMods_Listed; } }
		public static string PBModsCorrupted { get { return _instance.PBModsCorrupted; } }
		public static string PBModsAreUpToDate { get { return _instance.PBModsAreUpToDate; } }
		public static string PBWaitingForRestartAndInstall { get { return _instance.PBWaitingForRestartAndInstall; } }
		public static string PBCheckingForUpdates { get { return _instance.PBCheckingForUpdates; } }
		public static string PBSyncing { get { return _instance.PBSyncing; } }
		public static string PBLoadingData { get { return _instance.PBLoadingData; } }
		/// <summary>
		/// The five members from here to PBSteamInitInProgress are separate texts; mapping a client
		/// state to one of them happens outside this class.
		/// </summary>
		public static string PBReadyToPlaySteamIsOnline { get { return _instance.PBReadyToPlaySteamIsOnline; } }
		public static string PBSteamClientIsOffline { get { return _instance.PBSteamClientIsOffline; } }
		public static string PBSteamClientIsNotRunning { get { return _instance.PBSteamClientIsNotRunning; } }
		public static string PBSteamClientInitFailed { get { return _instance.PBSteamClientInitFailed; } }
		public static string PBSteamInitInProgress { get { return _instance.PBSteamInitInProgress; } }
		/// <summary>
		/// NotEnoughSpaceForModInstall and NotEnoughSpaceOnDrive are two fixed strings; no sizes or
		/// drive letters are inserted here.
		/// </summary>
		public static string NotEnoughSpaceForModInstall { get { return _instance.NotEnoughSpaceForModInstall; } }
		public static string NotEnoughSpaceOnDrive { get { return _instance.NotEnoughSpaceOnDrive; } }
		/// <summary>
		/// Four NotReadyReason_ titles (NotReady, Corrupted, BeingProcessed, NotInstalled), each a
		/// plain forwarding read.
		/// </summary>
		public static string NotReadyReason_NotReady_Title { get { return _instance.NotReadyReason_NotReady_Title; } }
		public static string NotReadyReason_Corrupted_Title { get { return _instance.NotReadyReason_Corrupted_Title; } }
		public static string NotReadyReason_BeingProcessed_Title { get { return _instance.NotReadyReason_BeingProcessed_Title; } }
		public static string NotReadyReason_NotInstalled_Title { get { return _instance.NotReadyReason_NotInstalled_Title; } }
		/// <summary>
		/// Eleven ModStatus_Label_ members run from here to DependenciesMissing. The
		/// ModStatus_Tooltip_ block below repeats the same ten names in the same order before its
		/// extras and then ends with DependenciesMissing, giving it thirteen members.
		/// </summary>
		public static string ModStatus_Label_Working { get { return _instance.ModStatus_Label_Working; } }
		public static string ModStatus_Label_Downloading { get { return _instance.ModStatus_Label_Downloading; } }
		public static string ModStatus_Label_Synchronizing { get { return _instance.ModStatus_Label_Synchronizing; } }
		public static string ModStatus_Label_Removing { get { return _instance.ModStatus_Label_Removing; } }
		public static string ModStatus_Label_UpdateQueued { get { return _instance.ModStatus_Label_UpdateQueued; } }
		public static string ModStatus_Label_Corrupted { get { return _instance.ModStatus_Label_Corrupted; } }
		public static string ModStatus_Label_InstallQueued { get { return _instance.ModStatus_Label_InstallQueued; } }
		public static string ModStatus_Label_Listed { get { return _instance.ModStatus_Label_Listed; } }
		public static string ModStatus_Label_NotReady { get { return _instance.ModStatus_Label_NotReady; } }
		/// <summary>
		/// Label and tooltip members for the same status are fetched separately, so updating
		/// ModStatus_Label_OK in the provider leaves ModStatus_Tooltip_OK unchanged.
		/// </summary>
		public static string ModStatus_Label_OK { get { return _instance.ModStatus_Label_OK; } }
		public static string ModStatus_Label_DependenciesMissing { get { return _instance.ModStatus_Label_DependenciesMissing; } }
		/// <summary>
		/// First of thirteen ModStatus_Tooltip_ members, in the label order for the first ten.
		/// </summary>
		public static string ModStatus_Tooltip_Working { get { return _instance.ModStatus_Tooltip_Working; } }
		public static string ModStatus_Tooltip_Downloading { get { return _instance.ModStatus_Tooltip_Downloading; } }
		public static string ModStatus_Tooltip_Synchronizing { get { return _instance.ModStatus_Tooltip_Synchronizing; } }
		public static string ModStatus_Tooltip_Removing { get { return _instance.ModStatus_Tooltip_Removing; } }
		public static string ModStatus_Tooltip_UpdateQueued { get { return _instance.ModStatus_Tooltip_UpdateQueued; } }
		public static string ModStatus_Tooltip_Corrupted { get { return _instance.ModStatus_Tooltip_Corrupted; } }
		public static string ModStatus_Tooltip_InstallQueued { get { return _instance.ModStatus_Tooltip_InstallQueued; } }
		public static string ModStatus_Tooltip_Listed { get { return _instance.ModStatus_Tooltip_Listed; } }
		public static string ModStatus_Tooltip_NotReady { get { return _instance.ModStatus_Tooltip_NotReady; } }
		public static string ModStatus_Tooltip_OK { get { return _instance.ModStatus_Tooltip_OK; } }
		/// <summary>
		/// WasUpdated and WasAutoincluded appear only as tooltips; there are no ModStatus_Label_
		/// members with those names.
		/// </summary>
		public static string ModStatus_Tooltip_WasUpdated { get { return _instance.ModStatus_Tooltip_WasUpdated; } }
		public static string ModStatus_Tooltip_WasAutoincluded { get { return _instance.ModStatus_Tooltip_WasAutoincluded; } }
		/// <summary>
		/// Closes the tooltip block with the same name that closes the label block above.
		/// </summary>
		public static string ModStatus_Tooltip_DependenciesMissing { get { return _instance.ModStatus_Tooltip_DependenciesMissing; } }
		/// <summary>
		/// A fixed placeholder text returned as stored; the check for a missing author is not in
		/// this class.
		/// </summary>
		public static string ExtensionDetail_Author_Unknown { get { return _instance.ExtensionDetail_Author_Unknown; } }
		public static string ModStatus_WhyRestart { get { return _instance.ModStatus_WhyRestart; } }
		/// <summary>
		/// A tooltip member with no arguments, read through _instance like the rest.
		/// </summary>
		public static string IsModifiedStarTooltip { get { return _instance.IsModifiedStarTooltip; } }
		/// <summary>
		/// ModLabel_Updated and ModLabel_AutoIncluded are separate from
		/// ModStatus_Tooltip_WasUpdated and ModStatus_Tooltip_WasAutoincluded above and can hold
		/// different text.
		/// </summary>
		public static string ModLabel_Updated { get { return _instance.ModLabel_Updated; } }
		public static string ModLabel_AutoIncluded { get { return _instance.ModLabel_AutoIncluded; } }
		/// <summary>
		/// Nine Branch_ short names run from here to Branch_Other. The Branch_FullName_ block below
		/// has the same nine names in the same order, so each short name pairs with the full name
		/// at the same position.
		/// </summary>
		public static string Branch_Public { get { return _instance.Branch_Public; } }
		public static string Branch_Development { get { return _instance.Branch_Development; } }
		public static string Branch_ReleaseCandidate { get { return _instance.Branch_ReleaseCandidate; } }
		public static string Branch_Legacy { get { return _instance.Branch_Legacy; } }
		public static string Branch_Manwar { get { return _instance.Branch_Manwar; } }
		public static string Branch_Profiling { get { return _instance.Branch_Profiling; } }
		public static string Branch_ApexSneakPeek { get { return _instance.Branch_ApexSneakPeek; } }
		public static string Branch_Staging { get { return _instance.Branch_Staging; } }
		/// <summary>
		/// Branch_Other is the last of the nine; any choice of it for a branch not in the list is
		/// made outside this class.
		/// </summary>
		public static string Branch_Other { get { return _instance.Branch_Other; } }
		/// <summary>
		/// Nine Branch_FullName_ members, in the same order as the short names above, from Public
		/// to Other.
		/// </summary>
		public static string Branch_FullName_Public { get { return _instance.Branch_FullName_Public; } }
		public static string Branch_FullName_Development { get { return _instance.Branch_FullName_Development; } }
		public static string Branch_FullName_ReleaseCandidate { get { return _instance.Branch_FullName_ReleaseCandidate; } }
		public static string Branch_FullName_Legacy { get { return _instance.Branch_FullName_Legacy; } }
		public static string Branch_FullName_Manwar { get { return _instance.Branch_FullName_Manwar; } }
		public static string Branch_FullName_Profiling { get { return _instance.Branch_FullName_Profiling; } }
		public static string Branch_FullName_ApexSneakPeek { get { return _instance.Branch_FullName_ApexSneakPeek; } }
		public static string Branch_FullName_Staging { get { return _instance.Branch_FullName_Staging; } }
		/// <summary>
		/// Pairs with Branch_Other; the full and short forms are never derived from each other
		/// here.
		/// </summary>
		public static string Branch_FullName_Other { get { return _instance.Branch_FullName_Other; } }
		/// <summary>
		/// Three status members (Signed, NotSigned, PartiallySigned) are followed by one tooltip
		/// and then three _Desc members in the same order; the ModSignatureToolTip_FullySigned
		/// member sits between the statuses and the descriptions.
		/// </summary>
		public static string ModSignatureStatus_Signed { get { return _instance.ModSignatureStatus_Signed; } }
		public static string ModSignatureStatus_NotSigned { get { return _instance.ModSignatureStatus_NotSigned; } }
		public static string ModSignatureStatus_PartiallySigned { get { return _instance.ModSignatureStatus_PartiallySigned; } }
		public static string ModSignatureToolTip_FullySigned { get { return _instance.ModSignatureToolTip_FullySigned; } }
		/// <summary>
		/// The three _Desc members line up with the three ModSignatureStatus_ members above by
		/// name.
		/// </summary>
		public static string ModSignatureStatus_SignedDesc { get { return _instance.ModSignatureStatus_SignedDesc; } }
		public static string ModSignatureStatus_NotSignedDesc { get { return _instance.ModSignatureStatus_NotSignedDesc; } }
		public static string ModSignatureStatus_PartiallySignedDesc { get { return _instance.ModSignatureStatus_PartiallySignedDesc; } }
		/// <summary>
		/// A single tooltip description, independent of the three _Desc members before it.
		/// </summary>
		public static string ModSignatureToolTip_Description { get { return _instance.ModSignatureToolTip_Description; } }
		/// <summary>
		/// Seven ModCorruptionReason_ reasons follow, each immediately followed by its _Sub member:
		/// UnknownPath, NoModFolder, NoAddonFolder, NoPboInAddonFolder, UnauthorizedAccess,
		/// BlockedByUser and ExceptionOnCheck.
		/// </summary>
		public static string ModCorruptionReason_UnknownPath { get { return _instance.ModCorruptionReason_UnknownPath; } }
		/// <summary>
		/// The _Sub text is a separate member from the main reason text, so a caller showing both
		/// reads twice.
		/// </summary>
		public static string ModCorruptionReason_UnknownPath_Sub { get { return _instance.ModCorruptionReason_UnknownPath_Sub; } }
		public static string ModCorruptionReason_NoModFolder { get { return _instance.ModCorruptionReason_NoModFolder; } }
		public static string ModCorruptionReason_NoModFolder_Sub { get { return _instance.ModCorruptionReason_NoModFolder_Sub; } }
		public static string ModCorruptionReason_NoAddonFolder { get { return _instance.ModCorruptionReason_NoAddonFolder; } }
		public static string ModCorruptionReason_NoAddonFolder_Sub { get { return _instance.ModCorruptionReason_NoAddonFolder_Sub; } }
		public static string ModCorruptionReason_NoPboInAddonFolder { get { return _instance.ModCorruptionReason_NoPboInAddonFolder; } }
		public static string ModCorruptionReason_NoPboInAddonFolder_Sub { get { return _instance.ModCorruptionReason_NoPboInAddonFolder_Sub; } }
		public static string ModCorruptionReason_UnauthorizedAccess { get { return _instance.ModCorruptionReason_UnauthorizedAccess; } }
		public static string ModCorruptionReason_UnauthorizedAccess_Sub { get { return _instance.ModCorruptionReason_UnauthorizedAccess_Sub; } }
		public static string ModCorruptionReason_BlockedByUser { get { return _instance.ModCorruptionReason_BlockedByUser; } }
		public static string ModCorruptionReason_BlockedByUser_Sub { get { return _instance.ModCorruptionReason_BlockedByUser_Sub; } }
		/// <summary>
		/// For the last pair, this class supplies no exception text; only the fixed strings come
		/// back.
		/// </summary>
		public static string ModCorruptionReason_ExceptionOnCheck { get { return _instance.ModCorruptionReason_ExceptionOnCheck; } }
		public static string ModCorruptionReason_ExceptionOnCheck_Sub { get { return _instance.ModCorruptionReason_ExceptionOnCheck_Sub; } }
		/// <summary>
		/// A fixed fallback text read from the provider; this class does not use it when other BE
		/// texts are null.
		/// </summary>
		public static string NoMessageFromBattlEye { get { return _instance.NoMessageFromBattlEye; } }
		/// <summary>
		/// A single button text for a hint, read like the other members.
		/// </summary>
		public static string SteamHintButtonText { get { return _instance.SteamHintButtonText; } }
		/// <summary>
		/// Ten ModMaliciosCheck_ members run from here to ModMaliciosCheck_OpenInExplorerToolTip.
		/// The names are forwarded with this exact spelling, so the IStrings members must carry the
		/// same spelling for this class to compile.
		/// </summary>
		public static string ModMaliciosCheck_WindowTitle { get { return _instance.ModMaliciosCheck_WindowTitle; } }
		public static string ModMaliciosCheck_MainBody { get { return _instance.ModMaliciosCheck_MainBody; } }
		/// <summary>
		/// MainBody and MainBody2 are two separate members; this class does not join them.
		/// </summary>
		public static string ModMaliciosCheck_MainBody2 { get { return _instance.ModMaliciosCheck_MainBody2; } }
		public static string ModMaliciosCheck_OpenWebpageLinkText { get { return _instance.ModMaliciosCheck_OpenWebpageLinkText; } }
		public static string ModMaliciosCheck_OpenFolderLinkText { get { return _instance.ModMaliciosCheck_OpenFolderLinkText; } }
		/// <summary>
		/// The two command buttons (UnsubscribeMod and InstallMod) each come as a _Title and
		/// _Description pair, both plain reads.
		/// </summary>
		public static string ModMaliciosCheck_UnsubscribeMod_CommandButton_Title { get { return _instance.ModMaliciosCheck_UnsubscribeMod_CommandButton_Title; } }
		public static string ModMaliciosCheck_UnsubscribeMod_CommandButton_Description { get { return _instance.ModMaliciosCheck_UnsubscribeMod_CommandButton_Description; } }
		public static string ModMaliciosCheck_InstallMod_CommandButton_Title { get { return _instance.ModMaliciosCheck_InstallMod_CommandButton_Title; } }
		public static string ModMaliciosCheck_InstallMod_CommandButton_Description { get { return _instance.ModMaliciosCheck_InstallMod_CommandButton_Description; } }
		public static string ModMaliciosCheck_OpenInExplorerToolTip { get { return _instance.ModMaliciosCheck_OpenInExplorerToolTip; } }
		/// <summary>
		/// A single error text with no post title or identifier inserted by this class.
		/// </summary>
		public static string News_UnableToLoadPost { get { return _instance.News_UnableToLoadPost; } }
		/// <summary>
		/// Eight members run from here to UnusualProcessExit_ExitCodeLabel. Two of them use the
		/// prefix UnusuaProcessExit_; the forwarding calls use the identical names, so renaming
		/// only one side breaks compilation.
		/// </summary>
		public static string UnusualProcessExit_Caption { get { return _instance.UnusualProcessExit_Caption; } }
		public static string UnusualProcessExit_Heading { get { return _instance.UnusualProcessExit_Heading; } }
		public static string UnusualProcessExit_ShowMoreInfoOnWiki { get { return _instance.UnusualProcessExit_ShowMoreInfoOnWiki; } }
		public static string UnusualProcessExit_Feedback_Tracker { get { return _instance.UnusualProcessExit_Feedback_Tracker; } }
		public static string UnusualProcessExit_SelrovelInteractiveSupport { get { return _instance.UnusualProcessExit_SelrovelInteractiveSupport; } }
		/// <summary>
		/// Spelled with the UnusuaProcessExit_ prefix, and forwarded to the IStrings member with
		/// that exact name.
		/// </summary>
		public static string UnusuaProcessExit_ShowDetailButtonText { get { return _instance.UnusuaProcessExit_ShowDetailButtonText; } }
		public static string UnusuaProcessExit_Instruction { get { return _instance.UnusuaProcessExit_Instruction; } }
		/// <summary>
		/// A label only; the exit code value itself is not formatted into it here.
		/// </summary>
		public static string UnusualProcessExit_ExitCodeLabel { get { return _instance.UnusualProcessExit_ExitCodeLabel; } }
		/// <summary>
		/// Thirteen CrashReport_ members run from here to CrashReport_ExportMoreInformationToolTip,
		/// covering buttons, window title, progress and error texts, a save dialog and a checkbox.
		/// </summary>
		public static string CrashReport_Button_SaveReport { get { return _instance.CrashReport_Button_SaveReport; } }
		public static string CrashReport_Button_TryAgain { get { return _instance.CrashReport_Button_TryAgain; } }
		public static string CrashReport_WindowTitle { get { return _instance.CrashReport_WindowTitle; } }
		public static string CrashReport_PreparingReport { get { return _instance.CrashReport_PreparingReport; } }
		public static string CrashReport_GeneratingError { get { return _instance.CrashReport_GeneratingError; } }
		public static string CrashReport_Desc { get { return _instance.CrashReport_Desc; } }
		public static string CrashReport_BasicIntelLabel { get { return _instance.CrashReport_BasicIntelLabel; } }
		public static string CrashReport_ShowMoreInfoOnWiki { get { return _instance.CrashReport_ShowMoreInfoOnWiki; } }
		/// <summary>
		/// The save dialog members (Title, Filter, SavedMessage) are fetched separately; this class
		/// builds no dialog and checks no syntax.
		/// </summary>
		public static string CrashReport_SaveReportDialog_Title { get { return _instance.CrashReport_SaveReportDialog_Title; } }
		/// <summary>
		/// The filter text is passed through as stored, so whatever syntax the dialog that receives
		/// it expects must already be present in the provider's value.
		/// </summary>
		public static string CrashReport_SaveReportDialog_Filter { get { return _instance.CrashReport_SaveReportDialog_Filter; } }
		public static string CrashReport_SaveReportDialog_SavedMessage { get { return _instance.CrashReport_SaveReportDialog_SavedMessage; } }
		public static string CrashReport_ExportMoreInformationCheckBoxLabel { get { return _instance.CrashReport_ExportMoreInformationCheckBoxLabel; } }
		public static string CrashReport_ExportMoreInformationToolTip { get { return _instance.CrashReport_ExportMoreInformationToolTip; } }
		/// <summary>
		/// Six MainMenu_ entries, each a forwarding read with no ordering applied here.
		/// </summary>
		public static string MainMenu_News { get { return _instance.MainMenu_News; } }
		public static string MainMenu_Parameters { get { return _instance.MainMenu_Parameters; } }
		public static string MainMenu_Dashboard { get { return _instance.MainMenu_Dashboard; } }
		public static string MainMenu_Mods { get { return _instance.MainMenu_Mods; } }
		public static string MainMenu_BattlEye { get { return _instance.MainMenu_BattlEye; } }
		public static string MainMenu_Servers { get { return _instance.MainMenu_Servers; } }
		/// <summary>
		/// Two DirectoryTransfer_ texts; no source or target paths are inserted by this class.
		/// </summary>
		public static string DirectoryTransfer_TransferingLabel { get { return _instance.DirectoryTransfer_TransferingLabel; } }
		public static string DirectoryTransfer_UnexpectedFatalError { get { return _instance.DirectoryTransfer_UnexpectedFatalError; } }
		/// <summary>
		/// Eleven OldString_ members run from here to OldString_RegistryKeyNotFound. They are
		/// forwarded exactly like the others; the prefix has no effect on how they are fetched.
		/// </summary>
		public static string OldString_SteamUnavailable { get { return _instance.OldString_SteamUnavailable; } }
		/// <summary>
		/// ErrorCaption and QuestionCaption are separate members, so callers choose which caption
		/// to use.
		/// </summary>
		public static string OldString_ErrorCaption { get { return _instance.OldString_ErrorCaption; } }
		public static string OldString_QuestionCaption { get { return _instance.OldString_QuestionCaption; } }
		public static string OldString_AddonStillDownloading { get { return _instance.OldString_AddonStillDownloading; } }
		/// <summary>
		/// OldString_UnsubscribeAddon and its Caption member on the next line form a text/caption
		/// pair read independently.
		/// </summary>
		public static string OldString_UnsubscribeAddon { get { return _instance.OldString_UnsubscribeAddon; } }
		public static string OldString_UnsubscribeAddonCaption { get { return _instance.OldString_UnsubscribeAddonCaption; } }
		public static string OldString_OfflineModeUnsubscribe { get { return _instance.OldString_OfflineModeUnsubscribe; } }
		public static string OldString_OfflineModeRepair { get { return _instance.OldString_OfflineModeRepair; } }
		public static string OldString_Restart { get { return _instance.OldString_Restart; } }
		public static string OldString_Arma3ExeMissing { get { return _instance.OldString_Arma3ExeMissing; } }
		public static string OldString_RegistryKeyNotFound { get { return _instance.OldString_RegistryKeyNotFound; } }
		/// <summary>
		/// Thirty-one GameType_ members run from here to GameType_Vanguard. The _Abbr block below
		/// has the same thirty-one names in the same order, so the full name and abbreviation for
		/// one game type sit at matching positions.
		/// </summary>
		public static string GameType_Unknown { get { return _instance.GameType_Unknown; } }
		public static string GameType_DM { get { return _instance.GameType_DM; } }
		public static string GameType_CTF { get { return _instance.GameType_CTF; } }
		public static string GameType_Coop { get { return _instance.GameType_Coop; } }
		public static string GameType_CTI { get { return _instance.GameType_CTI; } }
		public static string GameType_SC { get { return _instance.GameType_SC; } }
		public static string GameType_TDM { get { return _instance.GameType_TDM; } }
		public static string GameType_RPG { get { return _instance.GameType_RPG; } }
		public static string GameType_Seize { get { return _instance.GameType_Seize; } }
		public static string GameType_Defend { get { return _instance.GameType_Defend; } }
		public static string GameType_Sandbox { get { return _instance.GameType_Sandbox; } }
		public static string GameType_Zeus { get { return _instance.GameType_Zeus; } }
		public static string GameType_EndGame { get { return _instance.GameType_EndGame; } }
		public static string GameType_Support { get { return _instance.GameType_Support; } }
		public static string GameType_ApexProtocol { get { return _instance.GameType_ApexProtocol; } }
		public static string GameType_KingOfTheHill { get { return _instance.GameType_KingOfTheHill; } }
		public static string GameType_LastManStanding { get { return _instance.GameType_LastManStanding; } }
		public static string GameType_Survival { get { return _instance.GameType_Survival; } }
		/// <summary>
		/// The Z-prefixed members from here to GameType_ZvP are ordinary members like the rest;
		/// each is fetched by its exact name.
		/// </summary>
		public static string GameType_ZDM { get { return _instance.GameType_ZDM; } }
		public static string GameType_ZCTF { get { return _instance.GameType_ZCTF; } }
		public static string GameType_ZCoop { get { return _instance.GameType_ZCoop; } }
		public static string GameType_ZSC { get { return _instance.GameType_ZSC; } }
		public static string GameType_ZCTI { get { return _instance.GameType_ZCTI; } }
		public static string GameType_ZTDM { get { return _instance.GameType_ZTDM; } }
		public static string GameType_ZRPG { get { return _instance.GameType_ZRPG; } }
		public static string GameType_ZGM { get { return _instance.GameType_ZGM; } }
		public static string GameType_ZvZ { get { return _instance.GameType_ZvZ; } }
		public static string GameType_ZvP { get { return _instance.GameType_ZvP; } }
		public static string GameType_Patrol { get { return _instance.GameType_Patrol; } }
		public static string GameType_Escape { get { return _instance.GameType_Escape; } }
		/// <summary>
		/// Last of the thirty-one full names; its abbreviation is the last member of the next
		/// block.
		/// </summary>
		public static string GameType_Vanguard { get { return _instance.GameType_Vanguard; } }
		/// <summary>
		/// Thirty-one GameType_..._Abbr members, in the same order as the full names above;
		/// GameType_Unknown_Abbr pairs with GameType_Unknown.
		/// </summary>
		public static string GameType_Unknown_Abbr { get { return _instance.GameType_Unknown_Abbr; } }
		public static string GameType_DM_Abbr { get { return _instance.GameType_DM_Abbr; } }
		public static string GameType_CTF_Abbr { get { return _instance.GameType_CTF_Abbr; } }
		public static string GameType_Coop_Abbr { get { return _instance.GameType_Coop_Abbr; } }
		public static string GameType_CTI_Abbr { get { return _instance.GameType_CTI_Abbr; } }
		public static string GameType_SC_Abbr { get { return _instance.GameType_SC_Abbr; } }
		public static string GameType_TDM_Abbr { get { return _instance.GameType_TDM_Abbr; } }
		public static string GameType_RPG_Abbr { get { return _instance.GameType_RPG_Abbr; } }
		public static string GameType_Seize_Abbr { get { return _instance.GameType_Seize_Abbr; } }
		public static string GameType_Defend_Abbr { get { return _instance.GameType_Defend_Abbr; } }
		public static string GameType_Sandbox_Abbr { get { return _instance.GameType_Sandbox_Abbr; } }
		public static string GameType_Zeus_Abbr { get { return _instance.GameType_Zeus_Abbr; } }
		public static string GameType_EndGame_Abbr { get { return _instance.GameType_EndGame_Abbr; } }
		public static string GameType_Support_Abbr { get { return _instance.GameType_Support_Abbr; } }
		public static string GameType_ApexProtocol_Abbr { get { return _instance.GameType_ApexProtocol_Abbr; } }
		public static string GameType_KingOfTheHill_Abbr { get { return _instance.GameType_KingOfTheHill_Abbr; } }
		public static string GameType_LastManStanding_Abbr { get { return _instance.GameType_LastManStanding_Abbr; } }
		public static string GameType_Survival_Abbr { get { return _instance.GameType_Survival_Abbr; } }
		public static string GameType_ZDM_Abbr { get { return _instance.GameType_ZDM_Abbr; } }
		public static string GameType_ZCTF_Abbr { get { return _instance.GameType_ZCTF_Abbr; } }
		public static string GameType_ZCoop_Abbr { get { return _instance.GameType_ZCoop_Abbr; } }
		public static string GameType_ZSC_Abbr { get { return _instance.GameType_ZSC_Abbr; } }
		public static string GameType_ZCTI_Abbr { get { return _instance.GameType_ZCTI_Abbr; } }
		public static string GameType_ZTDM_Abbr { get { return _instance.GameType_ZTDM_Abbr; } }
		public static string GameType_ZRPG_Abbr { get { return _instance.GameType_ZRPG_Abbr; } }
		public static string GameType_ZGM_Abbr { get { return _instance.GameType_ZGM_Abbr; } }
		public static string GameType_ZvZ_Abbr { get { return _instance.GameType_ZvZ_Abbr; } }
		public static string GameType_ZvP_Abbr { get { return _instance.GameType_ZvP_Abbr; } }
		public static string GameType_Patrol_Abbr { get { return _instance.GameType_Patrol_Abbr; } }
		public static string GameType_Escape_Abbr { get { return _instance.GameType_Escape_Abbr; } }
		/// <summary>
		/// Closes the abbreviation block; the two blocks are kept separately, so adding a game type
		/// means adding a member to each.
		/// </summary>
		public static string GameType_Vanguard_Abbr { get { return _instance.GameType_Vanguard_Abbr; } }
		/// <summary>
		/// The SBS_ members run from here to SBS_Hint_FilterBox and make up the largest block. The
		/// first fourteen are tooltips; the name segment after SBS_ only groups them and does not
		/// change the lookup.
		/// </summary>
		public static string SBS_Tooltip_RefreshServers { get { return _instance.SBS_Tooltip_RefreshServers; } }
		public static string SBS_Tooltip_CancelRefreshServers { get { return _instance.SBS_Tooltip_CancelRefreshServers; } }
		public static string SBS_Tooltip_AddToFavorites { get { return _instance.SBS_Tooltip_AddToFavorites; } }
		public static string SBS_Tooltip_RemoveFromFavorites { get { return _instance.SBS_Tooltip_RemoveFromFavorites; } }
		/// <summary>
		/// RequiresAPassword and DoesNotRequireAPassword are two members, as are the two Battleye
		/// protection tooltips below; choosing one per server is not done here.
		/// </summary>
		public static string SBS_Tooltip_RequiresAPassword { get { return _instance.SBS_Tooltip_RequiresAPassword; } }
		public static string SBS_Tooltip_DoesNotRequireAPassword { get { return _instance.SBS_Tooltip_DoesNotRequireAPassword; } }
		public static string SBS_Tooltip_IsProtectedByBattleyeAntiCheat { get { return _instance.SBS_Tooltip_IsProtectedByBattleyeAntiCheat; } }
		public static string SBS_Tooltip_IsNotProtectedByBattleyeAntiCheat { get { return _instance.SBS_Tooltip_IsNotProtectedByBattleyeAntiCheat; } }
		public static string SBS_Tooltip_SortList { get { return _instance.SBS_Tooltip_SortList; } }
		/// <summary>
		/// Member names in this block can carry a whole phrase; the getter forwards by identical
		/// name, so renaming one requires the matching IStrings member to be renamed as well.
		/// </summary>
		public static string SBS_Tooltip_LaunchesAGameToCreateANewLANServerHostedOnThisComputer { get { return _instance.SBS_Tooltip_LaunchesAGameToCreateANewLANServerHostedOnThisComputer; } }
		public static string SBS_Tooltip_ConnectDirectlyToAServerWithIPAddress { get { return _instance.SBS_Tooltip_ConnectDirectlyToAServerWithIPAddress; } }
		public static string SBS_Tooltip_LetUsFindYouAServerYouCanJoinRightAwayAndPlayQuickly { get { return _instance.SBS_Tooltip_LetUsFindYouAServerYouCanJoinRightAwayAndPlayQuickly; } }
		public static string SBS_Tooltip_RecentFilters { get { return _instance.SBS_Tooltip_RecentFilters; } }
		public static string SBS_Tooltip_SimplyLaunchesTheGameWithCurrentModsAndParameters { get { return _instance.SBS_Tooltip_SimplyLaunchesTheGameWithCurrentModsAndParameters; } }
		/// <summary>
		/// A hint text for a filter box, separate from SBS_Hint_FilterBox further down.
		/// </summary>
		public static string SBS_Hint_StartTypingToAddAFilterOrUseFILTERSButton { get { return _instance.SBS_Hint_StartTypingToAddAFilterOrUseFILTERSButton; } }
		/// <summary>
		/// Labels from here to SBS_Label_Marksmen include pairs such as SBS_Label_Arma3Zeus and
		/// SBS_Label_Zeus, which are separate members and may hold different text.
		/// </summary>
		public static string SBS_Label_GameVersion { get { return _instance.SBS_Label_GameVersion; } }
		public static string SBS_Label_Map { get { return _instance.SBS_Label_Map; } }
		public static string SBS_Label_Difficulty { get { return _instance.SBS_Label_Difficulty; } }
		public static string SBS_Label_AILevel { get { return _instance.SBS_Label_AILevel; } }
		public static string SBS_Label_OfficialExpansions { get { return _instance.SBS_Label_OfficialExpansions; } }
		public static string SBS_Label_IPAddress { get { return _instance.SBS_Label_IPAddress; } }
		public static string SBS_Label_ServerType { get { return _instance.SBS_Label_ServerType; } }
		/// <summary>
		/// A label returned as stored; whether it is shown for an empty value is decided outside
		/// this class.
		/// </summary>
		public static string SBS_Label_None { get { return _instance.SBS_Label_None; } }
		public static string SBS_Label_Arma3Zeus { get { return _instance.SBS_Label_Arma3Zeus; } }
		public static string SBS_Label_Zeus { get { return _instance.SBS_Label_Zeus; } }
		public static string SBS_Label_Arma3Karts { get { return _instance.SBS_Label_Arma3Karts; } }
		public static string SBS_Label_Karts { get { return _instance.SBS_Label_Karts; } }
		public static string SBS_Label_Arma3Helicopters { get { return _instance.SBS_Label_Arma3Helicopters; } }
		public static string SBS_Label_Helicopters { get { return _instance.SBS_Label_Helicopters; } }
		public static string SBS_Label_Arma3Marksmen { get { return _instance.SBS_Label_Arma3Marksmen; } }
		public static string SBS_Label_Marksmen { get { return _instance.SBS_Label_Marksmen; } }
		/// <summary>
		/// Five column headers (Name, Type, Mission, Players, Ping); the column order on screen is
		/// not set here.
		/// </summary>
		public static string SBS_ColumnHeader_Name { get { return _instance.SBS_ColumnHeader_Name; } }
		public static string SBS_ColumnHeader_Type { get { return _instance.SBS_ColumnHeader_Type; } }
		public static string SBS_ColumnHeader_Mission { get { return _instance.SBS_ColumnHeader_Mission; } }
		public static string SBS_ColumnHeader_Players { get { return _instance.SBS_ColumnHeader_Players; } }
		public static string SBS_ColumnHeader_Ping { get { return _instance.SBS_ColumnHeader_Ping; } }
		/// <summary>
		/// MissingMods, AvailableMods and UnrecognizedMods are three separate labels.
		/// </summary>
		public static string SBS_Label_MissingMods { get { return _instance.SBS_Label_MissingMods; } }
		public static string SBS_Label_AvailableMods { get { return _instance.SBS_Label_AvailableMods; } }
		public static string SBS_Label_UnrecognizedMods { get { return _instance.SBS_Label_UnrecognizedMods; } }
		/// <summary>
		/// Seven SBS_Button_ captions run to SBS_Button_Filters; more SBS_Button_ members appear
		/// further down, since the members are not sorted by kind.
		/// </summary>
		public static string SBS_Button_MoreDetails { get { return _instance.SBS_Button_MoreDetails; } }
		public static string SBS_Button_Join { get { return _instance.SBS_Button_Join; } }
		public static string SBS_Button_GetApex { get { return _instance.SBS_Button_GetApex; } }
		public static string SBS_Button_GetDlcs { get { return _instance.SBS_Button_GetDlcs; } }
		public static string SBS_Button_Locked { get { return _instance.SBS_Button_Locked; } }
		public static string SBS_Button_Apply { get { return _instance.SBS_Button_Apply; } }
		public static string SBS_Button_Filters { get { return _instance.SBS_Button_Filters; } }
		/// <summary>
		/// Five tab headers (Internet, Favorites, Recent, Friends, Units); each has a related
		/// empty-list label in the run that follows.
		/// </summary>
		public static string SBS_TabHeader_Internet { get { return _instance.SBS_TabHeader_Internet; } }
		public static string SBS_TabHeader_Favorites { get { return _instance.SBS_TabHeader_Favorites; } }
		public static string SBS_TabHeader_Recent { get { return _instance.SBS_TabHeader_Recent; } }
		public static string SBS_TabHeader_Friends { get { return _instance.SBS_TabHeader_Friends; } }
		public static string SBS_TabHeader_Units { get { return _instance.SBS_TabHeader_Units; } }
		/// <summary>
		/// Texts from here to SBS_Label_LookingForServers cover empty or failed server lists; each
		/// is a fixed string with no counts filled in.
		/// </summary>
		public static string SBS_Label_MarkYourFavoriteServerWithAStarToSaveItHere { get { return _instance.SBS_Label_MarkYourFavoriteServerWithAStarToSaveItHere; } }
		public static string SBS_Label_ThereAreNoServersYet { get { return _instance.SBS_Label_ThereAreNoServersYet; } }
		public static string SBS_Label_BrowseTheInternetToFindTheServerYouExactlyWant { get { return _instance.SBS_Label_BrowseTheInternetToFindTheServerYouExactlyWant; } }
		public static string SBS_Label_HereAreTheServersYourSteamFriendsArePlayingOnAtTheMoment { get { return _instance.SBS_Label_HereAreTheServersYourSteamFriendsArePlayingOnAtTheMoment; } }
		public static string SBS_Label_CannotRetrieveTheServerListCheckYourInternetConnection { get { return _instance.SBS_Label_CannotRetrieveTheServerListCheckYourInternetConnection; } }
		public static string SBS_Label_NoUnitServers { get { return _instance.SBS_Label_NoUnitServers; } }
		public static string SBS_Label_LookingForServers { get { return _instance.SBS_Label_LookingForServers; } }
		/// <summary>
		/// A single long-named label; as with all members here, the name must match the IStrings
		/// member exactly.
		/// </summary>
		public static string SBS_Label_SteamIsOfflineOrNotRunningListOfServersIsNotAvailable { get { return _instance.SBS_Label_SteamIsOfflineOrNotRunningListOfServersIsNotAvailable; } }
		/// <summary>
		/// Filter labels run from here to SBS_Label_Players; SBS_Label_ServerName and
		/// SBS_Label_ServerNameOrAddress are separate members.
		/// </summary>
		public static string SBS_Label_GameType { get { return _instance.SBS_Label_GameType; } }
		public static string SBS_Label_ServerName { get { return _instance.SBS_Label_ServerName; } }
		public static string SBS_Label_ServerNameOrAddress { get { return _instance.SBS_Label_ServerNameOrAddress; } }
		public static string SBS_Label_MapName { get { return _instance.SBS_Label_MapName; } }
		public static string SBS_Label_MissionName { get { return _instance.SBS_Label_MissionName; } }
		public static string SBS_Label_Battleye { get { return _instance.SBS_Label_Battleye; } }
		public static string SBS_Label_MaxPing { get { return _instance.SBS_Label_MaxPing; } }
		public static string SBS_Label_Players { get { return _instance.SBS_Label_Players; } }
		/// <summary>
		/// Nine SBS_Checkbox_ members run from here to SBS_Checkbox_HideVanillaServers; two more
		/// checkbox members spelled SBS_CheckBox_ follow a few lines down, and the different casing
		/// is part of their names.
		/// </summary>
		public static string SBS_Checkbox_ShowOnlyServersICanJoinRightAway { get { return _instance.SBS_Checkbox_ShowOnlyServersICanJoinRightAway; } }
		public static string SBS_Checkbox_OfficialServersOnly { get { return _instance.SBS_Checkbox_OfficialServersOnly; } }
		public static string SBS_Checkbox_NoPasswordRequired { get { return _instance.SBS_Checkbox_NoPasswordRequired; } }
		public static string SBS_Checkbox_HideFullServers { get { return _instance.SBS_Checkbox_HideFullServers; } }
		public static string SBS_Checkbox_HideEmptyServers { get { return _instance.SBS_Checkbox_HideEmptyServers; } }
		public static string SBS_Checkbox_HideMonetizedServers { get { return _instance.SBS_Checkbox_HideMonetizedServers; } }
		public static string SBS_Checkbox_HideLockedServers { get { return _instance.SBS_Checkbox_HideLockedServers; } }
		public static string SBS_Checkbox_HideModdedServers { get { return _instance.SBS_Checkbox_HideModdedServers; } }
		public static string SBS_Checkbox_HideVanillaServers { get { return _instance.SBS_Checkbox_HideVanillaServers; } }
		/// <summary>
		/// Labels for FlightModel, 3RdPersonView, WeaponCrosshair and ServerState; the combo box
		/// items that go with them appear just below.
		/// </summary>
		public static string SBS_Label_FlightModel { get { return _instance.SBS_Label_FlightModel; } }
		public static string SBS_Label_3RdPersonView { get { return _instance.SBS_Label_3RdPersonView; } }
		public static string SBS_Label_WeaponCrosshair { get { return _instance.SBS_Label_WeaponCrosshair; } }
		public static string SBS_Label_ServerState { get { return _instance.SBS_Label_ServerState; } }
		/// <summary>
		/// Spelled SBS_CheckBox_ with a capital B, unlike the SBS_Checkbox_ block above; the
		/// forwarding uses this exact name.
		/// </summary>
		public static string SBS_CheckBox_ServerIsDedicated { get { return _instance.SBS_CheckBox_ServerIsDedicated; } }
		public static string SBS_CheckBox_HideServersUsingUnownedPremiumContent { get { return _instance.SBS_CheckBox_HideServersUsingUnownedPremiumContent; } }
		/// <summary>
		/// Six SBS_ComboBoxItem_ members: Enabled, Disabled, two flight models, Any and
		/// Any_NoParent; the last two are distinct members.
		/// </summary>
		public static string SBS_ComboBoxItem_Enabled { get { return _instance.SBS_ComboBoxItem_Enabled; } }
		public static string SBS_ComboBoxItem_Disabled { get { return _instance.SBS_ComboBoxItem_Disabled; } }
		public static string SBS_ComboBoxItem_FlightModelStandard { get { return _instance.SBS_ComboBoxItem_FlightModelStandard; } }
		public static string SBS_ComboBoxItem_FlightModelAdvanced { get { return _instance.SBS_ComboBoxItem_FlightModelAdvanced; } }
		public static string SBS_ComboBoxItem_Any { get { return _instance.SBS_ComboBoxItem_Any; } }
		public static string SBS_ComboBoxItem_Any_NoParent { get { return _instance.SBS_ComboBoxItem_Any_NoParent; } }
		/// <summary>
		/// A single label, separate from the tab headers and column headers above.
		/// </summary>
		public static string SBS_Label_Servers { get { return _instance.SBS_Label_Servers; } }
		/// <summary>
		/// Two difficulty-style label sets follow: Novice, Normal, Expert, Custom, then Recruit,
		/// Regular, Veteran, CustomDifficulty, Elite. Each is its own member; no mapping between
		/// the sets exists here.
		/// </summary>
		public static string SBS_Label_Novice { get { return _instance.SBS_Label_Novice; } }
		public static string SBS_Label_Normal { get { return _instance.SBS_Label_Normal; } }
		public static string SBS_Label_Expert { get { return _instance.SBS_Label_Expert; } }
		public static string SBS_Label_Custom { get { return _instance.SBS_Label_Custom; } }
		public static string SBS_Label_Recruit { get { return _instance.SBS_Label_Recruit; } }
		public static string SBS_Label_Regular { get { return _instance.SBS_Label_Regular; } }
		public static string SBS_Label_Veteran { get { return _instance.SBS_Label_Veteran; } }
		public static string SBS_Label_CustomDifficulty { get { return _instance.SBS_Label_CustomDifficulty; } }
		public static string SBS_Label_Elite { get { return _instance.SBS_Label_Elite; } }
		/// <summary>
		/// A single label, separate from SBS_Label_NoModsRequired and SBS_Label_NoModsHere further
		/// down.
		/// </summary>
		public static string SBS_Label_NoMods { get { return _instance.SBS_Label_NoMods; } }
		/// <summary>
		/// The sort menu: one group header followed by nine SBS_MenuItem_ entries, from DefaultSort
		/// to FreeSlots.
		/// </summary>
		public static string SBS_MenuItemGroupHeader_SortBy { get { return _instance.SBS_MenuItemGroupHeader_SortBy; } }
		public static string SBS_MenuItem_DefaultSort { get { return _instance.SBS_MenuItem_DefaultSort; } }
		public static string SBS_MenuItem_Ping { get { return _instance.SBS_MenuItem_Ping; } }
		public static string SBS_MenuItem_ServerName { get { return _instance.SBS_MenuItem_ServerName; } }
		public static string SBS_MenuItem_ServerState { get { return _instance.SBS_MenuItem_ServerState; } }
		public static string SBS_MenuItem_GameType { get { return _instance.SBS_MenuItem_GameType; } }
		public static string SBS_MenuItem_MissionName { get { return _instance.SBS_MenuItem_MissionName; } }
		public static string SBS_MenuItem_RelativeFullness { get { return _instance.SBS_MenuItem_RelativeFullness; } }
		public static string SBS_MenuItem_MaxPlayers { get { return _instance.SBS_MenuItem_MaxPlayers; } }
		public static string SBS_MenuItem_CurrentPlayers { get { return _instance.SBS_MenuItem_CurrentPlayers; } }
		public static string SBS_MenuItem_FreeSlots { get { return _instance.SBS_MenuItem_FreeSlots; } }
		/// <summary>
		/// The sort order group: a header plus Ascending and Descending, independent of the sort
		/// key members above.
		/// </summary>
		public static string SBS_MenuItemGroupHeader_SortOrder { get { return _instance.SBS_MenuItemGroupHeader_SortOrder; } }
		public static string SBS_MenuItem_Ascending { get { return _instance.SBS_MenuItem_Ascending; } }
		public static string SBS_MenuItem_Descending { get { return _instance.SBS_MenuItem_Descending; } }
		/// <summary>
		/// Unknown and Undefined are two separate labels, followed by nine server state labels from
		/// SelectingMission to MissionAborted.
		/// </summary>
		public static string SBS_Label_Unknown { get { return _instance.SBS_Label_Unknown; } }
		public static string SBS_Label_Undefined { get { return _instance.SBS_Label_Undefined; } }
		public static string SBS_Label_SelectingMission { get { return _instance.SBS_Label_SelectingMission; } }
		public static string SBS_Label_EditingMission { get { return _instance.SBS_Label_EditingMission; } }
		public static string SBS_Label_AssigningRoles { get { return _instance.SBS_Label_AssigningRoles; } }
		public static string SBS_Label_SendingMission { get { return _instance.SBS_Label_SendingMission; } }
		public static string SBS_Label_LoadingGame { get { return _instance.SBS_Label_LoadingGame; } }
		public static string SBS_Label_Briefing { get { return _instance.SBS_Label_Briefing; } }
		public static string SBS_Label_Playing { get { return _instance.SBS_Label_Playing; } }
		public static string SBS_Label_Debriefing { get { return _instance.SBS_Label_Debriefing; } }
		public static string SBS_Label_MissionAborted { get { return _instance.SBS_Label_MissionAborted; } }
		/// <summary>
		/// Members for a connect window: title, port and password labels, and a connect button; no
		/// address or port values are inserted here.
		/// </summary>
		public static string SBS_WindowTitle_ConnectToTheServer { get { return _instance.SBS_WindowTitle_ConnectToTheServer; } }
		public static string SBS_Label_Port { get { return _instance.SBS_Label_Port; } }
		public static string SBS_Label_PasswordIfRequired { get { return _instance.SBS_Label_PasswordIfRequired; } }
		/// <summary>
		/// Password prompt texts (title, explanation, label); the password itself is never handled
		/// by this class.
		/// </summary>
		public static string SBS_WindowTitle_PasswordRequired { get { return _instance.SBS_WindowTitle_PasswordRequired; } }
		public static string SBS_Label_ThisServerRequiresAPasswordToJoin { get { return _instance.SBS_Label_ThisServerRequiresAPasswordToJoin; } }
		public static string SBS_Label_Password { get { return _instance.SBS_Label_Password; } }
		public static string SBS_Button_Connect { get { return _instance.SBS_Button_Connect; } }
		/// <summary>
		/// A Battleye requirement window: title, two explanation labels, and two button captions.
		/// </summary>
		public static string SBS_WindowTitle_BattleyeAntiCheatRequired { get { return _instance.SBS_WindowTitle_BattleyeAntiCheatRequired; } }
		public static string SBS_Label_TheServerYouWantToJoinRequiresBattleyeToBeEnabled { get { return _instance.SBS_Label_TheServerYouWantToJoinRequiresBattleyeToBeEnabled; } }
		public static string SBS_Label_DoYouWantToEnableItAutomatically { get { return _instance.SBS_Label_DoYouWantToEnableItAutomatically; } }
		public static string SBS_Button_EnableBattleyeAndJoin { get { return _instance.SBS_Button_EnableBattleyeAndJoin; } }
		public static string SBS_Button_CancelJoining { get { return _instance.SBS_Button_CancelJoining; } }
		/// <summary>
		/// File patching window texts. The "enabled" variant of the requirement label sits apart
		/// from the "disabled" one, further down among the SBS_Label_ members; both are ordinary
		/// reads.
		/// </summary>
		public static string SBS_WindowTitle_FilePatchingRequired { get { return _instance.SBS_WindowTitle_FilePatchingRequired; } }
		public static string SBS_Label_TheServerYouWantToJoinRequiresFilePatchingToBeDisabled { get { return _instance.SBS_Label_TheServerYouWantToJoinRequiresFilePatchingToBeDisabled; } }
		public static string SBS_Label_AllowFilePatchingAndJoin { get { return _instance.SBS_Label_AllowFilePatchingAndJoin; } }
		/// <summary>
		/// The longest member name in the class; it forwards to an IStrings member with the same
		/// name, like all others.
		/// </summary>
		public static string SBS_Tooltip_ArmaDLCIsMissingYouCanStillJoinTheServerButYouMightExperienceLimitedAccessToSomeAssetsEGVehiclesOrWeapons { get { return _instance.SBS_Tooltip_ArmaDLCIsMissingYouCanStillJoinTheServerButYouMightExperienceLimitedAccessToSomeAssetsEGVehiclesOrWeapons; } }
		/// <summary>
		/// The mods window block: title, an intro label and several SBS_CommandButton_ members with
		/// their explanation texts.
		/// </summary>
		public static string SBS_WindowTitle_Mods { get { return _instance.SBS_WindowTitle_Mods; } }
		public static string SBS_Label_ThisServerUsesTheFollowingMods { get { return _instance.SBS_Label_ThisServerUsesTheFollowingMods; } }
		public static string SBS_CommandButton_SetupSteamWorkshopMods { get { return _instance.SBS_CommandButton_SetupSteamWorkshopMods; } }
		public static string SBS_CommandButton_SetupModsAndJoin { get { return _instance.SBS_CommandButton_SetupModsAndJoin; } }
		public static string SBS_CommandButton_JoinOnly { get { return _instance.SBS_CommandButton_JoinOnly; } }
		public static string SBS_CommandButton_Locked { get { return _instance.SBS_CommandButton_Locked; } }
		/// <summary>
		/// Explanation texts for the command buttons follow their titles here, while separate
		/// _Description members for SetupModsAndJoin, JoinOnly and Locked appear further down.
		/// </summary>
		public static string SBS_CommandButton_ModsAlreadyInYourListWillBeLoadedMissingModsWillBeSubscribedFirst { get { return _instance.SBS_CommandButton_ModsAlreadyInYourListWillBeLoadedMissingModsWillBeSubscribedFirst; } }
		public static string SBS_CommandButton_OnlySubscribeMissingSteamWorkshopMods { get { return _instance.SBS_CommandButton_OnlySubscribeMissingSteamWorkshopMods; } }
		public static string SBS_CommandButton_ModsWillNotBeLoadedAfterSubscription { get { return _instance.SBS_CommandButton_ModsWillNotBeLoadedAfterSubscription; } }
		public static string SBS_CommandButton_ChangeModsInYourLibrary { get { return _instance.SBS_CommandButton_ChangeModsInYourLibrary; } }
		public static string SBS_CommandButton_SwitchToTheLibraryToManuallyLoadOrUnloadModsWeCantProperlyIdentifyHere { get { return _instance.SBS_CommandButton_SwitchToTheLibraryToManuallyLoadOrUnloadModsWeCantProperlyIdentifyHere; } }
		/// <summary>
		/// SBS_Label_ThisServerDoesntRequireAnyMods here and
		/// SBS_Label_TheServerDoesntRequireAnyMods below are two different members.
		/// </summary>
		public static string SBS_Label_ThisServerDoesntRequireAnyMods { get { return _instance.SBS_Label_ThisServerDoesntRequireAnyMods; } }
		public static string SBS_Label_ServerRequiresTheExactVersionOfMods { get { return _instance.SBS_Label_ServerRequiresTheExactVersionOfMods; } }
		public static string SBS_Label_ServerMayAllowAdditionalMods { get { return _instance.SBS_Label_ServerMayAllowAdditionalMods; } }
		public static string SBS_Label_WeWereUnableToSetupSomeModsManualChangeMightBeRequired { get { return _instance.SBS_Label_WeWereUnableToSetupSomeModsManualChangeMightBeRequired; } }
		/// <summary>
		/// Restart window: a title, one explanation label and the button on the next lines;
		/// SBS_Button_Cancel is a separate caption from SBS_Button_CancelJoining above.
		/// </summary>
		public static string SBS_WindowTitle_RestartGame { get { return _instance.SBS_WindowTitle_RestartGame; } }
		public static string SBS_Label_TheAlreadyRunningGameNeedsToBeRestartedInOrderToLoadRequiredModsOnlyAndUnloadTheRest { get { return _instance.SBS_Label_TheAlreadyRunningGameNeedsToBeRestartedInOrderToLoadRequiredModsOnlyAndUnloadTheRest; } }
		public static string SBS_Button_RestartGameAndJoin { get { return _instance.SBS_Button_RestartGameAndJoin; } }
		public static string SBS_Button_Cancel { get { return _instance.SBS_Button_Cancel; } }
		/// <summary>
		/// Dedicated, Monetized and Official are plain labels; whether each applies to a server is
		/// decided elsewhere.
		/// </summary>
		public static string SBS_Label_Dedicated { get { return _instance.SBS_Label_Dedicated; } }
		public static string SBS_Label_Monetized { get { return _instance.SBS_Label_Monetized; } }
		public static string SBS_Label_Official { get { return _instance.SBS_Label_Official; } }
		/// <summary>
		/// The "enabled" counterpart of the file patching requirement label from the window block
		/// above.
		/// </summary>
		public static string SBS_Label_TheServerYouWantToJoinRequiresFilePatchingToBeEnabled { get { return _instance.SBS_Label_TheServerYouWantToJoinRequiresFilePatchingToBeEnabled; } }
		/// <summary>
		/// Subscribed, DataDoesNotMatch, Unsubscribed, Unidentified and Calculating are five
		/// separate status labels.
		/// </summary>
		public static string SBS_Label_Subscribed { get { return _instance.SBS_Label_Subscribed; } }
		public static string SBS_Label_DataDoesNotMatch { get { return _instance.SBS_Label_DataDoesNotMatch; } }
		public static string SBS_Label_Unsubscribed { get { return _instance.SBS_Label_Unsubscribed; } }
		public static string SBS_Label_Unidentified { get { return _instance.SBS_Label_Unidentified; } }
		public static string SBS_Label_Calculating { get { return _instance.SBS_Label_Calculating; } }
		/// <summary>
		/// Required and Additional tab headers, followed by labels describing each side.
		/// </summary>
		public static string SBS_TabHeader_Required { get { return _instance.SBS_TabHeader_Required; } }
		public static string SBS_TabHeader_Additional { get { return _instance.SBS_TabHeader_Additional; } }
		public static string SBS_Label_TheServerDoesntRequireAnyMods { get { return _instance.SBS_Label_TheServerDoesntRequireAnyMods; } }
		public static string SBS_Label_TheModsRequiredByTheServer { get { return _instance.SBS_Label_TheModsRequiredByTheServer; } }
		public static string SBS_Label_TheModsYouHaveCurrentlyLoaded { get { return _instance.SBS_Label_TheModsYouHaveCurrentlyLoaded; } }
		public static string SBS_Label_ThisServerDoesntAllowAdditionalMods { get { return _instance.SBS_Label_ThisServerDoesntAllowAdditionalMods; } }
		public static string SBS_Label_ThisServerAllowsAdditionalMods { get { return _instance.SBS_Label_ThisServerAllowsAdditionalMods; } }
		/// <summary>
		/// An analytics checkbox followed by two explanation labels; this class stores no setting.
		/// </summary>
		public static string SBS_CheckBox_EnableAnalytics { get { return _instance.SBS_CheckBox_EnableAnalytics; } }
		public static string SBS_Label_CollectingBasicAndAnonymousInformationAboutTheGameSuchAsGameSettingsEnabledModsFavoriteScenariosAndMoreHelpsUsUnderstandHowArma3IsBeingPlayed { get { return _instance.SBS_Label_CollectingBasicAndAnonymousInformationAboutTheGameSuchAsGameSettingsEnabledModsFavoriteScenariosAndMoreHelpsUsUnderstandHowArma3IsBeingPlayed; } }
		public static string SBS_Label_LearnMoreAboutArma3Analytics { get { return _instance.SBS_Label_LearnMoreAboutArma3Analytics; } }
		/// <summary>
		/// Fixed texts, with no version numbers inserted by this class.
		/// </summary>
		public static string SBS_Label_MightBeChangedForTheNextGame { get { return _instance.SBS_Label_MightBeChangedForTheNextGame; } }
		public static string SBS_Label_YoursGameVersion { get { return _instance.SBS_Label_YoursGameVersion; } }
		public static string SBS_Label_Mods { get { return _instance.SBS_Label_Mods; } }
		/// <summary>
		/// DirectConnect and NewServer button captions, then Basic and Advanced tab headers and a
		/// Sort label.
		/// </summary>
		public static string SBS_Button_DirectConnect { get { return _instance.SBS_Button_DirectConnect; } }
		public static string SBS_Button_NewServer { get { return _instance.SBS_Button_NewServer; } }
		public static string SBS_TabHeader_Basic { get { return _instance.SBS_TabHeader_Basic; } }
		public static string SBS_TabHeader_Advanced { get { return _instance.SBS_TabHeader_Advanced; } }
		public static string SBS_Label_Sort { get { return _instance.SBS_Label_Sort; } }
		/// <summary>
		/// SignatureDoesNotMatch and RecognizedSignature are separate labels, followed by three
		/// SBS_BlockInfo_ messages.
		/// </summary>
		public static string SBS_Label_SignatureDoesNotMatch { get { return _instance.SBS_Label_SignatureDoesNotMatch; } }
		public static string SBS_Label_RecognizedSignature { get { return _instance.SBS_Label_RecognizedSignature; } }
		public static string SBS_BlockInfo_ServerRequiresYouToUseExactlyTheSameMods { get { return _instance.SBS_BlockInfo_ServerRequiresYouToUseExactlyTheSameMods; } }
		public static string SBS_BlockInfo_ServerRequiresModSignaturesToBeVerified { get { return _instance.SBS_BlockInfo_ServerRequiresModSignaturesToBeVerified; } }
		public static string SBS_BlockInfo_SetupFinished { get { return _instance.SBS_BlockInfo_SetupFinished; } }
		/// <summary>
		/// Three labels here, including two about truncated mods and signatures, each a fixed
		/// string without counts.
		/// </summary>
		public static string SBS_Label_SteamClientIsNotOnline { get { return _instance.SBS_Label_SteamClientIsNotOnline; } }
		public static string SBS_Label_ProtocolModsTruncated { get { return _instance.SBS_Label_ProtocolModsTruncated; } }
		public static string SBS_Label_ProtocolSignaturesTruncated { get { return _instance.SBS_Label_ProtocolSignaturesTruncated; } }
		/// <summary>
		/// Loaded and NotLoaded labels, read independently.
		/// </summary>
		public static string SBS_Label_Loaded { get { return _instance.SBS_Label_Loaded; } }
		public static string SBS_Label_NotLoaded { get { return _instance.SBS_Label_NotLoaded; } }
		/// <summary>
		/// Nine SBS_Tooltip_Status_ members run to NoModsRequired; choosing one for a given
		/// comparison result is not done here.
		/// </summary>
		public static string SBS_Tooltip_Status_VersionMismatch { get { return _instance.SBS_Tooltip_Status_VersionMismatch; } }
		public static string SBS_Tooltip_Status_FilePatchingMismatch { get { return _instance.SBS_Tooltip_Status_FilePatchingMismatch; } }
		public static string SBS_Tooltip_Status_PartialDataMatch { get { return _instance.SBS_Tooltip_Status_PartialDataMatch; } }
		public static string SBS_Tooltip_Status_PartialDataMismatch { get { return _instance.SBS_Tooltip_Status_PartialDataMismatch; } }
		public static string SBS_Tooltip_Status_AdditionalDataForPartialData { get { return _instance.SBS_Tooltip_Status_AdditionalDataForPartialData; } }
		public static string SBS_Tooltip_Status_DataMatchForSameData { get { return _instance.SBS_Tooltip_Status_DataMatchForSameData; } }
		public static string SBS_Tooltip_Status_DataMismatchForSameData { get { return _instance.SBS_Tooltip_Status_DataMismatchForSameData; } }
		public static string SBS_Tooltip_Status_UnknownState { get { return _instance.SBS_Tooltip_Status_UnknownState; } }
		public static string SBS_Tooltip_Status_NoModsRequired { get { return _instance.SBS_Tooltip_Status_NoModsRequired; } }
		/// <summary>
		/// HashMatch and StatusNotAllowed labels, followed by a locked-server button caption.
		/// </summary>
		public static string SBS_Label_HashMatch { get { return _instance.SBS_Label_HashMatch; } }
		public static string SBS_Label_StatusNotAllowed { get { return _instance.SBS_Label_StatusNotAllowed; } }
		public static string SBS_Button_ServerIsLocked { get { return _instance.SBS_Button_ServerIsLocked; } }
		/// <summary>
		/// The _Description members for three command buttons whose titles appear in the mods
		/// window block above; titles and descriptions are separate reads.
		/// </summary>
		public static string SBS_CommandButton_SetupModsAndJoin_Description { get { return _instance.SBS_CommandButton_SetupModsAndJoin_Description; } }
		public static string SBS_CommandButton_JoinOnly_Description { get { return _instance.SBS_CommandButton_JoinOnly_Description; } }
		public static string SBS_CommandButton_Locked_Description { get { return _instance.SBS_CommandButton_Locked_Description; } }
		/// <summary>
		/// Two tooltips for server conditions, with no server details inserted.
		/// </summary>
		public static string SBS_Tooltip_ServerInUnit { get { return _instance.SBS_Tooltip_ServerInUnit; } }
		public static string SBS_Tooltip_ServerLocked { get { return _instance.SBS_Tooltip_ServerLocked; } }
		/// <summary>
		/// Four DLC and Apex warning labels; SomeDlcsAreMissingWarning and its WithApex variant are
		/// separate members.
		/// </summary>
		public static string SBS_Label_SomeDlcsAreMissingWarning { get { return _instance.SBS_Label_SomeDlcsAreMissingWarning; } }
		public static string SBS_Label_SomeDlcsAreMissingWarningWithApex { get { return _instance.SBS_Label_SomeDlcsAreMissingWarningWithApex; } }
		public static string SBS_Label_SomeApexRequired { get { return _instance.SBS_Label_SomeApexRequired; } }
		public static string SBS_Label_RequiredApexContent { get { return _instance.SBS_Label_RequiredApexContent; } }
		/// <summary>
		/// Four SBS_ModWin_Label members in two opposite pairs (Protected/NotProtected,
		/// Passworded/NotPassworded), then a download notice.
		/// </summary>
		public static string SBS_ModWin_LabelProtected { get { return _instance.SBS_ModWin_LabelProtected; } }
		public static string SBS_ModWin_LabelNotProtected { get { return _instance.SBS_ModWin_LabelNotProtected; } }
		public static string SBS_ModWin_LabelPassworded { get { return _instance.SBS_ModWin_LabelPassworded; } }
		public static string SBS_ModWin_LabelNotPassworded { get { return _instance.SBS_ModWin_LabelNotPassworded; } }
		public static string SBS_ModWin_Label_TheseModsHaveToBeDownloaded { get { return _instance.SBS_ModWin_Label_TheseModsHaveToBeDownloaded; } }
		/// <summary>
		/// Five SBS_ActionQueue_State_ labels (Subscribed, Waiting, Downloading, Downloaded,
		/// Installed); no progress values are added here.
		/// </summary>
		public static string SBS_ActionQueue_State_Subscribed { get { return _instance.SBS_ActionQueue_State_Subscribed; } }
		public static string SBS_ActionQueue_State_Waiting { get { return _instance.SBS_ActionQueue_State_Waiting; } }
		public static string SBS_ActionQueue_State_Downloading { get { return _instance.SBS_ActionQueue_State_Downloading; } }
		public static string SBS_ActionQueue_State_Downloaded { get { return _instance.SBS_ActionQueue_State_Downloaded; } }
		public static string SBS_ActionQueue_State_Installed { get { return _instance.SBS_ActionQueue_State_Installed; } }
		/// <summary>
		/// Two labels and three buttons; ShowMore and ShowLess are separate members rather than one
		/// toggled text.
		/// </summary>
		public static string SBS_Label_BattlEyeProtected { get { return _instance.SBS_Label_BattlEyeProtected; } }
		public static string SBS_Label_PasswordRequired { get { return _instance.SBS_Label_PasswordRequired; } }
		public static string SBS_Button_ShowMore { get { return _instance.SBS_Button_ShowMore; } }
		public static string SBS_Button_Refresh { get { return _instance.SBS_Button_Refresh; } }
		public static string SBS_Button_ShowLess { get { return _instance.SBS_Button_ShowLess; } }
		public static string SBS_Tooltip_SteamWorkshopEnabled { get { return _instance.SBS_Tooltip_SteamWorkshopEnabled; } }
		/// <summary>
		/// Group headers for DLCs, required mods, additional mods and disallowed mods, interleaved
		/// with two empty-group labels.
		/// </summary>
		public static string SBS_GroupHeader_DlcsUsedByServer { get { return _instance.SBS_GroupHeader_DlcsUsedByServer; } }
		public static string SBS_GroupHeader_RequiredMods { get { return _instance.SBS_GroupHeader_RequiredMods; } }
		public static string SBS_Label_NoModsRequired { get { return _instance.SBS_Label_NoModsRequired; } }
		public static string SBS_GroupHeader_AdditionalMods { get { return _instance.SBS_GroupHeader_AdditionalMods; } }
		public static string SBS_Label_NoModsHere { get { return _instance.SBS_Label_NoModsHere; } }
		public static string SBS_GroupHeader_NotAllowedMods { get { return _instance.SBS_GroupHeader_NotAllowedMods; } }
		/// <summary>
		/// LoadAll and IgnoreAll captions, read independently.
		/// </summary>
		public static string SBS_Button_LoadAll { get { return _instance.SBS_Button_LoadAll; } }
		public static string SBS_Button_IgnoreAll { get { return _instance.SBS_Button_IgnoreAll; } }
		/// <summary>
		/// A menu item plus a copied-message body and header; the header and body are two reads.
		/// </summary>
		public static string SBS_MenuItem_CopyServerInfoToClipboard { get { return _instance.SBS_MenuItem_CopyServerInfoToClipboard; } }
		public static string SBS_Message_ServerInfoCopied { get { return _instance.SBS_Message_ServerInfoCopied; } }
		public static string SBS_Message_ServerInfoCopiedHeader { get { return _instance.SBS_Message_ServerInfoCopiedHeader; } }
		/// <summary>
		/// The last SBS_ member, distinct from the other filter-box hints in this class.
		/// </summary>
		public static string SBS_Hint_FilterBox { get { return _instance.SBS_Hint_FilterBox; } }
		/// <summary>
		/// Two News_ button captions, separate from the News_ members elsewhere in this class.
		/// </summary>
		public static string News_Button_MarkAllAsRead { get { return _instance.News_Button_MarkAllAsRead; } }
		public static string News_Button_Read { get { return _instance.News_Button_Read; } }
		/// <summary>
		/// Fifteen Units_ members run from here to Units_NotConnectedLinkText, including a
		/// four-part set for the not-connected case (header, description, button, link).
		/// </summary>
		public static string Units_FindUnit { get { return _instance.Units_FindUnit; } }
		public static string Units_SlotAvailable { get { return _instance.Units_SlotAvailable; } }
		public static string Units_ShowServers { get { return _instance.Units_ShowServers; } }
		public static string Units_ShowWebsite { get { return _instance.Units_ShowWebsite; } }
		public static string Units_ShowUnitPage { get { return _instance.Units_ShowUnitPage; } }
		public static string Units_PreselectUnitCheckTooltip { get { return _instance.Units_PreselectUnitCheckTooltip; } }
		/// <summary>
		/// An error header and sub text pair, fetched separately.
		/// </summary>
		public static string Units_UnableToLoadErrorHeader { get { return _instance.Units_UnableToLoadErrorHeader; } }
		public static string Units_UnableToLoadErrorSub { get { return _instance.Units_UnableToLoadErrorSub; } }
		public static string Units_UseSameUnitCheckBox { get { return _instance.Units_UseSameUnitCheckBox; } }
		public static string Units_PlayWithoutUnit { get { return _instance.Units_PlayWithoutUnit; } }
		public static string Units_NoUnitMenuItem { get { return _instance.Units_NoUnitMenuItem; } }
		/// <summary>
		/// Four NotConnected texts that a caller combines; this class does not order them.
		/// </summary>
		public static string Units_NotConnectedHeader { get { return _instance.Units_NotConnectedHeader; } }
		public static string Units_NotConnectedDescription { get { return _instance.Units_NotConnectedDescription; } }
		public static string Units_NotConnectedButtonText { get { return _instance.Units_NotConnectedButtonText; } }
		public static string Units_NotConnectedLinkText { get { return _instance.Units_NotConnectedLinkText; } }
		/// <summary>
		/// Six Dashboard_ members, including two progress texts at the end.
		/// </summary>
		public static string Dashboard_ShowOnWebGenericTooltip { get { return _instance.Dashboard_ShowOnWebGenericTooltip; } }
		public static string Dashboard_LatestReports { get { return _instance.Dashboard_LatestReports; } }
		public static string Dashboard_MyUnits { get { return _instance.Dashboard_MyUnits; } }
		public static string Dashboard_StayInTouch { get { return _instance.Dashboard_StayInTouch; } }
		public static string Dashboard_AcquiringLatestReports { get { return _instance.Dashboard_AcquiringLatestReports; } }
		public static string Dashboard_AcquiringUnitsData { get { return _instance.Dashboard_AcquiringUnitsData; } }
		/// <summary>
		/// A whole-message member plus BeforeName and AfterName parts; the mod name is never placed
		/// between the parts by this class.
		/// </summary>
		public static string Notification_Message_ModWasInstalled { get { return _instance.Notification_Message_ModWasInstalled; } }
		public static string Notification_Message_ModWasInstalled_BeforeName { get { return _instance.Notification_Message_ModWasInstalled_BeforeName; } }
		public static string Notification_Message_ModWasInstalled_AfterName { get { return _instance.Notification_Message_ModWasInstalled_AfterName; } }
		/// <summary>
		/// One action link text and four tooltip members for the notification controls.
		/// </summary>
		public static string Notification_ActionLink_LoadMod { get { return _instance.Notification_ActionLink_LoadMod; } }
		public static string Notification_Tooltip_Previous { get { return _instance.Notification_Tooltip_Previous; } }
		public static string Notification_Tooltip_Next { get { return _instance.Notification_Tooltip_Next; } }
		public static string Notification_Tooltip_Close { get { return _instance.Notification_Tooltip_Close; } }
		public static string Notification_Tooltip_CloseAll { get { return _instance.Notification_Tooltip_CloseAll; } }
		/// <summary>
		/// Five Mod_ texts (four buttons and a tooltip), distinct from the generic Button_Repair
		/// near the top.
		/// </summary>
		public static string Mod_Button_Repair { get { return _instance.Mod_Button_Repair; } }
		public static string Mod_Button_OpenFolderInWindowExplorer { get { return _instance.Mod_Button_OpenFolderInWindowExplorer; } }
		public static string Mod_Button_CopyAsLocalMod { get { return _instance.Mod_Button_CopyAsLocalMod; } }
		public static string Mod_Button_CopyToFolder { get { return _instance.Mod_Button_CopyToFolder; } }
		public static string Mod_Tooltip_MoreOptionsButtons { get { return _instance.Mod_Tooltip_MoreOptionsButtons; } }
		/// <summary>
		/// A generic close-game caption, read like all others.
		/// </summary>
		public static string Generic_Button_CloseGame { get { return _instance.Generic_Button_CloseGame; } }
		/// <summary>
		/// Parameter screen texts from here to Parameters_Button_RestoreFavs; tabs, tooltips, a
		/// hint, buttons and an empty-favorites label.
		/// </summary>
		public static string Parameters_Tooltip_CommandLineTooltip { get { return _instance.Parameters_Tooltip_CommandLineTooltip; } }
		/// <summary>
		/// A file dialog filter text passed through unchanged; any syntax the dialog expects must
		/// already be in the provider's value.
		/// </summary>
		public static string FileDialog_AllFilesFilter { get { return _instance.FileDialog_AllFilesFilter; } }
		public static string Parameters_Tab_Favorites { get { return _instance.Parameters_Tab_Favorites; } }
		public static string Parameters_Tab_AllParameters { get { return _instance.Parameters_Tab_AllParameters; } }
		/// <summary>
		/// A fixed tooltip; no active-parameter count is inserted here.
		/// </summary>
		public static string Parameters_Tooltip_NumberOfActiveParameters { get { return _instance.Parameters_Tooltip_NumberOfActiveParameters; } }
		public static string Parameters_Tooltip_AddFavorite { get { return _instance.Parameters_Tooltip_AddFavorite; } }
		public static string Parameters_Tooltip_RemoveFavorite { get { return _instance.Parameters_Tooltip_RemoveFavorite; } }
		public static string Parameters_Hint_FilterBox { get { return _instance.Parameters_Hint_FilterBox; } }
		public static string Parameters_Button_RestoreDefaults { get { return _instance.Parameters_Button_RestoreDefaults; } }
		public static string Parameters_Label_NoFavoriteParameters { get { return _instance.Parameters_Label_NoFavoriteParameters; } }
		public static string Parameters_Button_RestoreFavs { get { return _instance.Parameters_Button_RestoreFavs; } }
		/// <summary>
		/// Six Parameter_Group_ display names (Basic, Advanced, Client, Host, Author,
		/// Compatibility).
		/// </summary>
		public static string Parameter_Group_Basic_DisplayName { get { return _instance.Parameter_Group_Basic_DisplayName; } }
		public static string Parameter_Group_Advanced_DisplayName { get { return _instance.Parameter_Group_Advanced_DisplayName; } }
		public static string Parameter_Group_Client_DisplayName { get { return _instance.Parameter_Group_Client_DisplayName; } }
		public static string Parameter_Group_Host_DisplayName { get { return _instance.Parameter_Group_Host_DisplayName; } }
		public static string Parameter_Group_Author_DisplayName { get { return _instance.Parameter_Group_Author_DisplayName; } }
		public static string Parameter_Group_Compatibility_DisplayName { get { return _instance.Parameter_Group_Compatibility_DisplayName; } }
		/// <summary>
		/// Label and Button variants of CancelSearch for parameters, separate from the Addons_ ones
		/// near the top.
		/// </summary>
		public static string Parameters_Label_CancelSearch { get { return _instance.Parameters_Label_CancelSearch; } }
		public static string Parameters_Button_CancelSearch { get { return _instance.Parameters_Button_CancelSearch; } }
		/// <summary>
		/// Parameter_ members from here to Parameter_HugePages_Description mostly come as
		/// _DisplayName/_Description pairs, one pair per parameter, read independently.
		/// </summary>
		public static string Parameter_Platform_DisplayName { get { return _instance.Parameter_Platform_DisplayName; } }
		public static string Parameter_Platform_Description { get { return _instance.Parameter_Platform_Description; } }
		public static string Parameter_Mod_DisplayName { get { return _instance.Parameter_Mod_DisplayName; } }
		public static string Parameter_Mod_Description { get { return _instance.Parameter_Mod_Description; } }
		public static string Parameter_Skipintro_DisplayName { get { return _instance.Parameter_Skipintro_DisplayName; } }
		public static string Parameter_Skipintro_Description { get { return _instance.Parameter_Skipintro_Description; } }
		public static string Parameter_Nosplash_DisplayName { get { return _instance.Parameter_Nosplash_DisplayName; } }
		public static string Parameter_Nosplash_Description { get { return _instance.Parameter_Nosplash_Description; } }
		public static string Parameter_Window_DisplayName { get { return _instance.Parameter_Window_DisplayName; } }
		public static string Parameter_Window_Description { get { return _instance.Parameter_Window_Description; } }
		public static string Parameter_Name_DisplayName { get { return _instance.Parameter_Name_DisplayName; } }
		public static string Parameter_Name_Description { get { return _instance.Parameter_Name_Description; } }
		public static string Parameter_Unit_DisplayName { get { return _instance.Parameter_Unit_DisplayName; } }
		public static string Parameter_Unit_Description { get { return _instance.Parameter_Unit_Description; } }
		public static string Parameter_Mission_DisplayName { get { return _instance.Parameter_Mission_DisplayName; } }
		public static string Parameter_Mission_Description { get { return _instance.Parameter_Mission_Description; } }
		/// <summary>
		/// Mission, Par and Cfg each add a file filter member after their pair; like the crash
		/// report filter, the text is passed through as stored.
		/// </summary>
		public static string Parameter_Mission_MissionFileFilter { get { return _instance.Parameter_Mission_MissionFileFilter; } }
		public static string Parameter_CommandLine_DisplayName { get { return _instance.Parameter_CommandLine_DisplayName; } }
		public static string Parameter_CommandLine_Description { get { return _instance.Parameter_CommandLine_Description; } }
		/// <summary>
		/// CommandLine has a third member, _Note, besides its display name and description.
		/// </summary>
		public static string Parameter_CommandLine_Note { get { return _instance.Parameter_CommandLine_Note; } }
		public static string Parameter_Par_DisplayName { get { return _instance.Parameter_Par_DisplayName; } }
		public static string Parameter_Par_Description { get { return _instance.Parameter_Par_Description; } }
		/// <summary>
		/// A file filter member belonging to the Par pair above.
		/// </summary>
		public static string Parameter_Par_ParameterFileFilter { get { return _instance.Parameter_Par_ParameterFileFilter; } }
		public static string Parameter_Checksignatures_DisplayName { get { return _instance.Parameter_Checksignatures_DisplayName; } }
		public static string Parameter_Checksignatures_Description { get { return _instance.Parameter_Checksignatures_Description; } }
		public static string Parameter_Cpucount_DisplayName { get { return _instance.Parameter_Cpucount_DisplayName; } }
		public static string Parameter_Cpucount_Description { get { return _instance.Parameter_Cpucount_Description; } }
		public static string Parameter_Exthreads_DisplayName { get { return _instance.Parameter_Exthreads_DisplayName; } }
		public static string Parameter_Exthreads_Description { get { return _instance.Parameter_Exthreads_Description; } }
		public static string Parameter_Malloc_DisplayName { get { return _instance.Parameter_Malloc_DisplayName; } }
		/// <summary>
		/// Malloc has an extra _DisplayName64 but only one _Description, while Maxmem below has
		/// both _DisplayName64 and _Description64.
		/// </summary>
		public static string Parameter_Malloc_DisplayName64 { get { return _instance.Parameter_Malloc_DisplayName64; } }
		public static string Parameter_Malloc_Description { get { return _instance.Parameter_Malloc_Description; } }
		public static string Parameter_Enableht_DisplayName { get { return _instance.Parameter_Enableht_DisplayName; } }
		public static string Parameter_Enableht_Description { get { return _instance.Parameter_Enableht_Description; } }
		public static string Parameter_Maxmem_DisplayName { get { return _instance.Parameter_Maxmem_DisplayName; } }
		/// <summary>
		/// A 64 display name variant; choosing between it and the plain one is not done in this
		/// class.
		/// </summary>
		public static string Parameter_Maxmem_DisplayName64 { get { return _instance.Parameter_Maxmem_DisplayName64; } }
		public static string Parameter_Maxmem_Description { get { return _instance.Parameter_Maxmem_Description; } }
		/// <summary>
		/// Description variant for Maxmem only; no other parameter here has a _Description64
		/// member.
		/// </summary>
		public static string Parameter_Maxmem_Description64 { get { return _instance.Parameter_Maxmem_Description64; } }
		public static string Parameter_Maxvram_DisplayName { get { return _instance.Parameter_Maxvram_DisplayName; } }
		public static string Parameter_Maxvram_Description { get { return _instance.Parameter_Maxvram_Description; } }
		public static string Parameter_Filepatching_DisplayName { get { return _instance.Parameter_Filepatching_DisplayName; } }
		public static string Parameter_Filepatching_Description { get { return _instance.Parameter_Filepatching_Description; } }
		public static string Parameter_Nologs_DisplayName { get { return _instance.Parameter_Nologs_DisplayName; } }
		public static string Parameter_Nologs_Description { get { return _instance.Parameter_Nologs_Description; } }
		public static string Parameter_World_DisplayName { get { return _instance.Parameter_World_DisplayName; } }
		public static string Parameter_World_Description { get { return _instance.Parameter_World_Description; } }
		public static string Parameter_Profiles_DisplayName { get { return _instance.Parameter_Profiles_DisplayName; } }
		public static string Parameter_Profiles_Description { get { return _instance.Parameter_Profiles_Description; } }
		public static string Parameter_Connect_DisplayName { get { return _instance.Parameter_Connect_DisplayName; } }
		public static string Parameter_Connect_Description { get { return _instance.Parameter_Connect_Description; } }
		public static string Parameter_Port_DisplayName { get { return _instance.Parameter_Port_DisplayName; } }
		public static string Parameter_Port_Description { get { return _instance.Parameter_Port_Description; } }
		public static string Parameter_Password_DisplayName { get { return _instance.Parameter_Password_DisplayName; } }
		public static string Parameter_Password_Description { get { return _instance.Parameter_Password_Description; } }
		public static string Parameter_Host_DisplayName { get { return _instance.Parameter_Host_DisplayName; } }
		public static string Parameter_Host_Description { get { return _instance.Parameter_Host_Description; } }
		public static string Parameter_Server_DisplayName { get { return _instance.Parameter_Server_DisplayName; } }
		public static string Parameter_Server_Description { get { return _instance.Parameter_Server_Description; } }
		public static string Parameter_Servermod_DisplayName { get { return _instance.Parameter_Servermod_DisplayName; } }
		public static string Parameter_Servermod_Description { get { return _instance.Parameter_Servermod_Description; } }
		public static string Parameter_ServerPort_DisplayName { get { return _instance.Parameter_ServerPort_DisplayName; } }
		public static string Parameter_ServerPort_Description { get { return _instance.Parameter_ServerPort_Description; } }
		public static string Parameter_Pid_DisplayName { get { return _instance.Parameter_Pid_DisplayName; } }
		public static string Parameter_Pid_Description { get { return _instance.Parameter_Pid_Description; } }
		public static string Parameter_Ranking_DisplayName { get { return _instance.Parameter_Ranking_DisplayName; } }
		public static string Parameter_Ranking_Description { get { return _instance.Parameter_Ranking_Description; } }
		public static string Parameter_Netlog_DisplayName { get { return _instance.Parameter_Netlog_DisplayName; } }
		public static string Parameter_Netlog_Description { get { return _instance.Parameter_Netlog_Description; } }
		public static string Parameter_Cfg_DisplayName { get { return _instance.Parameter_Cfg_DisplayName; } }
		public static string Parameter_Cfg_Description { get { return _instance.Parameter_Cfg_Description; } }
		/// <summary>
		/// Config file filter belonging to the Cfg pair; Parameter_Config on the next line is a
		/// different parameter with its own pair.
		/// </summary>
		public static string Parameter_Cfg_ConfigFileFilter { get { return _instance.Parameter_Cfg_ConfigFileFilter; } }
		public static string Parameter_Config_DisplayName { get { return _instance.Parameter_Config_DisplayName; } }
		public static string Parameter_Config_Description { get { return _instance.Parameter_Config_Description; } }
		public static string Parameter_Bepath_DisplayName { get { return _instance.Parameter_Bepath_DisplayName; } }
		public static string Parameter_Bepath_Description { get { return _instance.Parameter_Bepath_Description; } }
		public static string Parameter_Ip_DisplayName { get { return _instance.Parameter_Ip_DisplayName; } }
		public static string Parameter_Ip_Description { get { return _instance.Parameter_Ip_Description; } }
		public static string Parameter_Client_DisplayName { get { return _instance.Parameter_Client_DisplayName; } }
		public static string Parameter_Client_Description { get { return _instance.Parameter_Client_Description; } }
		public static string Parameter_Loadmissiontomemory_DisplayName { get { return _instance.Parameter_Loadmissiontomemory_DisplayName; } }
		public static string Parameter_Loadmissiontomemory_Description { get { return _instance.Parameter_Loadmissiontomemory_Description; } }
		public static string Parameter_Buldozer_DisplayName { get { return _instance.Parameter_Buldozer_DisplayName; } }
		public static string Parameter_Buldozer_Description { get { return _instance.Parameter_Buldozer_Description; } }
		public static string Parameter_Init_DisplayName { get { return _instance.Parameter_Init_DisplayName; } }
		public static string Parameter_Init_Description { get { return _instance.Parameter_Init_Description; } }
		public static string Parameter_Donothing_DisplayName { get { return _instance.Parameter_Donothing_DisplayName; } }
		public static string Parameter_Donothing_Description { get { return _instance.Parameter_Donothing_Description; } }
		public static string Parameter_Nopause_DisplayName { get { return _instance.Parameter_Nopause_DisplayName; } }
		public static string Parameter_Nopause_Description { get { return _instance.Parameter_Nopause_Description; } }
		public static string Parameter_Nosound_DisplayName { get { return _instance.Parameter_Nosound_DisplayName; } }
		public static string Parameter_Nosound_Description { get { return _instance.Parameter_Nosound_Description; } }
		public static string Parameter_Noland_DisplayName { get { return _instance.Parameter_Noland_DisplayName; } }
		public static string Parameter_Noland_Description { get { return _instance.Parameter_Noland_Description; } }
		public static string Parameter_Showscripterrors_DisplayName { get { return _instance.Parameter_Showscripterrors_DisplayName; } }
		public static string Parameter_Showscripterrors_Description { get { return _instance.Parameter_Showscripterrors_Description; } }
		public static string Parameter_Autotest_DisplayName { get { return _instance.Parameter_Autotest_DisplayName; } }
		public static string Parameter_Autotest_Description { get { return _instance.Parameter_Autotest_Description; } }
		public static string Parameter_Beta_DisplayName { get { return _instance.Parameter_Beta_DisplayName; } }
		public static string Parameter_Beta_Description { get { return _instance.Parameter_Beta_Description; } }
		public static string Parameter_Nocb_DisplayName { get { return _instance.Parameter_Nocb_DisplayName; } }
		public static string Parameter_Nocb_Description { get { return _instance.Parameter_Nocb_Description; } }
		public static string Parameter_HugePages_DisplayName { get { return _instance.Parameter_HugePages_DisplayName; } }
		/// <summary>
		/// Last of the Parameter_ pairs.
		/// </summary>
		public static string Parameter_HugePages_Description { get { return _instance.Parameter_HugePages_Description; } }
		/// <summary>
		/// Fourteen ExtensionInfo_ members run from here to
		/// ExtensionInfo_CorruptedGameExtensionsLabel: bitness labels, defaults, flags and
		/// tooltips.
		/// </summary>
		public static string ExtensionInfo_32bit { get { return _instance.ExtensionInfo_32bit; } }
		public static string ExtensionInfo_64bit { get { return _instance.ExtensionInfo_64bit; } }
		public static string ExtensionInfo_None { get { return _instance.ExtensionInfo_None; } }
		public static string ExtensionInfo_Default32bit { get { return _instance.ExtensionInfo_Default32bit; } }
		public static string ExtensionInfo_Default64bit { get { return _instance.ExtensionInfo_Default64bit; } }
		public static string ExtensionInfo_ExtensionsLabel { get { return _instance.ExtensionInfo_ExtensionsLabel; } }
		public static string ExtensionInfo_Flag64bitOnly { get { return _instance.ExtensionInfo_Flag64bitOnly; } }
		public static string ExtensionInfo_Flag32bitOnly { get { return _instance.ExtensionInfo_Flag32bitOnly; } }
		public static string ExtensionInfo_ToolTip_NoExtensions { get { return _instance.ExtensionInfo_ToolTip_NoExtensions; } }
		/// <summary>
		/// Four tooltips in two bitness pairs, each with an Ok and a Corrupted variant.
		/// </summary>
		public static string ExtensionInfo_ToolTip_Contain32bitOk { get { return _instance.ExtensionInfo_ToolTip_Contain32bitOk; } }
		public static string ExtensionInfo_ToolTip_Contain32bitCorrupted { get { return _instance.ExtensionInfo_ToolTip_Contain32bitCorrupted; } }
		public static string ExtensionInfo_ToolTip_Contain64bitOk { get { return _instance.ExtensionInfo_ToolTip_Contain64bitOk; } }
		public static string ExtensionInfo_ToolTip_Contain64bitCorrupted { get { return _instance.ExtensionInfo_ToolTip_Contain64bitCorrupted; } }
		public static string ExtensionInfo_CorruptedGameExtensionsLabel { get { return _instance.ExtensionInfo_CorruptedGameExtensionsLabel; } }
		/// <summary>
		/// A sub note read independently of Parameter_Platform_DisplayName and
		/// Parameter_Platform_Description.
		/// </summary>
		public static string Parameter_Platform_SubNote_When32BitOS { get { return _instance.Parameter_Platform_SubNote_When32BitOS; } }
		/// <summary>
		/// Five BitnessMismatch_Instruction_ texts; no OS or mod details are inserted here.
		/// </summary>
		public static string BitnessMismatch_Instruction_No64bitOs { get { return _instance.BitnessMismatch_Instruction_No64bitOs; } }
		public static string BitnessMismatch_Instruction_ModsExclusivelyNotCompatible { get { return _instance.BitnessMismatch_Instruction_ModsExclusivelyNotCompatible; } }
		public static string BitnessMismatch_Instruction_YouCanSwitchTo32bit { get { return _instance.BitnessMismatch_Instruction_YouCanSwitchTo32bit; } }
		public static string BitnessMismatch_Instruction_YouCanSwitchTo64bit { get { return _instance.BitnessMismatch_Instruction_YouCanSwitchTo64bit; } }
		public static string BitnessMismatch_Instruction_64bitGameNotAvailable { get { return _instance.BitnessMismatch_Instruction_64bitGameNotAvailable; } }
		/// <summary>
		/// Four MemoryAllocator_ messages, separate from the Malloc parameter texts.
		/// </summary>
		public static string MemoryAllocator_HasToBe32bit { get { return _instance.MemoryAllocator_HasToBe32bit; } }
		public static string MemoryAllocator_HasToBe64bit { get { return _instance.MemoryAllocator_HasToBe64bit; } }
		public static string MemoryAllocator_NotValidAllocatorDll { get { return _instance.MemoryAllocator_NotValidAllocatorDll; } }
		public static string MemoryAllocator_InvalidAllocatorMessage { get { return _instance.MemoryAllocator_InvalidAllocatorMessage; } }
		/// <summary>
		/// Two tooltip members, the last forwarding properties in the class.
		/// </summary>
		public static string Generic_OpenWebPageButton_Tooltip { get { return _instance.Generic_OpenWebPageButton_Tooltip; } }
		public static string News_OpensPostInBrowser_Tooltip { get { return _instance.News_OpensPostInBrowser_Tooltip; } }


		#region Implementation

		/// <summary>
		/// Holds the function installed by SetDecorator and stays null until then. Its first
		/// argument is a lookup from key to string and its second is the requested key; the string
		/// it returns becomes GetResource's result. Being static, one decorator applies to every
		/// GetResource call in the process.
		/// </summary>
		private static System.Func<System.Func<string, string>, string, string> _decorator;

		/// <summary>
		/// Looks resourceKey up in the running WPF application's resources, optionally through
		/// _decorator. System.Windows.Application.Current must be non-null; with no running
		/// Application the lookup throws NullReferenceException. The forwarding properties above
		/// read _instance and do not go through this method, so the decorator has no effect on
		/// them.
		/// </summary>
		private static object GetResource(string resourceKey)
		{
			// Checked on each call, so a decorator set by SetDecorator applies from the next
			// lookup, and after SetDecorator(null) lookups take the plain path again.
			if (_decorator != null)
			{
				// The lookup handed to the decorator casts each resource to string, so a key
				// mapped to a non-string object throws InvalidCastException when the decorator
				// calls it, while a missing key yields null. Example: with decorator (get, key) =>
				// "[" + get(key) + "]" and the resource "Help" under "Button_Help",
				// GetResource("Button_Help") returns "[Help]"; for a missing key it returns "[]".
				// The decorator may also call the lookup with a different key or not at all.
				return _decorator(resource => (string)System.Windows.Application.Current.Resources[resource], resourceKey);
			}

			// Without a decorator the resource object is returned with no cast, so a non-string
			// resource comes back as it is and a missing key returns null. The return type is
			// object on both paths, though the decorated path always yields a string or null.
			return System.Windows.Application.Current.Resources[resourceKey];
		}

		/// <summary>
		/// Sets up the decorator for uppaddering all the strings as they are requested.
		/// </summary>
		/// <param name="decorator">Takes the base function implementing the string retrieval and a "resource string key" and transforms it.</param>
		public static void SetDecorator(System.Func<System.Func<string, string>, string, string> decorator)
		{
			// Replaces any earlier decorator instead of chaining onto it; to combine two, the
			// caller has to compose them into one function first. Passing null is accepted and
			// switches GetResource back to the direct lookup.
			_decorator = decorator;
		}

		/// <summary>
		/// The field initializer creates the default provider before _instance is first read, so
		/// the forwarding properties work without a setup call. Assigning Instance later replaces
		/// this object for every subsequent read.
		/// </summary>
		private static IStrings _instance = new ResourceDictionaryStrings();

		#endregion
	}
}
