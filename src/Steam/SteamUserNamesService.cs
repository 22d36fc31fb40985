/*
 * Resolves Steam user ids to display names through the facade's AuthorService. It keeps an
 * in-memory name cache and one shared pending task per id, so concurrent callers for the same id
 * wait on the same request. GetUserNameAsync tries the cache, then a pending task, then a direct
 * lookup. Otherwise it sends a request, and the reply arrives through the AuthorNameRetrieved
 * handler, which completes the pending task. The handler raises UserNameRetrieved for every reply,
 * and each public method except GetFromCacheOrNull throws while IsReady is false.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using SteamLayerWrap;
using Utils;

namespace Launcher.Steam
{
    public class SteamUserNameRetrievedEventArgs : EventArgs
    {
        public ulong SteamUserId { get; private set; }

        public string SteamUserName { get; private set; }

        public SteamUserNameRetrievedEventArgs(ulong steamUserId, string steamUserName)
        {
            SteamUserId = steamUserId;
            SteamUserName = steamUserName;
        }
    }

    public class SteamUserNamesService
    {
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);

        private readonly ILauncherSteamFacade _steamFacade;

        /// <summary>
        /// Filled only by the reply handler, for ids that had a pending task; names found by the
        /// direct lookup in GetUserNameAsync are not added here.
        /// </summary>
        private readonly ConcurrentDictionary<ulong, string> _namesCache = new ConcurrentDictionary<ulong, string>();

        private readonly ConcurrentDictionary<ulong, TaskCompletionSource<string>> _tasks = new ConcurrentDictionary<ulong, TaskCompletionSource<string>>();

        public event EventHandler<SteamUserNameRetrievedEventArgs> UserNameRetrieved;

        public bool IsReady
        {
            get
            {
                return null != _steamFacade && _steamFacade.IsSteamInitialized && null != _steamFacade.AuthorService && _steamFacade.AuthorService.IsInitialized;
            }
        }

        public SteamUserNamesService(ILauncherSteamFacade steamFacade)
        {
            _steamFacade = steamFacade;
            // Subscribing here requires AuthorService to be non-null when the service is
            // constructed, even though IsReady checks it again later.
            _steamFacade.AuthorService.AuthorNameRetrieved += AuthorService_AuthorNameRetrieved;
        }

        private void AuthorService_AuthorNameRetrieved(object sender, AuthorNameServiceEventArgs e)
        {
            TaskCompletionSource<string> tcs;
            // The pending entry is removed and the name cached before TrySetResult, so code
            // resuming from the task already finds the name in the cache, and a later call starts
            // fresh.
            if (_tasks.TryRemove(e.UserId, out tcs))
            {
                _namesCache[e.UserId] = e.AuthorName;
                tcs.TrySetResult(e.AuthorName);
            }
            // Raised whether or not a task was pending, so replies to RequestUserName reach
            // subscribers but are not cached.
            UserNameRetrieved.Raise(this, new SteamUserNameRetrievedEventArgs(e.UserId, e.AuthorName));
        }

        public async Task<string> GetUserNameAsync(ulong steamUserId)
        {
            if (!IsReady)
            {
                throw new InvalidOperationException("Service is not ready.");
            }

            if (_namesCache.ContainsKey(steamUserId))
            {
                return await Task.FromResult(_namesCache[steamUserId]).ConfigureAwait(false);
            }

            if (_tasks.ContainsKey(steamUserId))
            {
                return await _tasks[steamUserId].Task.ConfigureAwait(false);
            }

            // GetOrAdd returns the existing source if another caller added one in between; the id
            // also becomes the source's AsyncState.
            var tcs = _tasks.GetOrAdd(steamUserId, t => new TaskCompletionSource<string>(t));

            // After 10 s the shared task is cancelled, so every waiter gets TaskCanceledException.
            // The entry is then removed from _tasks, so a later call sends a new request.
            var cts = new CancellationTokenSource(Timeout);
            
            using (cts.Token.Register(() =>
            {
                // Removing the exact key-value pair deletes the entry only if it still holds this
                // source, so a newer source for the same id is left alone.
                if (tcs.TrySetCanceled())
                {
                    ((ICollection<KeyValuePair<ulong, TaskCompletionSource<string>>>)_tasks).Remove(new KeyValuePair<ulong, TaskCompletionSource<string>>(steamUserId, tcs));
                }
            }))
            {
                var authorName = _steamFacade.AuthorService.GetAuthorName(steamUserId);

                // When the name is already known, the source completes at once but stays in
                // _tasks, so later calls for this id get the same name from it.
                if (authorName != null)
                {
                    tcs.TrySetResult(authorName);
                    return await tcs.Task.ConfigureAwait(false);
                }

                _steamFacade.AuthorService.RequestAuthorName(steamUserId);

                // The using block disposes the timeout registration only after this await ends, so
                // cancellation stays armed for the whole wait.
                return await tcs.Task.ConfigureAwait(false);
            }
        }


        public string GetUserNameIfKnownAsync(ulong steamUserId)
        {
            if (!IsReady)
            {
                throw new InvalidOperationException("Service is not ready.");
            }

            if (_namesCache.ContainsKey(steamUserId))
            {
                return _namesCache[steamUserId];
            }

            // May return null when the name is neither cached nor known to the author service; no
            // request is sent.
            return _steamFacade.AuthorService.GetAuthorName(steamUserId);
        }

        public void RequestUserName(ulong steamUserId)
        {
            if (!IsReady)
            {
                throw new InvalidOperationException("Service is not ready.");
            }

            if (_namesCache.ContainsKey(steamUserId))
            {
                return;
            }

            if (_tasks.ContainsKey(steamUserId))
            {
                return;
            }

            // No pending task is created, so the reply is only announced through UserNameRetrieved
            // and is not stored in the cache.
            _steamFacade.AuthorService.RequestAuthorName(steamUserId);
        }

        public string GetFromCacheOrNull(ulong steamUserId)
        {
            // Reads only the local cache and, unlike the other lookups, does not check IsReady.
            string name = null;
            _namesCache.TryGetValue(steamUserId, out name);
            return name;
        }
    }
}
