using System.Collections.Generic;
using System.Threading.Tasks;

namespace Launcher.Units
{
    /// <summary>
    /// Reads the units (player groups) of a Steam user from the units API.
    /// </summary>
    public interface IUnitsService
    {
        bool IsInitialized { get; }

        /// <summary>
        /// Loads the group settings; must succeed before GetPlayersGroups can answer.
        /// </summary>
        Task Initialize();

        Task<IEnumerable<Unit>> GetPlayersGroups(ulong steamId);

        string GetClientId();
    }
}
