// Stand-in for the maker's SharedResources library (not available).
// Holds ViewModel.ApplicationResources, the application's resources as view models read them.

namespace SharedResources.Mvvm
{
    using System.Windows;

    public partial class ViewModel
    {
        /// <summary>
        /// The running application's resources (texts among them); null without an application.
        /// </summary>
        protected ResourceDictionary ApplicationResources
        {
            get { return Application.Current == null ? null : Application.Current.Resources; }
        }
    }
}
