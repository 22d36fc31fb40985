/*
 * Looks up one game server through Steam by its IP endpoint, gathering both its server-list
 * details and its rules, and merges them into a ServerInfo. The constructor builds a "gameaddr"
 * filter for the endpoint and subscribes to the callbacks of the matchmaking and rules wrappers.
 * GetInfoAsync sends both requests, then waits on two TaskCompletionSource objects that those
 * callbacks complete or fault. A failed reply triggers a re-request, up to a fixed retry count,
 * before its task faults. Dispose cancels outstanding requests and releases both wrappers.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using log4net;
using Launcher.Steam.Servers;
using SteamLayerWrap;

namespace Launcher.Steam
{
    public class MatchmakingService : IDisposable
    {
        private const int RulesRetryLimit = 3;

        private const int GameDataRetryLimit = 3;

        /// <summary>
        /// Upper bound, 5000 ms, that GetInfoAsync waits for both replies before reporting a
        /// timeout.
        /// </summary>
        private const int MillisecondsDelay = 5000;
        private readonly ILauncherSteamFacade _steamFacade;
        private readonly IPEndPoint _endPoint;
        /// <summary>
        /// Both completion sources are created once per instance and never replaced, so the outcome
        /// they first reach is what any later GetInfoAsync call sees.
        /// </summary>
        private TaskCompletionSource<GameServerItemWrap> _mmsTcs = new TaskCompletionSource<GameServerItemWrap>();
        private TaskCompletionSource<ServerDataWrap> _srsTcs = new TaskCompletionSource<ServerDataWrap>();
        private MatchmakingServiceWrap _mms;
        private ServerRulesServiceWrap _srs;
        private int rulesRetryCounter;
        private int gameDataRetryCounter;
        private ServerFilterWrap _filter;
        private int _endPointNumAddress;

        public MatchmakingService(ILauncherSteamFacade steamFacade, IPEndPoint endPoint)
        {
            _steamFacade = steamFacade;
            _endPoint = endPoint;
            _endPointNumAddress = BitConverter.ToInt32(_endPoint.Address.GetAddressBytes().AsEnumerable().Reverse().ToArray(), 0);

            _filter = new ServerFilterWrap();
            _filter.AddFilter("gameaddr", String.Format("{0}:{1}", _endPoint.Address, _endPoint.Port));

            _mms = steamFacade.CreateMatchmakingServiceWrap();
            _mms.ServerResponded += MmsOnServerResponded;
            _mms.ServerFailedToRespond += MmsOnServerFailedToRespond;
            _mms.RefreshComplete += MmsOnRefreshComplete;

            _srs = steamFacade.CreateRulesManagerWrap();
            _srs.RefreshComplete += SrsOnRefreshComplete;
            _srs.ServerRulesFailedToRespond += SrsOnServerRulesFailedToRespond;
        }

        /// <summary>
        /// Each failed rules reply re-sends the request to port plus one until three retries are
        /// used; the fourth failure faults the rules task.
        /// </summary>
        private void SrsOnServerRulesFailedToRespond(object sender, ServerRulesFailedToRespondEventArgs e)
        {
            if (rulesRetryCounter < RulesRetryLimit)
            {
                rulesRetryCounter++;
                var endPointNumAddress = BitConverter.ToInt32(_endPoint.Address.GetAddressBytes().AsEnumerable().Reverse().ToArray(), 0);
                _srs.RequestServerRules(endPointNumAddress, _endPoint.Port + 1);
                return;
            }

            _srsTcs.TrySetException(new InvalidOperationException());
        }

        private void SrsOnRefreshComplete(object sender, ServerRulesRefreshCompletedEventArgs e)
        {
            _srsTcs.TrySetResult(e.ServerData);
        }


        private void MmsOnRefreshComplete(object sender, RefreshCompletedEventArgs e)
        {

        }

        private void MmsOnServerFailedToRespond(object sender, ServerFailedToRespondEventArgs e)
        {
            // A failed details reply triggers another list request until GameDataRetryLimit is
            // reached; the next failure after that faults the task.
            if (gameDataRetryCounter < GameDataRetryLimit)
            {
                gameDataRetryCounter++;
                _mms.RequestInternetServerListWithDetails(_filter);
                return;
            }

            _mmsTcs.TrySetException(new InvalidOperationException());
        }

        private void MmsOnServerResponded(object sender, ServerRespondedEventArgs e)
        {
            // The first response completes the task; later responses are ignored by
            // TrySetResult.
            _mmsTcs.TrySetResult(e.ServerInfo);
        }

        public async Task<ServerInfo> GetInfoAsync()
        {
            lock (_steamFacade.SyncRoot)
            {
                _mms.RequestInternetServerListWithDetails(_filter);
                // The rules query targets the port after the game port; for example, 27015 becomes
                // 27016.
                _srs.RequestServerRules(_endPointNumAddress, _endPoint.Port + 1);
            }
            
            var to = Task.Delay(MillisecondsDelay);
            var tasks = new Task[2];
            tasks[0] = _mmsTcs.Task;
            tasks[1] = _srsTcs.Task;
            var tasksAll = Task.WhenAll(tasks);
            // Completes when both tasks have settled or the delay ends; a faulted task ends
            // WhenAll early without throwing here.
            await Task.WhenAny(tasksAll, to);

            if (tasksAll.Status == TaskStatus.RanToCompletion)
            {
                var si = ServerInfo.FromWrap(0, _mmsTcs.Task.Result);
                ServerBrowserService.ApplyServerDataToServerInfo(_srsTcs.Task.Result, si);
                return si;
            }

            // If the delay finished while replies were still pending, a timeout is reported. The
            // requests are not cancelled here, only by Dispose.
            if (to.IsCompleted)
            {
                throw new TimeoutException();
            }

            // Reached when a task faulted after its retries and the delay had not yet ended, so
            // the caller gets null rather than an exception.
            return null;
        }

        public void Dispose()
        {
            if (null != _mms)
            {
                _mms.CancelRequest();
                _mms.Dispose();
            }
            // Nulling the fields makes a second Dispose call skip both blocks.
            _mms = null;

            if (null != _srs)
            {
                _srs.CancelRequest();
                _srs.Dispose();
            }
            _srs = null;
        }
    }
}
