/*
 * Shows the BattlEye EULA modally. A null dialog result counts as declined, which keeps ShowBeEULA
 * on and shows a decline message, using the no-hint variant when invoked from the command line.
 */
using System.Windows;

using SharedResources;

namespace Launcher
{
    internal class BattlEyeEulaHelper
    {
        public static bool ShowBattlEyeEula(Window owner, bool fromCommandLine = false)
        {
            var eulaWnd = new BattlEyeEULAWindow { Owner = owner };
            var accepted = eulaWnd.ShowDialog() ?? false;

            Properties.Settings.Default.ShowBeEULA = !accepted;

            if (!accepted)
            {
                var mbTemplate = fromCommandLine ? MessageBoxTemplates.BattlEyeEULADeclinedNoHint : MessageBoxTemplates.BattlEyeEULADeclined;
                ModernMessageBox.Show(mbTemplate);
            }

            return accepted;
        }
    }
}
