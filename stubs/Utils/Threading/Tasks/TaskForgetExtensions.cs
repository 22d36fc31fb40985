// Stand-in for the maker's Utils library (not available): Forget, which lets a task run on without
// being awaited and logs its failure instead of leaving it unobserved.
namespace Utils.Threading.Tasks
{
    using System.Threading.Tasks;
    using log4net;

    public static class TaskForgetExtensions
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(TaskForgetExtensions));

        public static void Forget(this Task task)
        {
            if (task == null)
            {
                return;
            }
            task.ContinueWith(t => Logger.Error("Forgotten task failed.", t.Exception),
                TaskContinuationOptions.OnlyOnFaulted | TaskContinuationOptions.ExecuteSynchronously);
        }
    }
}
