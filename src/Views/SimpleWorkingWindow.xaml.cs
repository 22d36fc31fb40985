/*
 * Modal busy window that closes itself when some work finishes, with MainLabel defaulting to
 * "Working...". Each constructor waits in its own way. An Action runs on the thread pool once the
 * window has loaded. A Task is waited on by a background thread after loading. A TaskAwaiter gets
 * a continuation that closes the window. Every path swallows exceptions, so closing is the only
 * signal given back.
 */
namespace Launcher.Views
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Threading;

    /// <summary>Interaction logic for SimpleWorkingWindow.xaml</summary>
    public partial class SimpleWorkingWindow
    {
        // Using a DependencyProperty as the backing store for MainLabel.
        // This enables animation, styling, binding, etc...
        public static readonly DependencyProperty MainLabelProperty = DependencyProperty.Register("MainLabel", typeof(string), typeof(SimpleWorkingWindow), new PropertyMetadata("Working..."));

        // Action that will get executed
        private readonly Action _action;
        /// <summary>
        /// Only one of _action, _t and _taskAwaiter is set, depending on which constructor ran.
        /// </summary>
        private readonly Task _t;
        private TaskAwaiter _taskAwaiter;

        public string MainLabel
        {
            get
            {
                return (string)this.GetValue(MainLabelProperty);
            }

            set
            {
                this.SetValue(MainLabelProperty, value);
            }
        }

        public SimpleWorkingWindow(Action action)
        {
            this._action = action;
            this.InitializeComponent();
            // The work starts only on Loaded, so the window is on screen before the action runs.
            this.Loaded += OnLoaded;
        }

        public SimpleWorkingWindow(Task t)
        {
            this._t = t;
            InitializeComponent();
            this.Loaded += this.OnLoadedWaitForTask;
        }

        public SimpleWorkingWindow(TaskAwaiter t)
        {
            _taskAwaiter = t;
            InitializeComponent();
            // The continuation may run on any thread, so Close is marshalled to the UI thread
            // through Dispatcher.Invoke.
            _taskAwaiter.OnCompleted(() =>
            {
                Dispatcher.Invoke(Close);
            });
        }

        private void OnLoadedWaitForTask(object sender, RoutedEventArgs e)
        {
            try
            {
                // The dispatcher is captured here so the pool thread can marshal Close back to the
                // UI.
                var dispatcher = this.Dispatcher;
                Task.Run(() =>
                    {
                        try
                        {
                            // Wait blocks a pool thread, not the UI. A faulted or canceled task
                            // throws here, and that is discarded so the window still closes.
                            this._t.Wait();
                        }
                        catch (Exception)
                        {
                        }

                        dispatcher.Invoke(this.Close);
                    });
            }
            catch (Exception)
            {
                this.Close();
            }
        }

        private async void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            try
            {
                // The await resumes on the UI thread's synchronization context, so Close is called
                // on the UI thread.
                await Task.Run(this._action);
                this.Close();
            }
            catch (Exception)
            {
                // An exception from the action is dropped and the window closes just as it would
                // on success.
                this.Close();
            }
        }
    }
}
