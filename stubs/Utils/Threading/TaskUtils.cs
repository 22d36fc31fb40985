// Stand-in for the maker's Utils library (not available): task helpers (TaskUtils.DelegateToTask
// and the WaitHandle.ToTask extension).
namespace Utils.Threading
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;

    public static class TaskUtils
    {
        /// <summary>Runs the action on the thread pool.</summary>
        public static Task DelegateToTask(Action action)
        {
            return Task.Run(action);
        }
    }

    public static class WaitHandleExtensions
    {
        /// <summary>Completes with true when the handle is signalled, false on timeout.</summary>
        public static Task<bool> ToTask(this WaitHandle handle, TimeSpan timeout)
        {
            var tcs = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            RegisteredWaitHandle registration = null;
            registration = ThreadPool.RegisterWaitForSingleObject(handle, (state, timedOut) =>
            {
                tcs.TrySetResult(!timedOut);
                registration?.Unregister(null);
            }, null, timeout, true);
            if (tcs.Task.IsCompleted)
                registration.Unregister(null);
            return tcs.Task;
        }
    }
}
