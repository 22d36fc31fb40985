// Stand-in for the maker's SharedResources library (not available).
// Holds IUpdateableCommand: an ICommand whose CanExecute can be re-queried on demand.

using System.Windows.Input;

namespace SharedResources.Mvvm
{
    public interface IUpdateableCommand : ICommand
    {
        /// <summary>Raises CanExecuteChanged.</summary>
        void Update();
    }
}
