// Stand-in for the maker's Utils library (not available): AsyncProducerConsumerCollection<T>, a
// queue whose consumer awaits items and takes all that are waiting at once.
namespace Utils.Collections
{
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public class AsyncProducerConsumerCollection<T>
    {
        private readonly object _sync = new object();
        private readonly Queue<T> _items = new Queue<T>();
        private TaskCompletionSource<bool> _available = NewSignal();

        public void Add(T item)
        {
            TaskCompletionSource<bool> signal;
            lock (_sync)
            {
                _items.Enqueue(item);
                signal = _available;
            }
            signal.TrySetResult(true);
        }

        /// <summary>Waits until at least one item is queued, then takes every queued item in order.</summary>
        public async Task<T[]> TakeAllAvailableWaitable()
        {
            while (true)
            {
                Task wait;
                lock (_sync)
                {
                    if (_items.Count > 0)
                    {
                        var result = _items.ToArray();
                        _items.Clear();
                        _available = NewSignal();
                        return result;
                    }
                    if (_available.Task.IsCompleted)
                        _available = NewSignal();
                    wait = _available.Task;
                }
                await wait.ConfigureAwait(false);
            }
        }

        private static TaskCompletionSource<bool> NewSignal()
        {
            return new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
        }
    }
}
