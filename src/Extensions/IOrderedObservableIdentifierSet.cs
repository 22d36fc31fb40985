/*
 * Ordered collection of addon identifiers that raises both collection and property change
 * notifications. It adds index lookup, bulk adding, bulk replacing and moving an item from one
 * index to another. Identifier arguments are marked NotNull.
 */
namespace Launcher.Extensions
{
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using Models;
    using Utils;

    public interface IOrderedObservableIdentifierSet : INotifyCollectionChanged, INotifyPropertyChanged, ICollection<IAddonIdentifier>
    {
        int IndexOf([NotNull] IAddonIdentifier identifier);

        void AddRange([NotNull] IEnumerable<IAddonIdentifier> identifiers);
        void SetRange([NotNull] IEnumerable<IAddonIdentifier> identifiers);
        void Move(int oldIndex, int newIndex);
    }
}
