/*
 * Holds flags and leftover text taken from the launcher's own switches. Every member is a plain
 * settable value except RunUIWithoutArgs.
 */
namespace Launcher
{
    internal class CommandParameters : ICommandParameters
    {
        public bool IsPresentDisableHwAcceleration { get; set; }

        public bool IsPresentLaunchWithSafeMode { get; set; }

        public bool IsPresentNoLauncher { get; set; }

        public bool IsPresentDevMode { get; set; }

        public bool HasNoParameter { get; set; }

        public bool HasOnlyRestartCommand { get; set; }

        public bool IsUseBattleEyeParameterPresent { get; set; }

        public string NonLauncherParameters { get; set; }

        public bool RunUIWithoutArgs
        {
            get
            {
                // True when the no-launcher switch is absent and there are either no parameters or
                // only the restart command. The no-launcher switch overrides both cases.
                return !IsPresentNoLauncher && (HasNoParameter || HasOnlyRestartCommand);
            }
        }

        public bool IsPresentWin32 { get; set; }

        public bool IsPresentWin64 { get; set; }
    }
}
