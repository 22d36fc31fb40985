/*
 * Event payload holding a list of extensions. The given sequence is copied once at construction,
 * so later changes to the source are not seen.
 */
using System;
using System.Collections.Generic;
using Launcher.Extensions.Models;

namespace Launcher.Extensions {
    public class SteamFailedUpgradeEventArgs: EventArgs {
        public IList<ExtensionInfo> Extensions { get; private set; }

        public SteamFailedUpgradeEventArgs(IEnumerable<ExtensionInfo> extensions) {
            Extensions = new List<ExtensionInfo>(extensions);
        }
    }
}
