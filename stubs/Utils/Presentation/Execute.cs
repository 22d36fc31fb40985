// Stand-in for the maker's Utils library (not available): Execute, the application-wide UI
// context and a shortcut to run code on the UI thread.
namespace Utils.Presentation
{
    using System;
    using System.Windows;
    using Utils.Threading;

    public static class Execute
    {
        private static IContext _context;

        /// <summary>
        /// The UI context. Until one is set it is the dispatcher of the running WPF application,
        /// or the calling thread when there is none.
        /// </summary>
        public static IContext Context
        {
            get
            {
                if (_context != null)
                    return _context;
                var app = Application.Current;
                return app != null ? new DispatcherContext(app.Dispatcher) : (IContext)ImmediateContext.Instance;
            }
            set { _context = value; }
        }

        /// <summary>Runs the action on the UI thread and waits for it.</summary>
        public static void OnUIThread(Action action)
        {
            Context.Invoke(action);
        }
    }
}
