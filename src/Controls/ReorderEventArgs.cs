using System;
using System.Windows;

namespace Launcher.Controls
{
    /// <summary>
    /// A drag in a ReorderListBox: the dragged item's container and the container it was dropped
    /// on (null when dropped on the list itself).
    /// </summary>
    public class ReorderEventArgs : EventArgs
    {
        public ReorderEventArgs(object originalSource, DependencyObject itemContainer, DependencyObject toContainer)
        {
            OriginalSource = originalSource;
            ItemContainer = itemContainer;
            ToContainer = toContainer;
        }

        /// <summary>
        /// The list the drag happened in.
        /// </summary>
        public object OriginalSource { get; private set; }

        public DependencyObject ItemContainer { get; private set; }

        public DependencyObject ToContainer { get; private set; }
    }
}
