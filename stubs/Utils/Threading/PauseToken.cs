// Stand-in for the maker's Utils library (not available): PauseToken and its PauseTokenSource,
// which let a worker wait while another party has paused it.
namespace Utils.Threading
{
    using System.Threading.Tasks;

    public class PauseTokenSource
    {
        private readonly object _sync = new object();
        private TaskCompletionSource<bool> _paused;

        public bool IsPaused
        {
            get { lock (_sync) return _paused != null; }
            set
            {
                lock (_sync)
                {
                    if (value && _paused == null)
                    {
                        _paused = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
                    }
                    else if (!value && _paused != null)
                    {
                        _paused.SetResult(true);
                        _paused = null;
                    }
                }
            }
        }

        public PauseToken Token
        {
            get { return new PauseToken(this); }
        }

        internal Task WaitWhilePausedAsync()
        {
            lock (_sync)
                return _paused != null ? _paused.Task : Task.CompletedTask;
        }
    }

    /// <summary>A default token has no source and is never paused.</summary>
    public struct PauseToken
    {
        private readonly PauseTokenSource _source;

        public PauseToken(PauseTokenSource source)
        {
            _source = source;
        }

        public bool IsPaused
        {
            get { return _source != null && _source.IsPaused; }
        }

        public Task WaitWhilePausedAsync()
        {
            return _source != null ? _source.WaitWhilePausedAsync() : Task.CompletedTask;
        }
    }
}
