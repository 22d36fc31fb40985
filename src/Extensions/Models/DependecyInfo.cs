/*
 * Observable description of one dependency: where it comes from and the extension that fulfils it.
 * IsSatisfied cannot be set from outside. It is recomputed each time ExtensionInfo is assigned and
 * is true exactly when that reference is non-null.
 */
using SharedResources;

namespace Launcher.Extensions.Models {
    public class DependecyInfo: ObservableObject {
        private ExtensionInfo _extensionInfo;
        private bool _isSatisfied;
        private DependencySource _source;

        public DependencySource Source {
            get { return _source; }
            set { SetValue(ref _source, value, "Source"); }
        }

        public bool IsSatisfied {
            get { return _isSatisfied; }
            private set { SetValue(ref _isSatisfied, value, "IsSatisfied"); }
        }

        public ExtensionInfo ExtensionInfo {
            get { return _extensionInfo; }
            set {
                SetValue(ref _extensionInfo, value, "ExtensionInfo");
                IsSatisfied = _extensionInfo != null;
            }
        }
    }
}
