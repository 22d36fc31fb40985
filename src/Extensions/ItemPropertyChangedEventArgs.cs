/*
 * Carries an item of type T together with the name of one of its properties, both set once in the
 * constructor and read-only afterwards.
 */
using System;

namespace Launcher.Extensions
{
    public class ItemPropertyChangedEventArgs<T> : EventArgs
    {
        #region Constructors and Destructors

        public ItemPropertyChangedEventArgs(T item, string propertyName)
        {
            Item = item;
            PropertyName = propertyName;
        }

        #endregion

        #region Public Properties

        public T Item { get; private set; }

        public string PropertyName { get; private set; }

        #endregion
    }
}
