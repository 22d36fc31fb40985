/*
 * Turns analytics event objects into wrapped events and hands them to a native statistics layer.
 * Init must run first: it creates the layer, starts a timer that pumps Simulate, and marks the
 * facade initialized only when Steam was. QueueEvent and ForceEvent share one path: stamp the
 * version fields, translate, log the content, then add the event unless in log-only mode. They
 * differ only in the add call. FinishSendingAsync drains pending events on a background thread
 * under a five-second cap. Dispose sets a flag that makes most later calls return early.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using log4net;
using SteamLayerWrap;
using Utils;

namespace Launcher.Statistics
{
	public class StatisticsFacade : IStatisticsFacade, IDisposable
	{
		private readonly StatisticsTranslator _translator = new StatisticsTranslator();

		private static readonly ILog Logger = LogManager.GetLogger("Stats");
		private static readonly ILog EventContentLogger = LogManager.GetLogger("StatsEvents");

		private StatisticsLayerWrap _statisticsLayer;
		/// <summary>
		/// Read once at construction. When false, QueueEvent and ForceEvent drop every event before
		/// translation, so nothing is logged either.
		/// </summary>
		private readonly bool _sendingEnabled = FeatureSwitch.IsAnalyticsEnabled;
		// Important: by default all analytics events will be logged.
		// To disable sending of events, do NOT use this property, but the flag in SteamLayerWrap (IsSendingEnabled)
		private readonly bool _logOnly = !FeatureSwitch.IsSendingAnalyticsEventsEnabled;
		private Timer _timer;
		private bool _disposed;

		public bool IsInitialized { get; private set; }

		public bool IsSendingEnabled
		{
			get
			{
				// While IsInitialized is false, the getter returns false and the setter is
				// ignored, so the layer is never touched.
				return IsInitialized &&  _statisticsLayer.AreEventsEnabled();
			}
			set
			{
				if (IsInitialized)
				{
					_statisticsLayer.EnableEvents(value);
				}
			}
		}

		public bool IsSendingEnabledFlagReset { get { return IsInitialized && _statisticsLayer.AreEventsEnabledReset(); } }

		public void Init(bool isSteamInitialized)
		{
			if (_disposed)
				return;

			Logger.InfoFormat("Initializing statistics facade.");

			bool deleteOnSubmit = false;
			_statisticsLayer = new StatisticsLayerWrap(false, deleteOnSubmit);

			// The timer starts before InitIdManagerAndConfig and whatever isSteamInitialized is,
			// so Simulate runs on the layer even when the facade stays uninitialized. The first
			// tick comes after five seconds, then one every five.
			_timer = new Timer(Callback, null, TimeSpan.FromSeconds(5), TimeSpan.FromSeconds(5));

			_statisticsLayer.InitIdManagerAndConfig(isSteamInitialized);

			// Only a successful Steam init lets queuing, forcing and finishing proceed; otherwise
			// the layer exists but events are ignored.
			IsInitialized = isSteamInitialized;
		}

		// Ensure events are not processed outside of launcher's process
		public void Stop()
		{
			if (_disposed)
				return;

			if (_timer != null)
			{
				// Infinite for both due time and period suspends the ticks without disposing the
				// timer.
				_timer.Change(Timeout.Infinite, Timeout.Infinite);
			}
		}

		static readonly TimeSpan ShutdownTimeout = TimeSpan.FromSeconds(5);

		/// <summary>
		///  Sends all pending analytics events.
		/// </summary>
		/// <returns>Whether all events were sent gracefully</returns>
		public async Task<bool> FinishSendingAsync()
		{
			// Returns false at once when there is nothing to drain: after disposal, in log-only
			// mode, or before a successful init.
			if (_disposed || _logOnly || !IsInitialized)
				return false;

			var tcs = new TaskCompletionSource<bool>();
			// The token fires five seconds from here, whether or not the drain has finished.
			var toc = new CancellationTokenSource(ShutdownTimeout);
			var finisherThread = new Thread(() =>
			{
				try
				{

					// The argument passed is 4, which is the shutdown timeout's seconds minus one.
					if (_statisticsLayer != null)
					{
						// ReSharper disable once PossibleLossOfFraction
						_statisticsLayer.ProcessAllEvents((int)(ShutdownTimeout.TotalSeconds - 1));
					}

					// TrySetResult, TrySetCanceled and the catch race each other; whichever
					// reaches the task first wins, and the others are ignored.
					tcs.TrySetResult(true);
				}
				catch
				{
					tcs.TrySetResult(false);
				}
			});

			toc.Token.Register(() =>
			{
				try
				{
					if (!tcs.Task.IsCompleted)
					{
						// Cancelling makes the awaiting caller throw TaskCanceledException instead
						// of receiving false. The thread is aborted only if it is still alive.
						tcs.TrySetCanceled();

						// We are not in a ThreadPool thread, Abort should be saveish (we should be just sleeping in some Steam thread somewhere deep)
						if (finisherThread != null && !finisherThread.IsThreadPoolThread && finisherThread.IsAlive)
							finisherThread.Abort();
					}
				}
				catch
				{
					// Thread aborted while it was being disposed
				}
			});

			// A background thread cannot keep the process alive if the drain hangs.
			finisherThread.IsBackground = true;
			finisherThread.Start();

			// ConfigureAwait(false) keeps the continuation off the caller's synchronization
			// context.
			return await tcs.Task.ConfigureAwait(false);
		}

		public void QueueEvent(AnalyticsEventBase eventObject)
		{
			if (_disposed || !IsInitialized)
				return;

			if (!_sendingEnabled)
				return;

			try
			{
				SetupCommonAttributes(eventObject);
				var translatedEvent = _translator.Translate(eventObject);
				if (translatedEvent != null && _statisticsLayer != null)
				{
					EventContentLogger.Debug(translatedEvent);
					// In log-only mode, events still reach the content logger at Debug level but
					// are never added to the layer.
					if (!_logOnly)
						_statisticsLayer.AddEvent(translatedEvent);
				}
			}
			catch (Exception e)
			{
				// Translation or layer errors are logged and swallowed, so callers never see them.
				Logger.Error(e);
			}
		}

		public void ForceEvent(AnalyticsEventBase eventObject)
		{
			if (_disposed || !IsInitialized)
				return;

			if (!_sendingEnabled)
				return;

			try
			{
				SetupCommonAttributes(eventObject);
				var translatedEvent = _translator.Translate(eventObject);
				if (translatedEvent != null && _statisticsLayer != null)
				{
					EventContentLogger.Debug(translatedEvent);
					if (!_logOnly)
						_statisticsLayer.AddEventForceSend(translatedEvent);
				}
			}
			catch (Exception e)
			{
				Logger.Error(e);
			}
		}

		private void Callback(object state)
		{
			Simulate();
		}

		private void Simulate()
		{
			if (_disposed)
				return;

			// Runs on a thread-pool thread from the timer callback.
			_statisticsLayer.Simulate();
		}

		private static void SetupCommonAttributes(AnalyticsEventBase eventObject)
		{
			var version = Application.Current.GetVersionAsVersion();
			eventObject.LauncherVersion = version.Major * 100 + version.Minor;
			eventObject.LauncherBuild = version.Build * 1000 + version.Revision;
		}

		#region IDisposable

		public void Dispose()
		{
			// The flag is set before resources are released, so calls and timer ticks that check
			// it afterwards return early.
			_disposed = true;

			if (_statisticsLayer != null) _statisticsLayer.Dispose();
			if (_timer != null) _timer.Dispose();
		}

		#endregion
	}
}
