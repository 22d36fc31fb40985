/*
 * Declares starting the game process and watching it: RunGame takes parameters, a BattlEye choice,
 * a log mode and a platform, and returns a RunError, while events report running-state, process
 * and BattlEye changes.
 */
using System;

namespace Launcher
{
    public interface IGameExecutor
    {
        bool IsGameRunning { get; }

        event EventHandler<GameStateChangedArgs> IsGameRunningChanged;

        event EventHandler<GameProcessExitEventArgs> GameProcessExited;

        event EventHandler<BattlEyeEventArgs> BattlEyeStatusChanged;

        event EventHandler<GameProcessStartedEventArgs> GameProcessStarted;

        event EventHandler BattlEyeProcessChanged;

        void Init();

        bool GetRunningGameInstanciesInCurrentSession();

        bool CloseGameInstancies();

        RunError ReRunGameWithLastParametersWithoutBattlEye();

        RunError RunGame(string parameters, bool useBattlEye, BattlEyeLogMode battlEyeLogMode, GamePlatform platform);
    }
}
