/*
 * Exposes the launcher's stored options as typed properties over ApplicationSettingsBase. Each
 * property reads and writes the base class's string-keyed indexer under a key equal to its own
 * name, then casts the stored object back to the declared type. When no value has been stored, the
 * DefaultSettingValue strings are converted to those types. Many options come as a Boolean plus a
 * separate key ending in Value, and nothing here ties the two together. Changes live in memory and
 * raise change events until Save is called on the shared Default instance.
 */
namespace Launcher.Properties {
    
    
    /// <summary>
    /// The launcher's user settings, stored in the per-user configuration file.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase, IApplicationSettings {
        
        /// <summary>
        /// Built once when the type is first used. Synchronized wraps it so that indexer reads and
        /// writes from several threads are locked, and every caller of Default shares this one
        /// instance.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        /// <summary>
        /// Returns the same instance on every call, so a value set through it is seen at once by
        /// all code that reads Default.
        /// </summary>
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// Defaults to False. The key string "Mod" must match the property name, because the base
        /// class looks settings up by the names of these attributed properties.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean Mod {
            get {
                // Unboxes the stored object. It is already a Boolean, because the default string
                // "False" is converted before the first read.
                return ((global::System.Boolean)(this["Mod"]));
            }
            set {
                // Assigning raises SettingChanging, whose handlers may cancel the write, and then
                // PropertyChanged. The file on disk changes only when Save runs.
                this["Mod"] = value;
            }
        }
        
        /// <summary>
        /// A Boolean under its own key, False until stored; Reset on the instance brings it back to
        /// this default along with every other setting.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean NoSplash {
            get {
                return ((global::System.Boolean)(this["NoSplash"]));
            }
            set {
                this["NoSplash"] = value;
            }
        }
        
        /// <summary>
        /// Reads as False in a new store. A stored True survives restarts only if Save has run
        /// after the assignment.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean SkipIntro {
            get {
                return ((global::System.Boolean)(this["SkipIntro"]));
            }
            set {
                this["SkipIntro"] = value;
            }
        }
        
        /// <summary>
        /// A Boolean despite sharing its name with the WPF Window class; the global::System
        /// spelling used throughout this class keeps such property names from clashing with type
        /// names.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean Window {
            get {
                return ((global::System.Boolean)(this["Window"]));
            }
            set {
                this["Window"] = value;
            }
        }
        
        /// <summary>
        /// False by default. Like every Boolean here it cannot read as null, because a missing
        /// value falls back to the converted default.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean CheckSignatures {
            get {
                return ((global::System.Boolean)(this["CheckSignatures"]));
            }
            set {
                this["CheckSignatures"] = value;
            }
        }
        
        /// <summary>
        /// A Boolean. CPUCountValue further down is an Int32 under a separate key, and nothing here
        /// keeps the two in step.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean CPUCount {
            get {
                return ((global::System.Boolean)(this["CPUCount"]));
            }
            set {
                this["CPUCount"] = value;
            }
        }
        
        /// <summary>
        /// Text under the key "ModValue", empty by default. A caller may still assign null, and the
        /// String cast passes that through unchanged.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public global::System.String ModValue {
            get {
                return ((global::System.String)(this["ModValue"]));
            }
            set {
                this["ModValue"] = value;
            }
        }
        
        /// <summary>
        /// An Int32 whose default "0" is converted to integer zero. Setting it does not change
        /// CPUCount.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public global::System.Int32 CPUCountValue {
            get {
                return ((global::System.Int32)(this["CPUCountValue"]));
            }
            set {
                this["CPUCountValue"] = value;
            }
        }
        
        /// <summary>
        /// A Boolean, False until stored. Its Int32 companion MaxRAMValue and the later MaxRAM64
        /// are separate keys.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean MaxRAM {
            get {
                return ((global::System.Boolean)(this["MaxRAM"]));
            }
            set {
                this["MaxRAM"] = value;
            }
        }
        
        /// <summary>
        /// Zero by default. Assigning through this property can only store an Int32, so the
        /// unboxing cast in the getter holds.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public global::System.Int32 MaxRAMValue {
            get {
                return ((global::System.Int32)(this["MaxRAMValue"]));
            }
            set {
                this["MaxRAMValue"] = value;
            }
        }
        
        /// <summary>
        /// A Boolean, False by default and independent of MaxVRAMValue below.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean MaxVRAM {
            get {
                return ((global::System.Boolean)(this["MaxVRAM"]));
            }
            set {
                this["MaxVRAM"] = value;
            }
        }
        
        /// <summary>
        /// An Int32 defaulting to zero. It is stored apart from MaxVRAM, so clearing the flag
        /// leaves this number in the store.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public global::System.Int32 MaxVRAMValue {
            get {
                return ((global::System.Int32)(this["MaxVRAMValue"]));
            }
            set {
                this["MaxVRAMValue"] = value;
            }
        }
        
        /// <summary>
        /// A Boolean under the literal key "Name"; NameValue holds separate text, and the global::
        /// prefixes keep the common name from clashing with other uses.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean Name {
            get {
                return ((global::System.Boolean)(this["Name"]));
            }
            set {
                this["Name"] = value;
            }
        }
        
        /// <summary>
        /// Empty text by default. Its key is distinct from "Name", so the two settings never
        /// overwrite each other.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public global::System.String NameValue {
            get {
                return ((global::System.String)(this["NameValue"]));
            }
            set {
                this["NameValue"] = value;
            }
        }
        
        /// <summary>
        /// A Boolean that reads False until the user's store holds another value; setting it raises
        /// PropertyChanged with the name "UseBattleEye".
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean UseBattleEye {
            get {
                return ((global::System.Boolean)(this["UseBattleEye"]));
            }
            set {
                this["UseBattleEye"] = value;
            }
        }
        
        /// <summary>
        /// A Boolean defaulting to False; this property has no companion Value key.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean AdvanceParams {
            get {
                return ((global::System.Boolean)(this["AdvanceParams"]));
            }
            set {
                this["AdvanceParams"] = value;
            }
        }
        
        /// <summary>
        /// False by default. Malloc, MallocValue, Malloc64 and Malloc64Value are four separate
        /// keys.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean Malloc {
            get {
                return ((global::System.Boolean)(this["Malloc"]));
            }
            set {
                this["Malloc"] = value;
            }
        }
        
        /// <summary>
        /// A string defaulting to empty. The setter stores any text as given, so any format check
        /// has to happen where the value is used.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public global::System.String MallocValue {
            get {
                return ((global::System.String)(this["MallocValue"]));
            }
            set {
                this["MallocValue"] = value;
            }
        }
        
        /// <summary>
        /// A Boolean under the key "ExThreads", False by default and independent of ExThreadsValue.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean ExThreads {
            get {
                return ((global::System.Boolean)(this["ExThreads"]));
            }
            set {
                this["ExThreads"] = value;
            }
        }
        
        /// <summary>
        /// An Int32, zero until stored. Example: setting it to 3 and calling Save writes 3 for this
        /// key only, and ExThreads keeps whatever it held.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public global::System.Int32 ExThreadsValue {
            get {
                return ((global::System.Int32)(this["ExThreadsValue"]));
            }
            set {
                this["ExThreadsValue"] = value;
            }
        }
        
        /// <summary>
        /// A Boolean, False by default. EnableFilePatching further down is a different key, and
        /// nothing here stops both from being True.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean NoFilePatching {
            get {
                return ((global::System.Boolean)(this["NoFilePatching"]));
            }
            set {
                this["NoFilePatching"] = value;
            }
        }
        
        /// <summary>
        /// False by default; a Boolean with no companion value, stored per Windows user like every
        /// user-scoped setting here.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean NoLogs {
            get {
                return ((global::System.Boolean)(this["NoLogs"]));
            }
            set {
                this["NoLogs"] = value;
            }
        }
        
        /// <summary>
        /// A Boolean with the text companion WorldValue; both start as False or empty.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean World {
            get {
                return ((global::System.Boolean)(this["World"]));
            }
            set {
                this["World"] = value;
            }
        }
        
        /// <summary>
        /// Text, empty until stored; the setter does no validation before handing the value to the
        /// indexer.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public global::System.String WorldValue {
            get {
                return ((global::System.String)(this["WorldValue"]));
            }
            set {
                this["WorldValue"] = value;
            }
        }
        
        /// <summary>
        /// A Boolean, False by default. ProfilesValue carries separate text under its own key.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean Profiles {
            get {
                return ((global::System.Boolean)(this["Profiles"]));
            }
            set {
                this["Profiles"] = value;
            }
        }
        
        /// <summary>
        /// Empty by default. The setter stores any string as given, including one with trailing
        /// separators or spaces.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public global::System.String ProfilesValue {
            get {
                return ((global::System.String)(this["ProfilesValue"]));
            }
            set {
                this["ProfilesValue"] = value;
            }
        }
        
        /// <summary>
        /// A Boolean under the key "NoCB", False until stored.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean NoCB {
            get {
                return ((global::System.Boolean)(this["NoCB"]));
            }
            set {
                this["NoCB"] = value;
            }
        }
        
        /// <summary>
        /// A Boolean, False by default; InitValue is its separate text key.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean Init {
            get {
                return ((global::System.Boolean)(this["Init"]));
            }
            set {
                this["Init"] = value;
            }
        }
        
        /// <summary>
        /// Text defaulting to empty. Reading it never fails on a new store, because the default is
        /// supplied.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public global::System.String InitValue {
            get {
                return ((global::System.String)(this["InitValue"]));
            }
            set {
                this["InitValue"] = value;
            }
        }
        
        /// <summary>
        /// A Boolean setting whose name matches the "DoNothing" default string of
        /// LauncherShutdownMode further down; the two do not share storage.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean DoNothing {
            get {
                return ((global::System.Boolean)(this["DoNothing"]));
            }
            set {
                this["DoNothing"] = value;
            }
        }
        
        /// <summary>
        /// A Boolean, False by default, with no companion Value key.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean NoPause {
            get {
                return ((global::System.Boolean)(this["NoPause"]));
            }
            set {
                this["NoPause"] = value;
            }
        }
        
        /// <summary>
        /// False until stored. Changing it raises PropertyChanged with the name "NoSound".
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean NoSound {
            get {
                return ((global::System.Boolean)(this["NoSound"]));
            }
            set {
                this["NoSound"] = value;
            }
        }
        
        /// <summary>
        /// A Boolean key. Handlers of SettingChanging see the new value before it is stored and may
        /// cancel the change.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean NoLand {
            get {
                return ((global::System.Boolean)(this["NoLand"]));
            }
            set {
                this["NoLand"] = value;
            }
        }
        
        /// <summary>
        /// False by default, read and written only through the base indexer under its own name.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean ShowScriptErrors {
            get {
                return ((global::System.Boolean)(this["ShowScriptErrors"]));
            }
            set {
                this["ShowScriptErrors"] = value;
            }
        }
        
        /// <summary>
        /// A Boolean. Its text companion AutotestValue is declared much further down; where a
        /// property sits in the class has no effect on storage.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean Autotest {
            get {
                return ((global::System.Boolean)(this["Autotest"]));
            }
            set {
                this["Autotest"] = value;
            }
        }
        
        /// <summary>
        /// A Boolean with the text key BetaValue beside it; both start as False or empty.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean Beta {
            get {
                return ((global::System.Boolean)(this["Beta"]));
            }
            set {
                this["Beta"] = value;
            }
        }
        
        /// <summary>
        /// Text, empty until stored. Reload on the instance replaces an unsaved edit with the
        /// stored value.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public global::System.String BetaValue {
            get {
                return ((global::System.String)(this["BetaValue"]));
            }
            set {
                this["BetaValue"] = value;
            }
        }
        
        /// <summary>
        /// A Boolean, False by default. ConnectValue holds text under another key.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean Connect {
            get {
                return ((global::System.Boolean)(this["Connect"]));
            }
            set {
                this["Connect"] = value;
            }
        }
        
        /// <summary>
        /// Empty text by default, stored as written, with no parsing in this class.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public global::System.String ConnectValue {
            get {
                return ((global::System.String)(this["ConnectValue"]));
            }
            set {
                this["ConnectValue"] = value;
            }
        }
        
        /// <summary>
        /// A Boolean that sits beside the Int32 PortValue. Example: with Port set to true,
        /// PortValue set to 1000 and Save called, both keys are written; assigning 0 to PortValue
        /// afterwards leaves Port true.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean Port {
            get {
                return ((global::System.Boolean)(this["Port"]));
            }
            set {
                this["Port"] = value;
            }
        }
        
        /// <summary>
        /// An Int32. The default "0" becomes integer zero on the first read from a store that holds
        /// no value.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public global::System.Int32 PortValue {
            get {
                return ((global::System.Int32)(this["PortValue"]));
            }
            set {
                this["PortValue"] = value;
            }
        }
        
        /// <summary>
        /// A Boolean, False by default; PasswordValue is the text key beside it.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean Password {
            get {
                return ((global::System.Boolean)(this["Password"]));
            }
            set {
                this["Password"] = value;
            }
        }
        
        /// <summary>
        /// Text kept in the user's configuration store exactly as assigned, since this class
        /// applies no change before the indexer.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public global::System.String PasswordValue {
            get {
                return ((global::System.String)(this["PasswordValue"]));
            }
            set {
                this["PasswordValue"] = value;
            }
        }
        
        /// <summary>
        /// A Boolean, default False, with no Value key of its own.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean Host {
            get {
                return ((global::System.Boolean)(this["Host"]));
            }
            set {
                this["Host"] = value;
            }
        }
        
        /// <summary>
        /// A Boolean, False until stored. ServerPort, ServerIP and ServerMod below are all separate
        /// keys.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean Server {
            get {
                return ((global::System.Boolean)(this["Server"]));
            }
            set {
                this["Server"] = value;
            }
        }
        
        /// <summary>
        /// A Boolean; its Int32 companion is ServerPortValue, stored under a separate key.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean ServerPort {
            get {
                return ((global::System.Boolean)(this["ServerPort"]));
            }
            set {
                this["ServerPort"] = value;
            }
        }
        
        /// <summary>
        /// An Int32, zero by default. Assigning it raises SettingChanging carrying the boxed new
        /// value.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public global::System.Int32 ServerPortValue {
            get {
                return ((global::System.Int32)(this["ServerPortValue"]));
            }
            set {
                this["ServerPortValue"] = value;
            }
        }
        
        /// <summary>
        /// A Boolean, False by default, beside the text key PidValue.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean Pid {
            get {
                return ((global::System.Boolean)(this["Pid"]));
            }
            set {
                this["Pid"] = value;
            }
        }
        
        /// <summary>
        /// Declared as String, so whatever is assigned is stored as text without any parsing.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public global::System.String PidValue {
            get {
                return ((global::System.String)(this["PidValue"]));
            }
            set {
                this["PidValue"] = value;
            }
        }
        
        /// <summary>
        /// A Boolean, False by default. RankingValue is separate text under its own key.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean Ranking {
            get {
                return ((global::System.Boolean)(this["Ranking"]));
            }
            set {
                this["Ranking"] = value;
            }
        }
        
        /// <summary>
        /// Empty by default. After an assignment the new text stays in memory until Save writes it.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public global::System.String RankingValue {
            get {
                return ((global::System.String)(this["RankingValue"]));
            }
            set {
                this["RankingValue"] = value;
            }
        }
        
        /// <summary>
        /// A Boolean under the key "Cfg". Config further down is a different key with its own
        /// ConfigValue, so the two pairs never share values.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean Cfg {
            get {
                return ((global::System.Boolean)(this["Cfg"]));
            }
            set {
                this["Cfg"] = value;
            }
        }
        
        /// <summary>
        /// Empty text by default and independent of ConfigValue.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public global::System.String CfgValue {
            get {
                return ((global::System.String)(this["CfgValue"]));
            }
            set {
                this["CfgValue"] = value;
            }
        }
        
        /// <summary>
        /// A Boolean, False by default, and a key distinct from Cfg despite the similar name.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean Config {
            get {
                return ((global::System.Boolean)(this["Config"]));
            }
            set {
                this["Config"] = value;
            }
        }
        
        /// <summary>
        /// Text, empty until stored; changes raise PropertyChanged with the name "ConfigValue".
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public global::System.String ConfigValue {
            get {
                return ((global::System.String)(this["ConfigValue"]));
            }
            set {
                this["ConfigValue"] = value;
            }
        }
        
        /// <summary>
        /// A Boolean beside the text key BEPathValue; both are plain user-scoped values.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean BEPath {
            get {
                return ((global::System.Boolean)(this["BEPath"]));
            }
            set {
                this["BEPath"] = value;
            }
        }
        
        /// <summary>
        /// Text, empty by default. Nothing here checks that it names an existing path.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public global::System.String BEPathValue {
            get {
                return ((global::System.String)(this["BEPathValue"]));
            }
            set {
                this["BEPathValue"] = value;
            }
        }
        
        /// <summary>
        /// A Boolean, False by default. ServerIPValue is its text companion under another key.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean ServerIP {
            get {
                return ((global::System.Boolean)(this["ServerIP"]));
            }
            set {
                this["ServerIP"] = value;
            }
        }
        
        /// <summary>
        /// Stored as a String, so no address parsing happens on assignment.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public global::System.String ServerIPValue {
            get {
                return ((global::System.String)(this["ServerIPValue"]));
            }
            set {
                this["ServerIPValue"] = value;
            }
        }
        
        /// <summary>
        /// A Boolean under the key "Par", False until stored.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean Par {
            get {
                return ((global::System.Boolean)(this["Par"]));
            }
            set {
                this["Par"] = value;
            }
        }
        
        /// <summary>
        /// Text, empty by default, stored apart from the Par flag.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public global::System.String ParValue {
            get {
                return ((global::System.String)(this["ParValue"]));
            }
            set {
                this["ParValue"] = value;
            }
        }
        
        /// <summary>
        /// Text with an empty default, unlike CurrentLanguage below, which starts as "English".
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public global::System.String CurrentSteamLanguage {
            get {
                return ((global::System.String)(this["CurrentSteamLanguage"]));
            }
            set {
                this["CurrentSteamLanguage"] = value;
            }
        }
        
        /// <summary>
        /// Reads as "English" when nothing is stored. Any other stored text is returned as it is,
        /// with no check against a list of languages.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("English")]
        public global::System.String CurrentLanguage {
            get {
                return ((global::System.String)(this["CurrentLanguage"]));
            }
            set {
                this["CurrentLanguage"] = value;
            }
        }
        
        /// <summary>
        /// A Boolean under the key spelt "Buldozer". Renaming the property would also need the key
        /// string changed, or the indexer lookup would fail.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean Buldozer {
            get {
                return ((global::System.Boolean)(this["Buldozer"]));
            }
            set {
                this["Buldozer"] = value;
            }
        }
        
        /// <summary>
        /// A custom type with no DefaultSettingValue. Until something is stored, the getter returns
        /// whatever the provider yields for an unset WindowPlacementRef, and the type must be one
        /// the settings serializer can write and read back.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::SharedResources.WindowPlacementRef MainWindowPlacement {
            get {
                return ((global::SharedResources.WindowPlacementRef)(this["MainWindowPlacement"]));
            }
            set {
                this["MainWindowPlacement"] = value;
            }
        }
        
        /// <summary>
        /// A Boolean, False by default, with no companion key.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean NetLog {
            get {
                return ((global::System.Boolean)(this["NetLog"]));
            }
            set {
                this["NetLog"] = value;
            }
        }
        
        /// <summary>
        /// Starts True in a new or reset store and stays True until set to False and saved.
        /// PresetSettings has a key of the same name, stored in its own group.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public global::System.Boolean IsUpgradeNeeded {
            get {
                return ((global::System.Boolean)(this["IsUpgradeNeeded"]));
            }
            set {
                this["IsUpgradeNeeded"] = value;
            }
        }
        
        /// <summary>
        /// A DateTime whose default string converts to DateTime.MinValue, so a store that never
        /// held a value reads as that minimum.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0001-01-01")]
        public global::System.DateTime LastRun {
            get {
                return ((global::System.DateTime)(this["LastRun"]));
            }
            set {
                this["LastRun"] = value;
            }
        }
        
        /// <summary>
        /// A Boolean, False by default; CmdValue is its text key.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean Cmd {
            get {
                return ((global::System.Boolean)(this["Cmd"]));
            }
            set {
                this["Cmd"] = value;
            }
        }
        
        /// <summary>
        /// Text, empty until stored, under a key separate from Cmd.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public global::System.String CmdValue {
            get {
                return ((global::System.String)(this["CmdValue"]));
            }
            set {
                this["CmdValue"] = value;
            }
        }
        
        /// <summary>
        /// A Boolean, False by default, with no companion key.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean EnableHT {
            get {
                return ((global::System.Boolean)(this["EnableHT"]));
            }
            set {
                this["EnableHT"] = value;
            }
        }
        
        /// <summary>
        /// Text under its own key, empty by default. It is declared far from Autotest, which makes
        /// no difference to storage.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public global::System.String AutotestValue {
            get {
                return ((global::System.String)(this["AutotestValue"]));
            }
            set {
                this["AutotestValue"] = value;
            }
        }
        
        /// <summary>
        /// A Boolean, False by default. This store and any command-line switch are separate
        /// sources, and nothing here combines them.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean DisableHardwareAcceleration {
            get {
                return ((global::System.Boolean)(this["DisableHardwareAcceleration"]));
            }
            set {
                this["DisableHardwareAcceleration"] = value;
            }
        }
        
        /// <summary>
        /// A WindowPlacementData rather than a WindowPlacementRef, under its own key, so both
        /// placement settings can be stored side by side. No default is declared.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::SharedResources.WindowPlacementData MainWindowPlacement2 {
            get {
                return ((global::SharedResources.WindowPlacementData)(this["MainWindowPlacement2"]));
            }
            set {
                this["MainWindowPlacement2"] = value;
            }
        }
        
        /// <summary>
        /// One of the two Booleans here that default to True, with IsUpgradeNeeded, so a new store
        /// reads True until a False is saved.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public global::System.Boolean ShowBeEULA {
            get {
                return ((global::System.Boolean)(this["ShowBeEULA"]));
            }
            set {
                this["ShowBeEULA"] = value;
            }
        }
        
        /// <summary>
        /// Another WindowPlacementData key with no default, stored apart from MainWindowPlacement2
        /// even though the types match.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::SharedResources.WindowPlacementData BattlEyeEULAWindow {
            get {
                return ((global::SharedResources.WindowPlacementData)(this["BattlEyeEULAWindow"]));
            }
            set {
                this["BattlEyeEULAWindow"] = value;
            }
        }
        
        /// <summary>
        /// Text, empty by default. Nothing here checks that the folder still exists when the value
        /// is read back.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public global::System.String AddLocalModLastUsedDirectory {
            get {
                return ((global::System.String)(this["AddLocalModLastUsedDirectory"]));
            }
            set {
                this["AddLocalModLastUsedDirectory"] = value;
            }
        }
        
        /// <summary>
        /// A Boolean, False by default, under its own key.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean UseSteamClientInsteadOfBrowser {
            get {
                return ((global::System.Boolean)(this["UseSteamClientInsteadOfBrowser"]));
            }
            set {
                this["UseSteamClientInsteadOfBrowser"] = value;
            }
        }
        
        /// <summary>
        /// Text, empty until stored, saved as given with no path normalisation.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public global::System.String SteamWorkshopModsDir {
            get {
                return ((global::System.String)(this["SteamWorkshopModsDir"]));
            }
            set {
                this["SteamWorkshopModsDir"] = value;
            }
        }
        
        /// <summary>
        /// A Boolean, False by default; changing it raises PropertyChanged with the name
        /// "MinimizeToTray".
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean MinimizeToTray {
            get {
                return ((global::System.Boolean)(this["MinimizeToTray"]));
            }
            set {
                this["MinimizeToTray"] = value;
            }
        }
        
        /// <summary>
        /// An enum setting. When nothing is stored, the default string "DoNothing" is converted to
        /// the enum member of that name. The property and its type share a name, and the
        /// global::Launcher prefix keeps the two apart.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("DoNothing")]
        public global::Launcher.LauncherShutdownMode LauncherShutdownMode {
            get {
                return ((global::Launcher.LauncherShutdownMode)(this["LauncherShutdownMode"]));
            }
            set {
                this["LauncherShutdownMode"] = value;
            }
        }
        
        /// <summary>
        /// A Boolean beside the text key MissionFileValue.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean MissionFile {
            get {
                return ((global::System.Boolean)(this["MissionFile"]));
            }
            set {
                this["MissionFile"] = value;
            }
        }
        
        /// <summary>
        /// Text, empty by default, stored separately from MissionFile.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public global::System.String MissionFileValue {
            get {
                return ((global::System.String)(this["MissionFileValue"]));
            }
            set {
                this["MissionFileValue"] = value;
            }
        }
        
        /// <summary>
        /// A Boolean, False by default, under its own key.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean Client {
            get {
                return ((global::System.Boolean)(this["Client"]));
            }
            set {
                this["Client"] = value;
            }
        }
        
        /// <summary>
        /// A Boolean, False by default and independent of MissionFile.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean LoadMissionToMemory {
            get {
                return ((global::System.Boolean)(this["LoadMissionToMemory"]));
            }
            set {
                this["LoadMissionToMemory"] = value;
            }
        }
        
        /// <summary>
        /// Text, empty by default. DefaultPageIndex below is an Int32 under a separate key, and
        /// nothing here keeps the two consistent.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public global::System.String DefaultPage {
            get {
                return ((global::System.String)(this["DefaultPage"]));
            }
            set {
                this["DefaultPage"] = value;
            }
        }
        
        /// <summary>
        /// An Int32, zero by default. This class does no range check, so a stored index reads back
        /// exactly as it was saved.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public global::System.Int32 ThemeIndex {
            get {
                return ((global::System.Int32)(this["ThemeIndex"]));
            }
            set {
                this["ThemeIndex"] = value;
            }
        }
        
        /// <summary>
        /// An Int32, zero by default, stored independently of DefaultPage.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public global::System.Int32 DefaultPageIndex {
            get {
                return ((global::System.Int32)(this["DefaultPageIndex"]));
            }
            set {
                this["DefaultPageIndex"] = value;
            }
        }
        
        /// <summary>
        /// A Boolean, False by default, separate from NoFilePatching above.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean EnableFilePatching {
            get {
                return ((global::System.Boolean)(this["EnableFilePatching"]));
            }
            set {
                this["EnableFilePatching"] = value;
            }
        }
        
        /// <summary>
        /// A Boolean, False by default, with no companion key.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean UseOldFolderSelectionDialog {
            get {
                return ((global::System.Boolean)(this["UseOldFolderSelectionDialog"]));
            }
            set {
                this["UseOldFolderSelectionDialog"] = value;
            }
        }
        
        /// <summary>
        /// A Boolean, False by default. ServerModValue and ModValue are different keys.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean ServerMod {
            get {
                return ((global::System.Boolean)(this["ServerMod"]));
            }
            set {
                this["ServerMod"] = value;
            }
        }
        
        /// <summary>
        /// Text, empty by default, under a key separate from ModValue.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public global::System.String ServerModValue {
            get {
                return ((global::System.String)(this["ServerModValue"]));
            }
            set {
                this["ServerModValue"] = value;
            }
        }
        
        /// <summary>
        /// A Boolean beside the text key PreselectedUnitValue.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean PreselectedUnit {
            get {
                return ((global::System.Boolean)(this["PreselectedUnit"]));
            }
            set {
                this["PreselectedUnit"] = value;
            }
        }
        
        /// <summary>
        /// Text, empty until stored.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public global::System.String PreselectedUnitValue {
            get {
                return ((global::System.String)(this["PreselectedUnitValue"]));
            }
            set {
                this["PreselectedUnitValue"] = value;
            }
        }
        
        /// <summary>
        /// A Boolean under its own key. Setting it leaves MaxRAM unchanged, and MaxRAM64Value is
        /// stored apart from MaxRAMValue.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean MaxRAM64 {
            get {
                return ((global::System.Boolean)(this["MaxRAM64"]));
            }
            set {
                this["MaxRAM64"] = value;
            }
        }
        
        /// <summary>
        /// An Int32, zero by default.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public global::System.Int32 MaxRAM64Value {
            get {
                return ((global::System.Int32)(this["MaxRAM64Value"]));
            }
            set {
                this["MaxRAM64Value"] = value;
            }
        }
        
        /// <summary>
        /// A Boolean, separate from Malloc.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean Malloc64 {
            get {
                return ((global::System.Boolean)(this["Malloc64"]));
            }
            set {
                this["Malloc64"] = value;
            }
        }
        
        /// <summary>
        /// Text, empty by default, stored apart from MallocValue.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public global::System.String Malloc64Value {
            get {
                return ((global::System.String)(this["Malloc64Value"]));
            }
            set {
                this["Malloc64Value"] = value;
            }
        }
        
        /// <summary>
        /// Stored as a String, not as the GamePlatform enum, so any conversion between the two is
        /// left to the code that reads it.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public global::System.String Platform {
            get {
                return ((global::System.String)(this["Platform"]));
            }
            set {
                this["Platform"] = value;
            }
        }
        
        /// <summary>
        /// A Boolean, False by default; like the others it reaches the per-user file only when Save
        /// is called.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public global::System.Boolean HugePages {
            get {
                return ((global::System.Boolean)(this["HugePages"]));
            }
            set {
                this["HugePages"] = value;
            }
        }
    }
}
