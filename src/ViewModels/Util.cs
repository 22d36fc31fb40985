/*
 * Turns a CancellationToken into a Task that ends only as canceled, and caches shared per-type
 * tasks. PreparedTasks holds one completed, one never-completing and one canceled task per T, so
 * repeated calls allocate nothing.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Launcher.ViewModels
{
	public static class CancellationTokenExtensions
	{
		public static Task AsTask(this CancellationToken cancellationToken)
		{
			if (!cancellationToken.CanBeCanceled)
			{
				// A token that can never cancel gets the shared task, which never completes.
				return PreparedTasks<bool>.Never;
			}
			if (cancellationToken.IsCancellationRequested)
			{
				return PreparedTasks<bool>.Canceled;
			}

			var tcs = new TaskCompletionSource<bool>();
		    // If cancellation happens after the check above, Register runs the callback at once.
		    // TrySetCanceled does not throw if the task is already complete.
		    cancellationToken.Register(() => tcs.TrySetCanceled());
			return tcs.Task;
		}
	}

	public static class PreparedTasks<T>
	{
		private static readonly Task<T> defaultValue = Task.FromResult(default(T));
        /// <summary>
        /// Its source is discarded, so this task can never complete.
        /// </summary>
        private static readonly Task<T> never = new TaskCompletionSource<T>().Task;
        private static readonly Task<T> canceled = CanceledTask();

        private static Task<T> CanceledTask()
        {
            var tcs = new TaskCompletionSource<T>();
            tcs.SetCanceled();
            return tcs.Task;
        }

        public static Task<T> Default
		{
			get { return defaultValue; }
		}
        
        public static Task<T> Never
        {
            get { return never; }
        }

        public static Task<T> Canceled
        {
            get { return canceled; }
        }
    }
}
