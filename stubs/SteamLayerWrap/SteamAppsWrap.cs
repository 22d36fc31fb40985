// Stand-in for the maker's SteamLayerWrap assembly, which wraps the Steam client (a host program
// that is not rebuilt here). App facts of the stand-in: fixed language, branch and build id, and
// every app or DLC "not owned" unless a test's own call to SetOwnedForTest says otherwise.
namespace SteamLayerWrap
{
    using System.Collections.Generic;

    public class SteamAppsWrap
    {
        private readonly object _lock = new object();
        private readonly HashSet<uint> _ownedForTest = new HashSet<uint>();

        internal SteamAppsWrap()
        {
        }

        /// <summary>"english".</summary>
        public string GetCurrentGameLanguage()
        {
            return "english";
        }

        /// <summary>"public".</summary>
        public string GetCurrentBetaName()
        {
            return "public";
        }

        /// <summary>0.</summary>
        public int GetAppBuildId()
        {
            return 0;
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
