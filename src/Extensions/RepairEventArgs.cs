/*
 * Event arguments whose constructor takes an extension.
 */
using System;

namespace Launcher.Extensions
{
    public class RepairEventArgs : EventArgs
    {
        public RepairEventArgs(global::Launcher.Extensions.Models.ExtensionInfo extension)
        {
            
        }
    }
}
