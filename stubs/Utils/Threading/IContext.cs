// Stand-in for the maker's Utils library (not available): IContext, a place where code is run
// (the UI dispatcher or the calling thread), and its two implementations.
namespace Utils.Threading
{
    using System;
    using System.Reactive.Concurrency;
    using System.Threading.Tasks;
    using System.Windows.Threading;

    public interface IContext
    {
        /// <summary>Runs the action in the context and waits for it.</summary>
        void Invoke(Action action);

        /// <summary>Runs the function in the context, waits for it and returns its result.</summary>
        T Invoke<T>(Func<T> func);

        /// <summary>Queues the action in the context; the task completes when it has run.</summary>
        Task InvokeAsync(Action action);

        /// <summary>Queues the function in the context; the task carries its result.</summary>
        Task<T> InvokeAsync<T>(Func<T> func);

        /// <summary>An Rx scheduler running work in the same context (for ObserveOn).</summary>
        IScheduler RxContext { get; }
    }

    /// <summary>Runs work on a WPF dispatcher; calls made on the dispatcher thread run inline.</summary>
    public class DispatcherContext : IContext
    {
        private readonly Dispatcher _dispatcher;
        private IScheduler _scheduler;

        public DispatcherContext(Dispatcher dispatcher)
        {
            _dispatcher = dispatcher ?? throw new ArgumentNullException(nameof(dispatcher));
        }

        public static DispatcherContext FromCurrentDispatcher()
        {
            return new DispatcherContext(Dispatcher.CurrentDispatcher);
        }

        public Dispatcher Dispatcher
        {
            get { return _dispatcher; }
        }

        public IScheduler RxContext
        {
            get
            {
                return _scheduler ?? (_scheduler =
                    new SynchronizationContextScheduler(new DispatcherSynchronizationContext(_dispatcher)));
            }
        }

        public void Invoke(Action action)
        {
            if (_dispatcher.CheckAccess())
                action();
            else
                _dispatcher.Invoke(action);
        }

        public T Invoke<T>(Func<T> func)
        {
            return _dispatcher.CheckAccess() ? func() : _dispatcher.Invoke(func);
        }

        public Task InvokeAsync(Action action)
        {
            return _dispatcher.InvokeAsync(action).Task;
        }

        public Task<T> InvokeAsync<T>(Func<T> func)
        {
            return _dispatcher.InvokeAsync(func).Task;
        }
    }

    /// <summary>Runs work immediately on the calling thread (no UI, tests, services).</summary>
    public class ImmediateContext : IContext
    {
        public static readonly ImmediateContext Instance = new ImmediateContext();

        public IScheduler RxContext
        {
            get { return ImmediateScheduler.Instance; }
        }

        public void Invoke(Action action)
        {
            action();
        }

        public T Invoke<T>(Func<T> func)
        {
            return func();
        }

        public Task InvokeAsync(Action action)
        {
            try
            {
                action();
                return Task.CompletedTask;
            }
            catch (Exception ex)
            {
                return Task.FromException(ex);
            }
        }

        public Task<T> InvokeAsync<T>(Func<T> func)
        {
            try
            {
                return Task.FromResult(func());
            }
            catch (Exception ex)
            {
                return Task.FromException<T>(ex);
            }
        }
    }
}
