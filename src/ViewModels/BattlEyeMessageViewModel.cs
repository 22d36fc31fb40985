using System;
using SharedResources.Mvvm;

namespace Launcher.ViewModels
{
    /// <summary>
    /// One line of the BattlEye status page.
    /// </summary>
    public class BattlEyeMessageViewModel : ViewModel
    {
        public DateTime DateTime { get; set; }

        public string Message { get; set; }

        /// <summary>
        /// Null for messages that the launcher adds itself rather than BattlEye.
        /// </summary>
        public BattlEyeStatusCode? StatusCode { get; set; }

        public BattlEyeSeverity Severity { get; set; }
    }
}
