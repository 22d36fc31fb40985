/*
 * Holds the distinct dependencies of one extension and raises DependencyChanged after each add or
 * remove. Duplicates are decided by the element's Equals and GetHashCode. As a result, local
 * dependencies with the same folder name collapse into one, and Steam dependencies with the same
 * published id collapse into one.
 */
using System;
using System.Collections.Generic;
using Utils;

namespace Launcher.Extensions.Models {
    public class DependencySet {
        public event EventHandler DependencyChanged;
        private readonly ExtensionInfo _extension;

        public DependencySet(ExtensionInfo extension) {
            _extension = extension;
        }
        private readonly ISet<DependecyInfo> _dependencies = new HashSet<DependecyInfo>();

        public void AddDependency([NotNull] DependecyInfo dependecy) {
            if(dependecy == null) {
                throw new ArgumentNullException("dependecy");
            }

            // The event fires even when the set does not change. For example, adding an equal item
            // again or removing an absent one still notifies subscribers.
            _dependencies.Add(dependecy);
            OnDependencyChanged();
        }

        public void RemoveDependency([NotNull] DependecyInfo dependecy) {
            if(dependecy == null) {
                throw new ArgumentNullException("dependecy");
            }

            _dependencies.Remove(dependecy);
            OnDependencyChanged();
        }

        protected virtual void OnDependencyChanged() {
            EventHandler handler = DependencyChanged;
            if(handler != null) {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
