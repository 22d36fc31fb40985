// Stand-in for the maker's SharedResources library (not available).
// Holds ApplicationBase (WPF Application with single-instance check, start-up logging and
// an IsActive flag) and InstanceAlreadyRunningEventArgs.

using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Windows;
using log4net;

namespace SharedResources
{
    /// <summary>Raised in a second process when another instance already runs.</summary>
    public class InstanceAlreadyRunningEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Base of the launcher's App. The single-instance check uses a named mutex: the first
    /// process creates it, later processes see it exists.
    /// </summary>
    public class ApplicationBase : Application
    {
        private readonly string _applicationName;
        private readonly string _singleInstanceName;
        private readonly object _instanceLock = new object();
        private Mutex _instanceMutex;

        /// <param name="applicationName">Display name, used in the start-up log.</param>
        /// <param name="singleInstanceName">Name of the mutex that marks a running instance.</param>
        protected ApplicationBase(string applicationName, string singleInstanceName)
        {
            if (string.IsNullOrEmpty(singleInstanceName)) throw new ArgumentNullException(nameof(singleInstanceName));

            _applicationName = applicationName;
            _singleInstanceName = singleInstanceName;
            Logger = LogManager.GetLogger(GetType());
        }

        /// <summary>Raised by EnsureOneInstance in the second process, before it exits.</summary>
        public event EventHandler<InstanceAlreadyRunningEventArgs> AnotherInstanceAlreadyRunning;

        protected ILog Logger { get; }

        /// <summary>true while one of the application's windows is the active window.</summary>
        public bool IsActive { get; private set; }

        /// <summary>
        /// Takes the single-instance mark. When another instance holds it, raises
        /// AnotherInstanceAlreadyRunning and ends this process (exit code 0).
        /// </summary>
        protected void EnsureOneInstance()
        {
            lock (_instanceLock)
            {
                if (_instanceMutex != null)
                {
                    return;
                }

                bool createdNew;
                var mutex = new Mutex(false, _singleInstanceName, out createdNew);
                if (createdNew)
                {
                    _instanceMutex = mutex;
                    return;
                }

                mutex.Dispose();
            }

            Logger.InfoFormat("Another instance of {0} is already running. Exiting.", _applicationName);
            AnotherInstanceAlreadyRunning?.Invoke(this, new InstanceAlreadyRunningEventArgs());
            Environment.Exit(0);
        }

        /// <summary>
        /// Drops the single-instance mark so a new process (e.g. a restart) can start while this
        /// one is still closing.
        /// </summary>
        public void DisableSingleInstance()
        {
            lock (_instanceLock)
            {
                if (_instanceMutex == null)
                {
                    return;
                }

                _instanceMutex.Dispose();
                _instanceMutex = null;
            }
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            LogStartupInfo();
            base.OnStartup(e);
        }

        /// <summary>Called while logging start-up information; derived apps add their own lines.</summary>
        protected virtual void LogAdditionalStartupInfo(ILog logger)
        {
        }

        protected override void OnActivated(EventArgs e)
        {
            IsActive = true;
            base.OnActivated(e);
        }

        protected override void OnDeactivated(EventArgs e)
        {
            IsActive = false;
            base.OnDeactivated(e);
        }

        private void LogStartupInfo()
        {
            try
            {
                var assembly = Assembly.GetEntryAssembly() ?? GetType().Assembly;
                Logger.InfoFormat("Application: {0}", _applicationName);
                Logger.InfoFormat("Executable: {0} ({1})", assembly.Location, assembly.GetName().Version);
                Logger.InfoFormat("Command line: {0}", Environment.CommandLine);
                Logger.InfoFormat("Working directory: {0}", Environment.CurrentDirectory);
                Logger.InfoFormat("OS: {0} ({1}-bit OS, {2}-bit process)", Environment.OSVersion,
                    Environment.Is64BitOperatingSystem ? 64 : 32, Environment.Is64BitProcess ? 64 : 32);
                Logger.InfoFormat("CLR: {0}", Environment.Version);
                Logger.InfoFormat("Process id: {0}", Process.GetCurrentProcess().Id);
            }
            catch (Exception ex)
            {
                Logger.Warn("Unable to log start-up information.", ex);
            }

            LogAdditionalStartupInfo(Logger);
        }
    }
}
