/*
 * Code-behind for the options panel; its only behaviour is a button handler that calls
 * MemoryUtils.EmptyMemoryWorkingSet.
 */
using System.Windows;
using System.Windows.Controls;
using Launcher;
using log4net;
using Microsoft.Win32;
using Utils;

namespace Launcher.Controls
{
    /// <summary>
    /// Interaction logic for Options.xaml
    /// </summary>
    public partial class Options
    {
        public Options()
        {
            // Initialization goes through LazyControlInitialization.ForceInitialize instead of
            // calling InitializeComponent here.
            Utils.Presentation.LazyControlInitialization.ForceInitialize(this);
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            MemoryUtils.EmptyMemoryWorkingSet();
        }
    }
}
