/*
 * Tests LauncherSteamFacade over SteamAPIWrap, with the client's state kept in a temporary folder.
 * It covers initialization and failed initialization, subscribing and unsubscribing Workshop
 * items, item details and user names, join requests, DLC ownership, the analytics setting and
 * background downloads. Replies travel as mediator messages, so each test registers with Next
 * before the action that triggers the reply and awaits it through Within. Tests that hold SyncRoot
 * use it to control when ticks can run. Dispose shuts the facade down only if it was initialized,
 * then removes the folder.
 */
namespace Launcher.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Launcher.Statistics;
    using Launcher.Steam;
    using Launcher.Steam.Messages;
    using SteamLayerWrap;
    using Utils.IO;
    using Utils.Messaging;
    using Utils.Threading;
    using Xunit;

    /// <summary>
    /// The facade over the Steam stand-in, joined the way the launcher joins it: replies reach the
    /// mediator after the runner's ticks.
    /// </summary>
    [Collection("Process-wide state")]
    public class LauncherSteamFacadeTests : IDisposable
    {
        /// <summary>
        /// This is the upper bound for every reply awaited through Within.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(5);

        private readonly SteamStandInFolder _folder = new SteamStandInFolder();
        private readonly Mediator _mediator = new Mediator();
        private readonly SteamAPIWrap _api;
        private readonly LauncherSteamFacade _facade;

        public LauncherSteamFacadeTests()
        {
            _api = new SteamAPIWrap();
            _facade = new LauncherSteamFacade(_api, _mediator, new ImmediateContext());
        }

        public void Dispose()
        {
            if (_facade.IsSteamInitialized)
            {
                _facade.Shutdown(_folder.Root);
            }
            _folder.Dispose();
        }

        /// <summary>The first message of type T sent to the mediator from now on.</summary>
        private Task<T> Next<T>(Func<T, bool> match = null)
        {
            // RunContinuationsAsynchronously keeps the test's continuation off the thread that
            // delivers the message.
            var tcs = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            // The handler stays registered for the rest of the test. TrySetResult keeps the first
            // matching message and ignores any that come later.
            _mediator.Register<T>(this, m =>
            {
                if (match == null || match(m))
                {
                    tcs.TrySetResult(m);
                }
            });
            return tcs.Task;
        }

        private static async Task<T> Within<T>(Task<T> task)
        {
            // WhenAny returns whichever task finished first. If that is the delay, the assertion
            // fails instead of the test hanging, and otherwise the second await yields the result
            // or rethrows the task's exception.
            Assert.Same(task, await Task.WhenAny(task, Task.Delay(Wait)));
            return await task;
        }

        private void Init()
        {
            _facade.InitSteam(new ManagerConfigWrap(), _folder.Root, null);
        }

        [Fact]
        public async Task InitSteamConnectsAndTellsTheMediator()
        {
            SteamInitializedEventArgs raised = null;
            _facade.SteamInitialized += (s, e) => raised = e;
            // The registration is made before Init, so a message sent during initialization is
            // still caught.
            Task<SteamInitializedMessage> message = Next<SteamInitializedMessage>();

            Init();

            Assert.True(_facade.IsSteamInitialized);
            Assert.True(_facade.GetSteamIsOnline());
            Assert.True(raised.IsInitialized);
            Assert.True((await Within(message)).Args.IsInitialized);
            Assert.True(_facade.UgcMonitor.IsInitialized);
        }

        [Fact]
        public void FailedInitLeavesQueriesOnTheirNotInitializedPath()
        {
            // A file where the state folder should be: the client cannot start.
            File.WriteAllText(Path.Combine(_folder.Root, "blocked"), "");
            // The environment variable is process-wide and points at a file, not a folder.
            Environment.SetEnvironmentVariable("STEAM_STANDIN_DIR", Path.Combine(_folder.Root, "blocked"));
            // A second facade is used, so the one built in the constructor, which Dispose handles,
            // stays uninitialized.
            var facade = new LauncherSteamFacade(new SteamAPIWrap(), _mediator, new ImmediateContext());
            SteamInitializedEventArgs raised = null;
            facade.SteamInitialized += (s, e) => raised = e;

            facade.InitSteam(new ManagerConfigWrap(), _folder.Root, null);
            try
            {
                Assert.False(facade.IsSteamInitialized);
                Assert.False(raised.IsInitialized);
                Assert.False(facade.GetSteamIsOnline());
                Assert.False(facade.IsOnline);
                Assert.False(facade.GetIsSteamRunning());
            }
            finally
            {
                // Dispose does not handle this facade, so it is shut down here even though
                // initialization failed.
                facade.Shutdown(_folder.Root);
            }
        }

        [Fact]
        public async Task SubscribingAPresentItemEndsInACompletedDownloadWithItsFolder()
        {
            string itemFolder = _folder.AddItem(42);
            Init();
            // Only the completion for id 42 is accepted, and download messages for other ids are
            // ignored.
            Task<UgcDownloadCompleteMessage> complete = Next<UgcDownloadCompleteMessage>(m => m.Args.PublishedId == 42);

            // SubscribeAsync reports true for an item present in the folder. The download
            // completion arrives separately, as the message awaited next.
            Assert.True(await Within(_facade.SubscribeAsync(42)));

            // The destination reported is the folder AddItem returned for the item.
            Assert.Equal(itemFolder, (await Within(complete)).Args.Destination);
            Assert.Contains(42ul, _facade.GetSubscribedItems());
            Assert.True(_facade.UgcMonitor.GetItemStateDirect(42).IsInstalled);
            Assert.Equal(itemFolder, _facade.UgcMonitor.GetInstallInfo(42).InstallPath);
        }

        [Fact]
        public async Task SubscribeAsyncWhileATickAnswersASubscriptionDoesNotDeadlock()
        {
            _folder.AddItem(42);
            _folder.AddItem(43);
            Init();
            var tickHoldsLock = new ManualResetEventSlim();
            var answer = new ManualResetEventSlim();
            // Stands for a runner tick: it holds the facade's lock while the client raises Subscribed.
            Task tick = Task.Run(() =>
            {
                lock (_facade.SyncRoot)
                {
                    _facade.Subscribe(42);
                    tickHoldsLock.Set();
                    answer.Wait();
                    // RunCallbacks raises the client's callbacks, here the reply for item 42,
                    // while SyncRoot is still held, as a tick would.
                    _api.RunCallbacks();
                }
            });
            tickHoldsLock.Wait();
            // SubscribeAsync runs on its own task while the other task holds the lock. The short
            // sleep gives it time to reach the lock before the answer is released.
            Task<bool> subscribing = Task.Run(() => _facade.SubscribeAsync(43));
            Thread.Sleep(200);

            answer.Set();

            // The tick must finish within the wait, which shows the callback did not block on the
            // pending SubscribeAsync, and SubscribeAsync must still succeed afterwards.
            Assert.Same(tick, await Task.WhenAny(tick, Task.Delay(Wait)));
            Assert.True(await Within(subscribing));
        }

        [Fact]
        public async Task AFailedDownloadCarriesTheWholeItemId()
        {
            // This value is larger than uint.MaxValue (4294967295), so it comes back unchanged
            // only if no step narrows the id to 32 bits.
            const ulong publishedId = 5000000001;
            Init();
            Task<UgcDownloadFailedMessage> failed = Next<UgcDownloadFailedMessage>();

            // The item is not in the stand-in's state, so its download fails.
            _facade.Subscribe(publishedId);

            Assert.Equal(publishedId, (await Within(failed)).Args.PublishedId);
        }

        [Fact]
        public async Task UnsubscribingRemovesTheItem()
        {
            _folder.AddItem(42);
            Init();
            Assert.True(await Within(_facade.SubscribeAsync(42)));
            // The registration comes after the subscription has finished, so only the unsubscribe
            // message is caught.
            Task<WorkshopItemUnsubscribedMessage> unsubscribed = Next<WorkshopItemUnsubscribedMessage>();

            _facade.UnsubscribeById(42);

            Assert.Equal(42ul, (await Within(unsubscribed)).Args.PublishedId);
            Assert.DoesNotContain(42ul, _facade.GetSubscribedItems());
            Assert.False(_facade.UgcMonitor.GetItemStateDirect(42).IsInstalled);
        }

        [Fact]
        public async Task ItemDetailsAndAuthorNameComeFromTheClient()
        {
            _folder.AddItem(42);
            // The item's details are written as JSON next to the item before Init. Its authorId of
            // 7 is then used to look up the author's name.
            File.WriteAllText(Path.Combine(_folder.Root, "items", "42.json"),
                "{ \"title\": \"Item 42\", \"author\": \"Someone\", \"authorId\": 7 }");
            Init();

            UgcDetailReply reply = await Within(_facade.RequestUgcDetailAsync(new ulong[] { 42 }, UgcDetailRequestFlags.All));
            string author = await Within(_facade.UserNamesService.GetUserNameAsync(7));

            SteamFileInfo info = reply.List.Single();
            Assert.Equal("Item 42", info.Title);
            Assert.Equal(7ul, info.AuthorId);
            Assert.Equal("Someone", author);
        }

        [Fact]
        public async Task JoinRequestReachesTheLauncherAsAMessage()
        {
            Init();
            Task<GameJoinRequestedMessage> join = Next<GameJoinRequestedMessage>();

            // RequestJoinForTest raises the client's join callback directly with a connect string
            // and a password.
            _api.GameJoinCallback.RequestJoinForTest("+connect 10.0.0.1:2302", "secret");

            Assert.Equal("+connect 10.0.0.1:2302", (await Within(join)).Args.Server);
        }

        [Fact]
        public void DlcIsNotOwnedUnlessTheClientSaysSo()
        {
            Init();

            Assert.False(_facade.IsDlcInstalled((uint) SteamDlcAppIds.Apex));
            Assert.False(_facade.IsAppSubscribed((uint) SteamDlcAppIds.Apex));

            // The ownership is changed after Init and after the first query, and the next
            // IsDlcInstalled sees it, so the answer is not fixed at either point.
            _api.SetOwnedForTest((uint) SteamDlcAppIds.Apex, true);

            Assert.True(_facade.IsDlcInstalled((uint) SteamDlcAppIds.Apex));
        }

        [Fact]
        public void AnalyticsTurnedOffStaysOffForTheNextStatisticsFacade()
        {
            Init();
            // The setting is made on one StatisticsFacade, which is then disposed. A second,
            // freshly built facade must read the setting back, so the setting outlives the
            // instance.
            using (var statistics = new StatisticsFacade())
            {
                statistics.Init(_facade.IsSteamInitialized);
                statistics.IsSendingEnabled = false;
            }

            using (var statistics = new StatisticsFacade())
            {
                statistics.Init(_facade.IsSteamInitialized);
                Assert.True(statistics.IsInitialized);
                Assert.False(statistics.IsSendingEnabled);
            }
        }

        [Fact]
        public async Task BackgroundDownloadCopiesTheItemFileAndSkipsADuplicate()
        {
            _folder.AddItem(42);
            Init();
            // The download manager works over real file, directory and path services and copies
            // into a folder created under the test root.
            var manager = new SteamDownloadManager(_facade, new ImmediateContext(),
                new FileSystemUtils2(new FileService(), new DirectoryService(), new PathService()), _mediator);
            var completed = new TaskCompletionSource<SteamDownloadCompleteEventArgs>(TaskCreationOptions.RunContinuationsAsynchronously);
            manager.BackgroundDownloadCompleted += (s, e) => completed.TrySetResult(e);
            string destination = Path.Combine(_folder.Root, "download");
            Directory.CreateDirectory(destination);

            // Under the facade's lock no tick runs, so the second request meets the first one queued.
            lock (_facade.SyncRoot)
            {
                manager.EnqueueItemForBackgroundDownload(new SteamFileIdentity(42, 42), destination);
                manager.EnqueueItemForBackgroundDownload(new SteamFileIdentity(42, 42), destination);
                // The request repeats the same identity and destination, so it is dropped and one
                // item stays queued.
                Assert.Single(manager.BackgroundDownloadQueue);
            }
            SteamDownloadCompleteEventArgs e = await Within(completed.Task);
            Assert.Equal(DownloadItemStatus.Downloaded, e.DownloadQueueItem.Status);
            Assert.True(File.Exists(e.DownloadQueueItem.DownloadedFileSystemObject));
            // The queue is empty after the completion, which shows the duplicate was not held back
            // for a later run.
            Assert.Empty(manager.BackgroundDownloadQueue);
        }
    }
}
