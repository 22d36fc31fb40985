// Stand-in for the maker's Utils library (not available): a queue that runs named tasks one at a
// time in order, each tagged with an object so callers can ask whether work for it is pending.
namespace Utils.Threading.Tasks
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    public class TaskQueue
    {
        private readonly object _lock = new object();
        private readonly LinkedList<Entry> _queue = new LinkedList<Entry>();
        private readonly SemaphoreSlim _signal = new SemaphoreSlim(0);
        private Entry _running;
        private bool _started;

        /// <summary>
        /// Raised after each task, with its exception when it failed.
        /// </summary>
        public event EventHandler<TaskQueueFailEventArgs> TaskComplete;

        public void EnqueueTask(string name, Action action, object tag)
        {
            EnqueueTask(name, () => { action(); return Task.FromResult(true); }, tag);
        }

        public void EnqueueTask(string name, Func<Task> action, object tag)
        {
            lock (_lock)
            {
                _queue.AddLast(new Entry { Name = name, Action = action, Tag = tag });
            }
            _signal.Release();
        }

        /// <summary>
        /// Whether a task with this tag is waiting or running.
        /// </summary>
        public bool FindInQueue(object tag)
        {
            lock (_lock)
            {
                return (_running != null && Equals(_running.Tag, tag)) || _queue.Any(t => Equals(t.Tag, tag));
            }
        }

        /// <summary>
        /// Drops the tasks not yet started.
        /// </summary>
        public void CancelAll()
        {
            lock (_lock)
            {
                _queue.Clear();
            }
        }

        public void Start()
        {
            lock (_lock)
            {
                if (_started)
                {
                    return;
                }
                _started = true;
            }
            Task.Run(RunAsync);
        }

        private async Task RunAsync()
        {
            while (true)
            {
                await _signal.WaitAsync().ConfigureAwait(false);
                Entry entry;
                lock (_lock)
                {
                    if (_queue.Count == 0)
                    {
                        continue;
                    }
                    entry = _queue.First.Value;
                    _queue.RemoveFirst();
                    _running = entry;
                }

                Exception exception = null;
                try
                {
                    await entry.Action().ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    exception = ex;
                }
                finally
                {
                    lock (_lock)
                    {
                        _running = null;
                    }
                }

                var handler = TaskComplete;
                if (handler != null)
                {
                    handler(this, new TaskQueueFailEventArgs(entry.Name, entry.Tag, exception));
                }
            }
        }

        private class Entry
        {
            public string Name;
            public Func<Task> Action;
            public object Tag;
        }
    }

    public class TaskQueueFailEventArgs : EventArgs
    {
        public TaskQueueFailEventArgs(string name, object tag, Exception exception)
        {
            Name = name;
            Tag = tag;
            Exception = exception;
        }

        public string Name { get; private set; }

        public object Tag { get; private set; }

        /// <summary>
        /// Null when the task completed.
        /// </summary>
        public Exception Exception { get; private set; }

        public override string ToString()
        {
            return Exception == null ? Name : Name + ": " + Exception.Message;
        }
    }
}
