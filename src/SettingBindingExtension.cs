/*
 * A XAML binding preset to the application's default settings object in two-way mode, so edits in
 * the bound control write straight back to the named setting.
 */
using System.Windows.Data;

namespace Launcher
{
    /// <summary>
    /// Fills binding settings properties.
    /// Use: Text ="{l:SettingBinding SettingName}"
    /// </summary>
    internal class SettingBindingExtension : Binding
    {
        public SettingBindingExtension()
        {
            Initialize();
        }

        public SettingBindingExtension(string path)
            : base(path)
        {
            Initialize();
        }

        private void Initialize()
        {
            Source = Properties.Settings.Default;
            Mode = BindingMode.TwoWay;
        }
    }
}
