/*
 * Event payload that carries one ExtensionInfo, which is set at construction and read-only to
 * subscribers.
 */
using System;
using Launcher.Extensions.Models;

namespace Launcher.Extensions {
    public class ExtensionEventArgs: EventArgs {
        public ExtensionInfo Extension { get; private set; }

        public ExtensionEventArgs(ExtensionInfo extension) {
            Extension = extension;
        }
    }
}
