/*
 * Dialog that lists mods whose libraries are limited to one bitness and lets the user pick a
 * resolution. The constructor builds the list of problem mods. It picks one instruction text based
 * on which limits occur and whether the OS is 64-bit, and it hides switch buttons that cannot
 * help. A button click reads a BitnessResolution from the button's Tag, stores it in Resolution,
 * sets DialogResult to true and closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Utils.GameData;
using Launcher.Extensions.ViewModels;

namespace Launcher.Views.MessageBoxes
{
    /// <summary>
    /// Interaction logic for BitnessMismatchMessageBox.xaml
    /// </summary>
    public partial class BitnessMismatchMessageBox
    {
        /// <summary>
        /// This list is also the DataContext, so the XAML binds to it directly.
        /// </summary>
        public List<ProblematicMod> ProblemticMods { get; private set; }

        public BitnessResolution Resolution { get; private set; }

        public BitnessMismatchMessageBox(IDictionary<LoadedModItem, ExtensionLibrariesCheckResult> data)
        {
            InitializeComponent();

            ProblemticMods = new List<ProblematicMod>();
            DataContext = ProblemticMods;
            var any32Bit = false;
            var any64Bit = false;
            foreach (var bitnessIssue in data)
            {
                if (bitnessIssue.Value.Any32BitOnly || bitnessIssue.Value.Any64BitOnly)
                {
                    var reasonStr = "";
                    if (bitnessIssue.Value.Any32BitOnly)
                    {
                        reasonStr = Strings.ExtensionInfo_Flag32bitOnly;
                        any32Bit = true;
                    }
                    // When a mod has both flags, the 64-bit reason overwrites the 32-bit one, but
                    // both flags are still recorded.
                    if (bitnessIssue.Value.Any64BitOnly)
                    {
                        reasonStr = Strings.ExtensionInfo_Flag64bitOnly;
                        any64Bit = true;
                    }
                    ProblemticMods.Add(new ProblematicMod(bitnessIssue.Key.DisplayName, reasonStr));
                }
            }
            var is64BitOs = Environment.Is64BitOperatingSystem;
            if (!is64BitOs)
            {
                // This text stays unless 32-bit-only mods are also present, in which case the
                // mixed-case text below replaces it.
                if (any64Bit)
                {
                    InstructionText.Text = Strings.BitnessMismatch_Instruction_No64bitOs;
                }
            }

            // Both kinds present means no single bitness suits every mod.
            if (any32Bit && any64Bit != false)
            {
                InstructionText.Text = Strings.BitnessMismatch_Instruction_ModsExclusivelyNotCompatible;
            }
            else
            if (any32Bit)
            {
                InstructionText.Text = Strings.BitnessMismatch_Instruction_YouCanSwitchTo32bit;
            }
            else
            if (any64Bit)
            {
                if (is64BitOs)
                {
                    InstructionText.Text = Strings.BitnessMismatch_Instruction_YouCanSwitchTo64bit;
                }
            }


            // E.g. one 32-bit-only mod on a 64-bit OS hides only the 64-bit switch; with both
            // kinds present, both buttons are hidden.
            if (any32Bit || !is64BitOs)
            {
                SwitchTo64BitsButton.Visibility = Visibility.Collapsed;
            }
            if (any64Bit)
            {
                SwitchTo32BitsButton.Visibility = Visibility.Collapsed;
            }
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            var control = sender as Control;
            // Senders that are not Controls are ignored and the dialog stays open.
            if (control != null)
            {
                // The Tag must hold a BitnessResolution; any other value throws
                // InvalidCastException on this unboxing cast.
                var selectedResolution = (BitnessResolution)control.Tag;
                Resolution = selectedResolution;
                DialogResult = true;
                Close();
            }
        }
    }

    /// <summary>
    /// One row of the list: the mod's display name and the reason text.
    /// </summary>
    public class ProblematicMod
    {
        public string ModName { get; set; }

        public string Reason { get; set; }

        public ProblematicMod(string modName, string reason)
        {
            ModName = modName;
            Reason = reason;
        }
    }
}
