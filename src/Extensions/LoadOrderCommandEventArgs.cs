/*
 * Event payload carrying a LoadedExtensionCommand; its public setter lets handlers replace the
 * command.
 */
using System;

namespace Launcher.Extensions {
    public class LoadOrderCommandEventArgs: EventArgs {
        public LoadedExtensionCommand Command { get; set; }

        public LoadOrderCommandEventArgs(LoadedExtensionCommand command) {
            Command = command;
        }
    }
}
