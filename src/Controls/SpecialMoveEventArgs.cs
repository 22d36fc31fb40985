using System;

namespace Launcher.Controls
{
    /// <summary>
    /// A request to move an item of a ReorderListBox to an end of the list rather than next to
    /// another item.
    /// </summary>
    public class SpecialMoveEventArgs : EventArgs
    {
        public SpecialMoveEventArgs(object originalSource, object item, SpecialMoveType type)
        {
            OriginalSource = originalSource;
            Item = item;
            Type = type;
        }

        /// <summary>
        /// The list the item is in.
        /// </summary>
        public object OriginalSource { get; private set; }

        /// <summary>
        /// The item's container.
        /// </summary>
        public object Item { get; private set; }

        public SpecialMoveType Type { get; private set; }
    }
}
