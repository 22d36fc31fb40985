/*
 * Carries launcher start-up options, built either empty through Default or copied from parsed
 * command parameters through FromParameter.
 */
namespace Launcher {
  public class InitArgs {
    

    #region Properties

    public string ExtraCommandLineArgs { get; private set; }

    /// <summary>
    /// This one and IsPresentWin32 have public setters, so they can be changed after construction;
    /// the rest are fixed once built.
    /// </summary>
    public bool DisableHwAcceleration { get; set; }

    public bool ForceSafeMode { get; private set; }

    public bool DevModeEnabled { get; private set; }

    /// <summary>
    /// In FromParameter this is true only when IsPresentNoLauncher and
    /// IsUseBattleEyeParameterPresent are both set; either alone leaves it false.
    /// </summary>
    public bool NoLauncherUseBE { get; private set; }

    public bool IsPresentWin32 { get; set; }

    #endregion // Properties

    public static InitArgs Default() {
      return new InitArgs();
    }
    
    public static InitArgs FromParameter(ICommandParameters parameters) {
      return new InitArgs {
        ExtraCommandLineArgs = parameters.NonLauncherParameters,
        DisableHwAcceleration = parameters.IsPresentDisableHwAcceleration,
        ForceSafeMode = parameters.IsPresentLaunchWithSafeMode,
        DevModeEnabled = parameters.IsPresentDevMode,
        NoLauncherUseBE = parameters.IsPresentNoLauncher && parameters.IsUseBattleEyeParameterPresent,
        IsPresentWin32 = parameters.IsPresentWin32
      };
    }

    
  }
}
