/*
 * Wraps the application and preset settings stores and runs their one-time upgrade when settings
 * load. LoadSettings calls UpgradeSettingsFromPreviousVersion. If anything throws there, the error
 * is logged, a corrupted-configuration dialog is shown, and both stores are reset.
 */
using System;

using log4net;

using Launcher.Properties;

using SharedResources;

using Utils;

namespace Launcher
{
    internal class AppSettings : IAppSettings
    {
        private readonly IApplicationSettings _applicationSettings;
        private readonly IPresetSettings _presetSettings;

        public IApplicationSettings ApplicationSettings
        {
            get
            {
                return _applicationSettings;
            }
        }

        public IPresetSettings PresetSettings
        {
            get
            {
                return _presetSettings;
            }
        }

        public AppSettings(IApplicationSettings applicationSettings, IPresetSettings presetSettings)
        {
            _applicationSettings = applicationSettings;
            _presetSettings = presetSettings;
        }

        public void LoadSettings()
        {
            try
            {
                UpgradeSettingsFromPreviousVersion();
            }
            catch (Exception e)
            {
                Logger.Error(e);
                WindowsMessageBoxHelper.ShowSystemDialog(MessageBoxTemplates.CorruptedConfiguration);

                // Each reset has its own try block, so a failed application-settings reset still
                // lets the preset reset run. Reset errors are only logged.
                try
                {
                    _applicationSettings.Reset();
                }
                catch (Exception resetException)
                {
                    Logger.Error(resetException);
                }

                try
                {
                    _presetSettings.Reset();
                }
                catch (Exception resetException)
                {
                    Logger.Error(resetException);
                }
            }
        }

        /// <summary>
        /// Application settings are upgraded first. If that throws, the preset store is not touched
        /// here, and the caller resets both. The flag is cleared before Save so the saved copy
        /// records the finished upgrade and the next load skips it.
        /// </summary>
        private void UpgradeSettingsFromPreviousVersion()
        {
            if (_applicationSettings.IsUpgradeNeeded)
            {
                _applicationSettings.Upgrade();
                _applicationSettings.IsUpgradeNeeded = false;
                _applicationSettings.Save();
            }

            if (_presetSettings.IsUpgradeNeeded)
            {
                _presetSettings.Upgrade();
                _presetSettings.IsUpgradeNeeded = false;
                _presetSettings.Save();
            }
        }

        private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();
    }
}
