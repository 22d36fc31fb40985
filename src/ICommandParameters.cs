namespace Launcher
{
    /// <summary>
    /// The launcher's own switches found on the command line, and the rest for the game.
    /// </summary>
    public interface ICommandParameters
    {
        bool IsPresentDisableHwAcceleration { get; }

        bool IsPresentLaunchWithSafeMode { get; }

        bool IsPresentNoLauncher { get; }

        bool IsPresentDevMode { get; }

        bool HasNoParameter { get; }

        bool HasOnlyRestartCommand { get; }

        bool IsUseBattleEyeParameterPresent { get; }

        string NonLauncherParameters { get; }

        bool IsPresentWin32 { get; }
    }
}
