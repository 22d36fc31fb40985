// Stand-in for the maker's SteamLayerWrap assembly, which wraps the Steam client (a host program
// that is not rebuilt here). SteamAPIRunner ticks on a background thread: BeforeTick, then
// ISteamAPIWrap.RunCallbacks under the wrapper's lock (which raises the stand-in's queued
// answers), then AfterTick.
namespace SteamLayerWrap
{
    using System;
    using System.Diagnostics;
    using System.Linq;
    using System.Reflection;
    using System.Threading;

    public class SteamAPIRunner
    {
        /// <summary>Pause between ticks at normal speed, in milliseconds.</summary>
        public const int NormalInterval = 50;

        /// <summary>Pause between ticks at slow speed, in milliseconds.</summary>
        public const int SlowInterval = 500;

        private readonly Action<Action<ISteamAPIWrap>> _doLocked;
        private readonly object _lock = new object();
        private Thread _thread;
        private volatile bool _stopping;
        private volatile int _interval = NormalInterval;

        /// <summary>Ticks against the api, locking a private object around each tick.</summary>
        public SteamAPIRunner(ISteamAPIWrap api)
        {
            if (api == null)
            {
                throw new ArgumentNullException("api");
            }
            var syncRoot = new object();
            _doLocked = action =>
            {
                lock (syncRoot)
                {
                    action(api);
                }
            };
        }

        /// <summary>
        /// Ticks through a lock wrapper around the api (the launcher passes its
        /// LockedWrapper&lt;ISteamAPIWrap&gt;): its public Do(Action&lt;ISteamAPIWrap&gt;) method runs
        /// each tick under the wrapper's lock. This stand-in does not reference the library that
        /// defines the wrapper, so the method is found by reflection.
        /// </summary>
        public SteamAPIRunner(object lockedApi)
        {
            if (lockedApi == null)
            {
                throw new ArgumentNullException("lockedApi");
            }
            var api = lockedApi as ISteamAPIWrap;
            if (api != null)
            {
                var syncRoot = new object();
                _doLocked = action =>
                {
                    lock (syncRoot)
                    {
                        action(api);
                    }
                };
                return;
            }
            MethodInfo doMethod = lockedApi.GetType()
                .GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(m => m.Name == "Do" && !m.IsGenericMethodDefinition
                    && m.GetParameters().Length == 1
                    && m.GetParameters()[0].ParameterType == typeof(Action<ISteamAPIWrap>));
            if (doMethod == null)
            {
                throw new ArgumentException(
                    "Expected an ISteamAPIWrap or an object with a Do(Action<ISteamAPIWrap>) method.", "lockedApi");
            }
            _doLocked = action => doMethod.Invoke(lockedApi, new object[] { action });
        }

        public event EventHandler BeforeTick;

        public event EventHandler AfterTick;

        /// <summary>Starts the ticking thread; a second call while it runs does nothing.</summary>
        public void Run()
        {
            lock (_lock)
            {
                if (_thread != null)
                {
                    return;
                }
                _stopping = false;
                _thread = new Thread(Loop) { IsBackground = true, Name = "SteamLayerWrap stand-in runner" };
                _thread.Start();
            }
        }

        /// <summary>Stops ticking and waits (up to 5 s) for the current tick to end.</summary>
        public void Stop()
        {
            Thread thread;
            lock (_lock)
            {
                thread = _thread;
                _thread = null;
                _stopping = true;
            }
            if (thread != null && thread != Thread.CurrentThread)
            {
                thread.Join(TimeSpan.FromSeconds(5));
            }
        }

        public void SetNormalSpeed()
        {
            _interval = NormalInterval;
        }

        public void SetSlowSpeed()
        {
            _interval = SlowInterval;
        }

        /// <summary>One tick, on the calling thread.</summary>
        public void Tick()
        {
            Raise(BeforeTick);
            try
            {
                _doLocked(api => api.RunCallbacks());
            }
            catch (Exception ex)
            {
                Trace.TraceError("SteamLayerWrap stand-in tick failed: {0}", ex);
            }
            Raise(AfterTick);
        }

        private void Loop()
        {
            while (!_stopping)
            {
                Tick();
                Thread.Sleep(_interval);
            }
        }

        private void Raise(EventHandler handler)
        {
            if (handler == null)
            {
                return;
            }
            try
            {
                handler(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                Trace.TraceError("SteamLayerWrap stand-in tick handler failed: {0}", ex);
            }
        }
    }
}
