/*
 * Exposes two preset values through ApplicationSettingsBase. Each property reads and writes the
 * base indexer under a key equal to its own name. Changes stay in memory until Save is called on
 * the instance.
 */
namespace Launcher.Properties {
    
    
    /// <summary>
    /// The preset user settings, stored in the per-user configuration file.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class PresetSettings : global::System.Configuration.ApplicationSettingsBase, IPresetSettings {
        
        /// <summary>
        /// Created once when the type is first used. Synchronized wraps it so that indexer access
        /// is locked, and Default hands every caller this same shared instance.
        /// </summary>
        private static PresetSettings defaultInstance = ((PresetSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new PresetSettings())));
        
        public static PresetSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// Reads as an empty string until a value is stored and saved.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public global::System.String LastActivePreset {
            get {
                return ((global::System.String)(this["LastActivePreset"]));
            }
            set {
                this["LastActivePreset"] = value;
            }
        }
        
        /// <summary>
        /// Reads as True in a new or reset store and stays True until code sets it to False and
        /// saves; it is stored apart from the key of the same name in Settings.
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
    }
}
