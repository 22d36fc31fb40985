// Stand-in for the maker's SteamLayerWrap assembly, which wraps the Steam client (a host program
// that is not rebuilt here). The wrapper's configuration (its addon tags come from addon-tags.txt in
// the stand-in's state folder), its init result, its tag list and its logging switch.
namespace SteamLayerWrap
{
    using System.Collections;
    using System.Collections.Generic;

    public class ManagerConfigWrap
    {
        private readonly StandInState _state = StandInState.FromEnvironment();

        /// <summary>The path last given to Load; the stand-in does not read that file.</summary>
        public string LoadedPath { get; private set; }

        public void Load(string path)
        {
            LoadedPath = path;
        }

        /// <summary>The lines of addon-tags.txt in the state folder; empty when it is absent.</summary>
        public SteamTagListWrap GetAddonTagList()
        {
            return new SteamTagListWrap(_state.ReadAddonTags());
        }
    }

    public enum InitResult
    {
        Success,

        /// <summary>The state folder could not be created.</summary>
        StateFolderUnavailable
    }

    public class SteamTagListWrap : IEnumerable<string>
    {
        private readonly List<string> _tags;

        public SteamTagListWrap()
        {
            _tags = new List<string>();
        }

        public SteamTagListWrap(IEnumerable<string> tags)
        {
            _tags = new List<string>(tags);
        }

        public int Count
        {
            get { return _tags.Count; }
        }

        public string this[int index]
        {
            get { return _tags[index]; }
        }

        public void Add(string tag)
        {
            _tags.Add(tag);
        }

        public IEnumerator<string> GetEnumerator()
        {
            return _tags.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>The stand-in writes no log of its own; Init does nothing.</summary>
    public static class LoggingService
    {
        public static void Init()
        {
        }
    }
}
