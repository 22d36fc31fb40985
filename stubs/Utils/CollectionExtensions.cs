// Stand-in for the maker's Utils library (not available): extension methods on collections
// (AddRange, SetRange, Apply, RemoveWhere, RemoveAll, TryForEach, ForEach, ToDictionarySafe,
// Sort, DetectChanges).
namespace Utils
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using log4net;

    public static class CollectionExtensions
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(CollectionExtensions));

        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items.ToList())
                collection.Add(item);
        }

        /// <summary>Replaces the whole content with the given items.</summary>
        public static void SetRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            var list = items.ToList();
            collection.Clear();
            foreach (var item in list)
                collection.Add(item);
        }

        /// <summary>Runs the action on every item (the sequence is enumerated once).</summary>
        public static void Apply<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
                action(item);
        }

        public static void ForEach<T>(this IList<T> source, Action<T> action)
        {
            foreach (var item in source.ToList())
                action(item);
        }

        /// <summary>Runs the action on every item; an item that throws is logged and skipped.</summary>
        public static void TryForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
            {
                try
                {
                    action(item);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }
        }

        /// <summary>Removes every item that matches; returns how many were removed.</summary>
        public static int RemoveWhere<T>(this ICollection<T> collection, Func<T, bool> predicate)
        {
            var toRemove = collection.Where(predicate).ToList();
            foreach (var item in toRemove)
                collection.Remove(item);
            return toRemove.Count;
        }

        /// <summary>Removes each of the given items.</summary>
        public static void RemoveAll<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items.ToList())
                collection.Remove(item);
        }

        /// <summary>ToDictionary that keeps the first item of a duplicate key instead of throwing.</summary>
        public static Dictionary<TKey, TValue> ToDictionarySafe<T, TKey, TValue>(this IEnumerable<T> source,
            Func<T, TKey> keySelector, Func<T, TValue> valueSelector)
        {
            var result = new Dictionary<TKey, TValue>();
            foreach (var item in source)
            {
                var key = keySelector(item);
                if (key != null && !result.ContainsKey(key))
                    result.Add(key, valueSelector(item));
            }
            return result;
        }

        /// <summary>Sorts the collection in place by the key, moving items so bindings stay.</summary>
        public static void Sort<T, TKey>(this ObservableCollection<T> collection, Func<T, TKey> keySelector)
        {
            var sorted = collection.OrderBy(keySelector).ToList();
            for (int i = 0; i < sorted.Count; i++)
            {
                int current = collection.IndexOf(sorted[i]);
                if (current != i)
                    collection.Move(current, i);
            }
        }

        /// <summary>
        /// Compares the list with a new version: items are matched with the identity comparer,
        /// and a matched pair whose data differs (data comparer) counts as changed.
        /// </summary>
        public static ChangeDetectionResult<T> DetectChanges<T>(this IEnumerable<T> oldItems, IEnumerable<T> newItems,
            IEqualityComparer<T> dataComparer, IEqualityComparer<T> identityComparer)
        {
            var oldList = oldItems.ToList();
            var newList = newItems.ToList();
            var oldSet = new HashSet<T>(oldList, identityComparer);
            var newSet = new HashSet<T>(newList, identityComparer);

            var added = newList.Where(t => !oldSet.Contains(t)).ToList();
            var removed = oldList.Where(t => !newSet.Contains(t)).ToList();
            var changed = new List<T>();
            foreach (var item in newList)
            {
                var old = oldList.FirstOrDefault(o => identityComparer.Equals(o, item));
                if (oldSet.Contains(item) && !dataComparer.Equals(old, item))
                    changed.Add(item);
            }
            return new ChangeDetectionResult<T>(added, removed, changed);
        }
    }

    public class ChangeDetectionResult<T>
    {
        public ChangeDetectionResult(IList<T> added, IList<T> removed, IList<T> changed)
        {
            Added = added;
            Removed = removed;
            Changed = changed;
        }

        public IList<T> Added { get; private set; }
        public IList<T> Removed { get; private set; }
        public IList<T> Changed { get; private set; }

        public bool HasChanges
        {
            get { return Added.Count > 0 || Removed.Count > 0 || Changed.Count > 0; }
        }
    }
}
