/*
 * Units service that does nothing: Initialize completes at once, IsInitialized stays false, and
 * every player's group list comes back empty.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Launcher.Units
{
    public class DummyUnitsService : IUnitsService
    {
        public bool IsInitialized {
            get { return false; }
        }

        public Task Initialize()
        {
            return Task.FromResult(0);
        }

        public Task<IEnumerable<Unit>> GetPlayersGroups(ulong steamId)
        {
            return Task.FromResult(Enumerable.Empty<Unit>());
        }

        public string GetClientId() => "";
    }
}
