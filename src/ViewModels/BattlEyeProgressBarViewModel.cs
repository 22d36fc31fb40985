using System;
using SharedResources.Mvvm;
using Utils.Threading;

namespace Launcher.ViewModels
{
    /// <summary>
    /// Follows the BattlEye statuses of a game executor: active from the first status until
    /// BattlEye launches the game or its launcher ends.
    /// </summary>
    public class BattlEyeProgressBarViewModel : ViewModel, IBattlEyeProgressBarViewModel
    {
        private readonly IContext _uiContext;
        private IGameExecutor _executor;
        private bool _isActive;
        private BattlEyeStatusCode? _status;

        public BattlEyeProgressBarViewModel(IContext uiContext)
        {
            if (uiContext == null) throw new ArgumentNullException("uiContext");
            _uiContext = uiContext;
        }

        public bool IsActive
        {
            get { return _isActive; }
            private set { SetValue(ref _isActive, value); }
        }

        public BattlEyeStatusCode? Status
        {
            get { return _status; }
            private set { SetValue(ref _status, value); }
        }

        public void SetExecutor(IGameExecutor executor)
        {
            if (_executor != null)
            {
                _executor.BattlEyeStatusChanged -= ExecutorOnBattlEyeStatusChanged;
                _executor.BattlEyeProcessChanged -= ExecutorOnBattlEyeProcessChanged;
            }

            _executor = executor;

            if (_executor != null)
            {
                _executor.BattlEyeStatusChanged += ExecutorOnBattlEyeStatusChanged;
                _executor.BattlEyeProcessChanged += ExecutorOnBattlEyeProcessChanged;
            }
        }

        private void ExecutorOnBattlEyeStatusChanged(object sender, BattlEyeEventArgs e)
        {
            _uiContext.Invoke(() =>
            {
                Status = e.Code;
                IsActive = e.Code != BattlEyeStatusCode.LaunchingGame;
            });
        }

        /// <summary>
        /// Raised when a BattlEye launcher starts (before its first status) and when it ends.
        /// </summary>
        private void ExecutorOnBattlEyeProcessChanged(object sender, EventArgs e)
        {
            _uiContext.Invoke(() => IsActive = false);
        }
    }
}
