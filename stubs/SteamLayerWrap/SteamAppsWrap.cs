// Stand-in for the maker's SteamLayerWrap assembly, which wraps the Steam client (a host program
// that is not rebuilt here). App facts of the stand-in: language, branch and build id from
// language.txt, branch.txt and build-id.txt in the state folder ("english", "public" and 0 when
// absent), and every app or DLC "not owned" unless a test's own call to SetOwnedForTest says
// otherwise.
namespace SteamLayerWrap
{
    using System.Collections.Generic;
    using System.Globalization;

    public class SteamAppsWrap
    {
        private readonly object _lock = new object();
        private readonly HashSet<uint> _ownedForTest = new HashSet<uint>();
        private readonly StandInState _state;

        internal SteamAppsWrap(StandInState state)
        {
            _state = state;
        }

        /// <summary>language.txt, or "english".</summary>
        public string GetCurrentGameLanguage()
        {
            return _state.ReadValue("language.txt", "english");
        }

        /// <summary>branch.txt, or "public".</summary>
        public string GetCurrentBetaName()
        {
            return _state.ReadValue("branch.txt", "public");
        }

        /// <summary>build-id.txt, or 0.</summary>
        public int GetAppBuildId()
        {
            int buildId;
            return int.TryParse(_state.ReadValue("build-id.txt", null), NumberStyles.Integer, CultureInfo.InvariantCulture, out buildId)
                ? buildId
                : 0;
        }

        public bool BIsDlcInstalled(uint appId)
        {
            lock (_lock)
            {
                return _ownedForTest.Contains(appId);
            }
        }

        public bool BIsAppSubscribed(uint appId)
        {
            lock (_lock)
            {
                return _ownedForTest.Contains(appId);
            }
        }

        /// <summary>The stand-in has no game files to verify; it answers false.</summary>
        public bool MarkContentCorrupt(bool missingFilesOnly)
        {
            return false;
        }

        /// <summary>
        /// Test only: marks an app or DLC as owned and installed (or not). Nothing in the launcher
        /// calls this.
        /// </summary>
        public void SetOwnedForTest(uint appId, bool owned)
        {
            lock (_lock)
            {
                if (owned)
                {
                    _ownedForTest.Add(appId);
                }
                else
                {
                    _ownedForTest.Remove(appId);
                }
            }
        }
    }
}
