/*
 * A factory returns the status decider for a given game version, and it is always the default
 * implementation. A value type carries one decision: the resulting server state plus four counts
 * labelled ok, warning, unknown and error.
 */
using System;

namespace Launcher.ViewModels.Servers
{
    public static class ServerStatusDeciderFactory
    {
        public static IServerStatusDecider Create(Version gameVersion)
        {
            return new DefaultServerStatusDecider(gameVersion);
        }
    }

    public struct ServerStatusDecision
    {
        public IServerState ServerState { get; set; }
        public int OkCount { get; set; }
        public int WarningCount { get; set; }
        public int UnknownCount { get; set; }
        public int ErrorCount { get; set; }

        /// <summary>
        /// The four counts stay zero. `: this()` clears every field first, so the struct is fully
        /// assigned before ServerState is set.
        /// </summary>
        public ServerStatusDecision(IServerState serverState)
            : this()
        {
            ServerState = serverState;
        }

        public ServerStatusDecision(IServerState serverState, int okCount, int warningCount, int unknownCount, int errorCount)
            : this()
        {
            ServerState = serverState;
            OkCount = okCount;
            WarningCount = warningCount;
            UnknownCount = unknownCount;
            ErrorCount = errorCount;
        }
    }
}
