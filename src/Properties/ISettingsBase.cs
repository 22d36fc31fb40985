/*
 * Interface over application settings that declares the members of the .NET SettingsBase and
 * ApplicationSettingsBase classes, including their change, loading and saving events. This lets
 * code use settings through an interface instead of a concrete settings class.
 */
namespace Launcher.Properties
{
    using System.Configuration;
    /// <summary>
    /// Describes every application settings there is.
    /// </summary>
    public interface ISettingsBase
    {
        SettingsContext Context { get; }
        SettingsPropertyCollection Properties { get; }
        SettingsPropertyValueCollection PropertyValues { get; }
        SettingsProviderCollection Providers { get; }
        string SettingsKey { get; set; }
        bool IsSynchronized { get; }
        object GetPreviousVersion(string propertyName);
        void Reload();
        void Reset();
        void Save();
        void Upgrade();
        /// <summary>
        /// Values are typed object, so callers must cast the result to the setting's own type.
        /// </summary>
        object this[string propertyName] { get; set; }

        // from ApplicationSettingsBase added in 0.6.18.311
        void Initialize(
            SettingsContext context, SettingsPropertyCollection properties, SettingsProviderCollection providers);
        event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        event System.Configuration.SettingChangingEventHandler SettingChanging;
        event System.Configuration.SettingsLoadedEventHandler SettingsLoaded;
        event System.Configuration.SettingsSavingEventHandler SettingsSaving;
    }
}
