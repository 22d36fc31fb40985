// Stand-in for the maker's Utils library (not available): HashSetDictionary, a dictionary that
// maps each key to a set of values.
namespace Utils.Collections
{
    using System.Collections.Generic;
    using System.Linq;

    public class HashSetDictionary<TKey, TValue>
    {
        private readonly Dictionary<TKey, HashSet<TValue>> _inner = new Dictionary<TKey, HashSet<TValue>>();

        /// <summary>The set of the key; throws KeyNotFoundException for an unknown key.</summary>
        public HashSet<TValue> this[TKey key]
        {
            get { return _inner[key]; }
        }

        public IEnumerable<TKey> Keys
        {
            get { return _inner.Keys; }
        }

        /// <summary>Adds the value to the key's set; false if it was already there.</summary>
        public bool Add(TKey key, TValue value)
        {
            HashSet<TValue> set;
            if (!_inner.TryGetValue(key, out set))
                _inner[key] = set = new HashSet<TValue>();
            return set.Add(value);
        }

        /// <summary>Removes the key with its whole set.</summary>
        public bool Remove(TKey key)
        {
            return _inner.Remove(key);
        }

        /// <summary>Removes one value; the key goes when its set becomes empty.</summary>
        public bool Remove(TKey key, TValue value)
        {
            HashSet<TValue> set;
            if (!_inner.TryGetValue(key, out set) || !set.Remove(value))
                return false;
            if (set.Count == 0)
                _inner.Remove(key);
            return true;
        }

        public bool ContainsKey(TKey key)
        {
            return _inner.ContainsKey(key);
        }

        /// <summary>A copy of the key's values, empty for an unknown key.</summary>
        public IReadOnlyCollection<TValue> GetSetOrEmpty(TKey key)
        {
            HashSet<TValue> set;
            return _inner.TryGetValue(key, out set) ? set.ToList() : new List<TValue>();
        }
    }
}
