// Stand-in for the maker's SteamLayerWrap assembly, which wraps the Steam client (a host program
// that is not rebuilt here). Statistics: events are accepted and kept in memory; processing them
// (Simulate, ProcessAllEvents, AddEventForceSend) appends them, while events are enabled, to
// statistics.log in the stand-in's state folder. Nothing is sent anywhere. The events-enabled flag
// is kept in statistics-enabled.txt (enabled when absent) and the flag telling that it was reset in
// statistics-reset.txt (not reset when absent; EnableEvents clears it), both in the state folder.
namespace SteamLayerWrap
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;

    public class StatisticsLayerWrap : IDisposable
    {
        private readonly StandInState _state = StandInState.FromEnvironment();
        private readonly object _lock = new object();
        private readonly List<StatItemEventWrap> _events = new List<StatItemEventWrap>();
        private readonly Queue<StatItemEventWrap> _pending = new Queue<StatItemEventWrap>();
        private bool _disposed;

        /// <param name="firstFlag">Meaning unknown from the launcher (it passes false); ignored.</param>
        /// <param name="deleteOnSubmit">Ignored: the stand-in keeps no submit files.</param>
        public StatisticsLayerWrap(bool firstFlag, bool deleteOnSubmit)
        {
        }

        /// <summary>Every event accepted, in order.</summary>
        public IList<StatItemEventWrap> Events
        {
            get
            {
                lock (_lock)
                {
                    return _events.ToList();
                }
            }
        }

        /// <summary>Events accepted and not yet processed.</summary>
        public int PendingCount
        {
            get
            {
                lock (_lock)
                {
                    return _pending.Count;
                }
            }
        }

        public bool IsSteamInitialized { get; private set; }

        public void InitIdManagerAndConfig(bool isSteamInitialized)
        {
            IsSteamInitialized = isSteamInitialized;
        }

        /// <summary>statistics-enabled.txt, or true.</summary>
        public bool AreEventsEnabled()
        {
            return _state.ReadFlag("statistics-enabled.txt", true);
        }

        /// <summary>statistics-reset.txt, or false.</summary>
        public bool AreEventsEnabledReset()
        {
            return _state.ReadFlag("statistics-reset.txt", false);
        }

        /// <summary>Keeps the flag in statistics-enabled.txt and clears statistics-reset.txt.</summary>
        public void EnableEvents(bool enable)
        {
            _state.WriteFlag("statistics-enabled.txt", enable);
            _state.WriteFlag("statistics-reset.txt", false);
        }

        public void AddEvent(StatItemEventWrap item)
        {
            if (item == null)
            {
                return;
            }
            lock (_lock)
            {
                if (_disposed)
                {
                    return;
                }
                _events.Add(item);
                _pending.Enqueue(item);
            }
        }

        /// <summary>Accepts the event and processes every pending event at once.</summary>
        public void AddEventForceSend(StatItemEventWrap item)
        {
            AddEvent(item);
            Process();
        }

        /// <summary>One processing round (the launcher calls it every 5 s).</summary>
        public void Simulate()
        {
            Process();
        }

        public void ProcessAllEvents(int timeoutSeconds)
        {
            Process();
        }

        public void Dispose()
        {
            lock (_lock)
            {
                _disposed = true;
            }
        }

        private void Process()
        {
            List<StatItemEventWrap> batch;
            lock (_lock)
            {
                batch = _pending.ToList();
                _pending.Clear();
            }
            if (!AreEventsEnabled() || batch.Count == 0)
            {
                return;
            }
            try
            {
                Directory.CreateDirectory(_state.RootDirectory);
                string stamp = DateTime.UtcNow.ToString("u", CultureInfo.InvariantCulture);
                File.AppendAllLines(Path.Combine(_state.RootDirectory, "statistics.log"),
                    batch.Select(t => stamp + "\t" + t));
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }

    /// <summary>One statistics event: a name and typed parameters, in the order added.</summary>
    public class StatItemEventWrap
    {
        private readonly List<KeyValuePair<string, object>> _parameters = new List<KeyValuePair<string, object>>();

        public string Name { get; set; }

        public IList<KeyValuePair<string, object>> Parameters
        {
            get { return _parameters.AsReadOnly(); }
        }

        public void AddString(string name, string value)
        {
            _parameters.Add(new KeyValuePair<string, object>(name, value));
        }

        public void AddInt32(string name, int value)
        {
            _parameters.Add(new KeyValuePair<string, object>(name, value));
        }

        public void AddSingle(string name, float value)
        {
            _parameters.Add(new KeyValuePair<string, object>(name, value));
        }

        public void AddBoolean(string name, bool value)
        {
            _parameters.Add(new KeyValuePair<string, object>(name, value));
        }

        /// <summary>name followed by name=value pairs, separated by tabs.</summary>
        public override string ToString()
        {
            return Name + string.Concat(_parameters.Select(t =>
                "\t" + t.Key + "=" + Convert.ToString(t.Value, CultureInfo.InvariantCulture)));
        }
    }
}
