using System;
using System.Linq;

namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// Decides a server's state from its game version and from how its required mods matched the
    /// local extensions (see ServerModMatchHelper.UpdateModMatch): a game version other than the
    /// local one makes the server unjoinable; otherwise the required mods are counted by match
    /// type (same hash ok, other hash warning, not found error, not compared unknown).
    /// </summary>
    public class DefaultServerStatusDecider : IServerStatusDecider
    {
        private readonly Version _gameVersion;

        public DefaultServerStatusDecider(Version gameVersion)
        {
            _gameVersion = gameVersion;
        }

        public ServerStatusDecision GetServerState(ServerRowViewModel server)
        {
            try
            {
                if (server.IsGameVersionMismatch)
                {
                    return new ServerStatusDecision(new ExeMismatchState());
                }

                var required = server.ModList.Where(t => !t.IsOptional).ToList();
                if (required.Count == 0)
                {
                    return new ServerStatusDecision(new NoModsState());
                }

                int ok = required.Count(t => t.MatchType == ExtensionMatchType.SameHash);
                int warning = required.Count(t => t.MatchType == ExtensionMatchType.ApproxHash);
                int error = required.Count(t => t.MatchType == ExtensionMatchType.NotFound);
                int unknown = required.Count(t => t.MatchType == ExtensionMatchType.None);

                IServerState state;
                if (error == 0)
                {
                    state = warning == 0 && unknown == 0 ? (IServerState) new SameDataState() : new SameDataMismatchState();
                }
                else
                {
                    state = warning == 0 && unknown == 0 ? (IServerState) new PartialDataMatchState() : new PartialDataMismatchState();
                }

                return new ServerStatusDecision(state, ok, warning, unknown, error);
            }
            catch (Exception e)
            {
                return new ServerStatusDecision(new UnknownServerState(e));
            }
        }
    }
}
