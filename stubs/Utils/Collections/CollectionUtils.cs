// Stand-in for the maker's Utils library (not available): CollectionUtils.Synchronize, which
// brings a list in line with a fresh list while keeping the surviving instances, and its result.
namespace Utils.Collections
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class SynchronizationResult<T>
    {
        /// <summary>A result without changes.</summary>
        public SynchronizationResult() : this(new List<T>(), new List<T>(), new List<T>())
        {
        }

        public SynchronizationResult(IList<T> added, IList<T> removed, IList<T> updated)
        {
            Added = added;
            Removed = removed;
            Updated = updated;
        }

        public IList<T> Added { get; private set; }
        public IList<T> Removed { get; private set; }
        public IList<T> Updated { get; private set; }

        public bool HasChanges
        {
            get { return Added.Count > 0 || Removed.Count > 0 || Updated.Count > 0; }
        }
    }

    public static class CollectionUtils
    {
        /// <summary>
        /// Changes <paramref name="target"/> in place to match <paramref name="source"/>: items are
        /// matched with the identity comparer; a matched target item whose data differs (data
        /// comparer) gets update(targetItem, sourceItem) and stays the same instance; unmatched
        /// target items are removed and new source items appended.
        /// </summary>
        public static SynchronizationResult<T> Synchronize<T>(IList<T> target, IEnumerable<T> source,
            Action<T, T> update, IEqualityComparer<T> dataComparer, IEqualityComparer<T> identityComparer)
        {
            var sourceList = source.ToList();
            var sourceByIdentity = new Dictionary<T, T>(identityComparer);
            foreach (var item in sourceList)
            {
                if (!sourceByIdentity.ContainsKey(item))
                    sourceByIdentity.Add(item, item);
            }

            var removed = target.Where(t => !sourceByIdentity.ContainsKey(t)).ToList();
            foreach (var item in removed)
                target.Remove(item);

            var updated = new List<T>();
            var present = new HashSet<T>(target, identityComparer);
            foreach (var existing in target)
            {
                var fresh = sourceByIdentity[existing];
                if (!dataComparer.Equals(existing, fresh))
                {
                    update(existing, fresh);
                    updated.Add(existing);
                }
            }

            var added = new List<T>();
            foreach (var item in sourceList)
            {
                if (present.Add(item))
                {
                    target.Add(item);
                    added.Add(item);
                }
            }
            return new SynchronizationResult<T>(added, removed, updated);
        }
    }
}
