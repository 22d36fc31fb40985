/*
 * Event data naming an extension and which of its properties changed; ExtensionListComposer raises
 * it when an extension's PropertyChanged fires.
 */
using System;
using Launcher.Extensions.Models;

namespace Launcher.Extensions
{
    public class ExtensionPropertyChangedEventArgs : EventArgs
    {
        public ExtensionInfo Extension { get; set; }

        public string PropertyName { get; set; }

        public ExtensionPropertyChangedEventArgs(ExtensionInfo extension, string propertyName)
        {
            Extension = extension;
            PropertyName = propertyName;
        }
    }
}
