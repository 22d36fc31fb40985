/*
 * Drives three list sources over a ServerBrowserService that StandInServerBrowser starts with
 * three servers. Each source gets a row factory returning null and is judged only by its Completed
 * or Cancelled event. The last test installs RecordingContext as the current
 * SynchronizationContext, so work that RefreshAsync posts runs at once and any exception it throws
 * is kept for the assertion. The previous context is put back in a finally block.
 */
namespace Launcher.Tests
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using Launcher.Steam.Servers;
    using Launcher.ViewModels.Servers;
    using Xunit;

    /// <summary>
    /// The server browser's list sources over the Steam stand-in's servers.json. The servers they
    /// hand on in batches become ServerRowViewModels, which hold a WPF image field and do not load
    /// under Mono, so these tests follow a refresh to its end and its cancellation.
    /// </summary>
    [Collection("Process-wide state")]
    public class ServerListSourceTests : IDisposable
    {
        private readonly StandInServerBrowser _browser = new StandInServerBrowser();

        public void Dispose()
        {
            _browser.Dispose();
        }

        private ServerBrowserService CreateService()
        {
            return _browser.Start(@"[
  { ""address"": ""10.0.0.1"", ""gamePort"": 2302, ""name"": ""Alpha"", ""players"": 3, ""maxPlayers"": 10 },
  { ""address"": ""10.0.0.2"", ""gamePort"": 2402, ""name"": ""Bravo"", ""players"": 0, ""maxPlayers"": 20 },
  { ""address"": ""10.0.0.3"", ""gamePort"": 2502, ""name"": ""Charlie"", ""players"": 5, ""maxPlayers"": 5 }
]");
        }

        [Fact]
        public async Task InternetRefreshCompletesWhenTheListHasEnded()
        {
            ServerBrowserService service = CreateService();
            // Rows are never built in these tests, so a factory returning null is enough.
            var source = new InternetServerListSource(info => null, service);
            var completed = new TaskCompletionSource<bool>();
            source.Completed += (s, e) => completed.TrySetResult(true);

            // RefreshAsync is not awaited; the test instead waits up to five seconds for
            // Completed.
            source.RefreshAsync(CancellationToken.None);

            Assert.Same(completed.Task, await Task.WhenAny(completed.Task, Task.Delay(5000)));
        }

        [Fact]
        public void CancelledRefreshReportsCancelled()
        {
            ServerBrowserService service = CreateService();
            var source = new FavoriteServerListSource(info => null, service);
            bool cancelled = false;
            source.Cancelled += (s, e) => cancelled = true;
            var cts = new CancellationTokenSource();

            source.RefreshAsync(cts.Token);
            // Cancel runs the token's registered callbacks on this thread before returning, which
            // is why cancelled can be checked without waiting.
            cts.Cancel();

            Assert.True(cancelled);
        }

        [Fact]
        public void RecentRefreshCancelledBeforeStartThrowsNothing()
        {
            var context = new RecordingContext();
            var previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(context);
            try
            {
                var source = new RecentServerListSource(info => null, CreateService());
                var cts = new CancellationTokenSource();
                // The token is cancelled before the refresh starts, so an exception escaping
                // RefreshAsync would reach RecordingContext.
                cts.Cancel();

                source.RefreshAsync(cts.Token);
            }
            finally
            {
                // Restoring in finally keeps a failure from leaving RecordingContext on the test
                // thread for later tests.
                SynchronizationContext.SetSynchronizationContext(previous);
            }

            Assert.Null(context.Error);
        }

        /// <summary>Runs posted work at once and keeps what an async void method throws.</summary>
        private class RecordingContext : SynchronizationContext
        {
            public Exception Error { get; private set; }

            public override void Post(SendOrPostCallback d, object state)
            {
                try
                {
                    d(state);
                }
                catch (Exception e)
                {
                    // The exception is kept instead of rethrown, so the test can assert on Error
                    // after RefreshAsync returns.
                    Error = e;
                }
            }
        }
    }
}
